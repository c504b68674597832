using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using Xunit;

namespace PrinterInstallation.Tests
{
	/// <summary>
	/// The workbench with the add-ins of the test's folder, over hosts of the remote-host stand-in
	/// that the tests discover, in a workspace of their own.
	/// </summary>
	internal static class Workbench
	{
		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "printerinstallation-tests-" + Guid.NewGuid().ToString("N"));
		private static WorkbenchForm form;

		public static WorkbenchForm Form
		{
			get
			{
				if (form != null)
					return form;
				Directory.CreateDirectory(workspace);
				string hosts = Path.Combine(workspace, "hosts.xml");
				File.WriteAllText(hosts,
@"<RemoteHosts>
  <Host name='HOST-A' ip='127.0.30.1' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:01' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Port name='IP_127.0.40.1' address='127.0.40.1' />
    <Driver name='Alpha KX' version='1.2.0.0' category='KX' manufacturer='Jalrovik' />
    <Driver name='Alpha Fax' version='1.0.0.0' category='FAX_DRIVER' manufacturer='Jalrovik' />
    <Driver name='Alpha Text' version='1.0.0.0' category='UNKNOWN' manufacturer='Generic' />
    <Queue name='Alpha Queue' driver='Alpha KX' port='IP_127.0.40.1' share='AQ' comment='' default='true' />
    <Queue name='Alpha Fax' driver='Alpha Fax' port='FILE:' share='' comment='' default='false' />
    <Queue name='Alpha Text' driver='Alpha Text' port='LPT1:' share='' comment='' default='false' />
  </Host>
  <Host name='HOST-C' ip='127.0.30.3' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:03' remoteAccess='true'>
    <Account user='other' password='Other-1' domain='LAB' admin='true' />
    <Driver name='Gamma KX' version='3.0.0.0' category='KX' manufacturer='Jalrovik' />
  </Host>
</RemoteHosts>");
				Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
				Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);

				// HOST-C refuses the account, so it is listed as disconnected.
				HostInfoManager.Instance.DiscoverHosts(new List<string> { "HOST-A", "HOST-C" }, new HostLoginInfo { UserName = "admin", Password = "Right-1", Domain = "LAB" });
				// No workbench window yet: the responses are stored on the polling threads, under the manager.
				WaitFor(() => { lock (HostInfoManager.Instance) return HostInfoManager.Instance.GetAllHosts().Count == 2; });
				form = new WorkbenchForm();
				form.LoadAddIns(AppDomain.CurrentDomain.BaseDirectory);
				form.Show();
				return form;
			}
		}

		public static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Makes the view whose id starts with the text the active one, as its navigation node does.
		/// </summary>
		public static AbstractManagerView Show(string viewId)
		{
			TreeView navigation = Find<TreeView>(Form);
			foreach (TreeNode node in navigation.Nodes)
				if (((AbstractManagerView) node.Tag).ViewId.StartsWith(viewId))
					navigation.SelectedNode = node;
			Assert.StartsWith(viewId, Form.ActiveManagerView.ViewId);
			return Form.ActiveManagerView;
		}

		/// <summary>
		/// The item of a main menu with the id of its .addin entry, its state as the menu shows it
		/// when it opens.
		/// </summary>
		public static ToolStripItem MenuItem(string id)
		{
			foreach (ToolStripMenuItem menu in Form.MainMenuStrip.Items)
			{
				ICSharpCode.Core.MenuService.UpdateStatus(menu.DropDownItems);
				if (menu.DropDownItems.ContainsKey(id))
					return menu.DropDownItems[id];
			}
			throw new ArgumentException(id);
		}

		/// <summary>
		/// The button of the workbench's tool bar with the id of its .addin entry, its state as the
		/// tool bar shows it.
		/// </summary>
		public static ToolStripItem ToolItem(string id)
		{
			foreach (Control control in Form.Controls)
			{
				ToolStrip bar = control as ToolStrip;
				if (bar == null || bar is MenuStrip || bar is StatusStrip)
					continue;
				ICSharpCode.Core.MenuService.UpdateStatus(bar.Items);
				return bar.Items[id];
			}
			throw new ArgumentException(id);
		}

		/// <summary>
		/// Whether the condition an entry of another add-in would name holds, with the action it sets.
		/// </summary>
		public static bool Holds(string evaluator, out ICSharpCode.Core.ConditionFailedAction action)
		{
			ICSharpCode.Core.Condition condition = new ICSharpCode.Core.Condition(evaluator, new ICSharpCode.Core.Properties());
			bool valid = condition.IsValid(Form);
			action = condition.Action;
			return valid;
		}

		public static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T)
					return (T) control;
				T found = Find<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The text of an open message box (Mono's message box form), or null.
		/// </summary>
		public static string MessageBoxText(Form box)
		{
			if (box.GetType().Name != "MessageBoxForm")
				return null;
			return (string) box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		}
	}
}
