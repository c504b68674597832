// Stand-in for the workbench's device-side window manager (Fenvevo.Device common dialog kit): the
// dialogs' icon, their place over the owner, and the open dialog windows by key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager
{
	public class WindowManager
	{
		private static readonly WindowManager instance = new WindowManager();

		private readonly Dictionary<string, Form> dialogWindows = new Dictionary<string, Form>();

		public static WindowManager Instance()
		{
			return instance;
		}

		/// <summary>
		/// Gives the form the workbench's icon.
		/// </summary>
		public static void SetFormIcon(Form form)
		{
			WorkbenchForm workbench = WorkbenchForm.Instance;
			if (form != null && workbench != null && !workbench.IsDisposed && workbench.Icon != null)
				form.Icon = workbench.Icon;
		}

		/// <summary>
		/// Places the form in the middle of the owner, or of the screen when there is no owner.
		/// </summary>
		public void CenterFormTo(Form form, Form owner)
		{
			if (form == null)
				return;
			if (owner == null || owner.IsDisposed || !owner.Visible)
			{
				form.StartPosition = FormStartPosition.CenterScreen;
				return;
			}
			form.StartPosition = FormStartPosition.Manual;
			Rectangle bounds = owner.Bounds;
			form.Location = new Point(bounds.Left + (bounds.Width - form.Width) / 2,
				bounds.Top + (bounds.Height - form.Height) / 2);
		}

		/// <summary>
		/// Keeps an open dialog under its key, so that one window is shown per key.
		/// </summary>
		public void AddDialogWindow(string key, Form form)
		{
			lock (dialogWindows)
				dialogWindows[key] = form;
		}

		public void RemoveDialogWindow(string key)
		{
			lock (dialogWindows)
				dialogWindows.Remove(key);
		}
	}
}
