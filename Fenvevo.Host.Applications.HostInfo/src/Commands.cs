using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.Core;
using log4net;

using Fenvevo.Core.Workbench;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.HostInfo
{
	/// <summary>
	/// Discovers hosts: polls the entered host names or addresses with the entered account.
	/// </summary>
	public class DiscoverHostsCommand : AbstractKMMenuCommand
	{
		public override void Run()
		{
			using (Gui.DiscoverHostsDialog dlg = new Gui.DiscoverHostsDialog())
			{
				if (dlg.ShowDialog() == DialogResult.OK)
					HostInfoManager.Instance.DiscoverHosts(dlg.Hosts, dlg.Login);
			}
		}
	}

	/// <summary>
	/// Polls the selected hosts again with their stored accounts.
	/// </summary>
	public class RefreshHostsCommand : AbstractKMMenuCommand
	{
		public override void Run()
		{
			List<string> hostNames = new List<string>();
			foreach (HostValue host in HostInfoManager.Instance.GetSelectedHosts())
				hostNames.Add(host.HostName);
			HostInfoManager.Instance.RefreshHostsWithoutProgress(hostNames);
		}
	}

	/// <summary>
	/// Shows the drivers and queues of the selected host.
	/// </summary>
	public class ShowHostDriversQueueCommand : AbstractKMMenuCommand
	{
		public override void Run()
		{
			using (Gui.QueueInfoDialog dlg = new Gui.QueueInfoDialog())
			{
				dlg.ShowDialog();
			}
		}
	}

	/// <summary>
	/// Exports all hosts with their drivers and queues, to XML or CSV by the file's extension.
	/// </summary>
	public class ExportHostsCommand : AbstractKMMenuCommand
	{
		public override void Run()
		{
			string path = ExportCommands.AskFileName("export_hosts");
			if (path == null)
				return;
			ExportHost export = new ExportHost();
			ExportCommands.Export(path, export.StartExportHosts, export.StartExportHostsCsv);
		}
	}

	/// <summary>
	/// Exports the rows and columns of the active view, to XML or CSV by the file's extension.
	/// </summary>
	public class ExportViewCommand : AbstractKMMenuCommand
	{
		public override void Run()
		{
			string path = ExportCommands.AskFileName("export_view");
			if (path == null)
				return;
			ExportHost export = new ExportHost();
			ExportCommands.Export(path, export.ExportViewXml, export.ExportViewCsv);
		}
	}

	internal static class ExportCommands
	{
		internal static string AskFileName(string titleKey)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Title = ResourceService.GetString(titleKey);
				dlg.Filter = ResourceService.GetString("export_filter");
				return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
			}
		}

		internal static void Export(string path, Action<string> toXml, Action<string> toCsv)
		{
			try
			{
				if (Path.GetExtension(path).Equals(".csv", StringComparison.OrdinalIgnoreCase))
					toCsv(path);
				else
					toXml(path);
			}
			catch (Exception ex)
			{
				LogManager.GetLogger("fenvevo.log").Debug("Export " + path, ex);
				MessageBox.Show(ex.Message, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
