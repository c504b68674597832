/*
 * Event arguments that carry one boolean value, which the receiver can read or change.
 */
using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	public class BoolEventArgs : EventArgs
	{
		private bool trigger;

		public BoolEventArgs(bool trigger)
		{
			this.trigger = trigger;
		}

		public bool Trigger
		{
			get { return trigger; }
			set { this.trigger = value; }
		}
	}
}
