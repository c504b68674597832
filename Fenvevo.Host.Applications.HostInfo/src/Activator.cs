using System;
using System.Collections.Generic;
using ICSharpCode.Core;

namespace Fenvevo.Host.Applications.HostInfo
{
	/// <summary>
	/// Activator of the host information add-in, called by the core services.
	/// </summary>
	public class Activator : Fenvevo.Core.Extension.IActivator
	{
		private Object pOwner;

		public Object Owner
		{
			get { return this.pOwner; }
			set
			{
				this.pOwner = value;
				if (OwnerChanged != null)
					OwnerChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler OwnerChanged;

		/// <summary>
		/// Registers the add-in's strings and images.
		/// </summary>
		public void Initialize(Dictionary<String, String[]> args)
		{
			System.Resources.ResourceManager strings = new System.Resources.ResourceManager("Fenvevo.Host.Applications.HostInfo.Resources.StringResources", typeof(Activator).Assembly);
			// the column ids in capitals (the host export's header) find the keys in lower case
			strings.IgnoreCase = true;
			ResourceService.RegisterNeutralStrings(strings);
			ResourceService.RegisterNeutralImages(Resources.ImageResource.ResourceManager);
		}

		/// <summary>
		/// Reads the inventory back from the workspace folder.
		/// </summary>
		public void Start(Dictionary<String, String[]> args)
		{
			HostInfoManager.Instance.RefreshHostData(null);
		}

		/// <summary>
		/// Saves the inventory and stops polling.
		/// </summary>
		public void Stop(Dictionary<String, String[]> args)
		{
			HostInfoManager.Instance.Stop();
		}
	}
}
