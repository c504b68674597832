using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ICSharpCode.Core;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// The list of hosts. Its quick search finds hosts by their own columns and by the names of
	/// their queues and drivers.
	/// </summary>
	internal class HostViewControl : BaseViewControl
	{
		private string[] defaultVisibleCols = {"STATUS",
										"HOST_NAME",
										"IP_ADDRESS",
										"OS_INFO",
										"BIT_TYPE",
										"MAC_ADDRESS",
										"MEMORY"};

		private int[] defaultColSizes = {100,
										160,
										120,
										240,
										80,
										140,
										80};

		public HostViewControl() : base()
		{
			SetupView(HostInfoManager.Instance.GetHostViewData(), "/Fenvevo/HostInfoList/ContextMenu");
		}

		protected override bool IsColumnHideable(string name)
		{
			return !name.Equals("HOST_NAME") && Array.IndexOf(defaultVisibleCols, name) >= 0;
		}

		protected override string[] GetDefaultVisibleColumns()
		{
			return defaultVisibleCols;
		}

		protected override int[] GetDefaultVisibleColumnSizes()
		{
			return defaultColSizes;
		}

		/// <summary>
		/// Each id is the host name.
		/// </summary>
		protected override string GetItemId(DataGridViewRow row)
		{
			return Convert.ToString(row.Cells["HOST_NAME"].Value);
		}

		protected override string GenerateManualViewCriteria(string data)
		{
			StringBuilder sb = new StringBuilder();
			foreach(string id in data.Split(';'))
			{
				if(sb.Length > 0)
					sb.Append(" OR ");
				sb.Append("HOST_NAME = '").Append(id.Replace("'", "''")).Append("'");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Matched over the joined hosts, queues and drivers.
		/// </summary>
		protected override string GenerateQuickSearchCriteria(string input)
		{
			if(input == null || input.Length <= 0)
				return string.Empty;

			input = EscapeLikeValue(input);
			StringBuilder sb = new StringBuilder();
			foreach(string column in new string[] {"HOST_NAME", "IP_ADDRESS", "OS_INFO", "MAC_ADDRESS", "QUEUE_NAME", "SHARE_NAME", "DRIVER_NAME"})
			{
				if(sb.Length > 0)
					sb.Append(" OR ");
				sb.Append(column).Append(" like '*").Append(input).Append("*'");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The host search runs in the data source, which refills the listed hosts.
		/// </summary>
		protected override void ApplyCriteria(string viewCriteria, string quickSearchCriteria)
		{
			HostInfoManager.Instance.RefreshHostData(quickSearchCriteria);
			base.ApplyCriteria(viewCriteria, null);
		}

		protected override string GetSelectionString(int selectionCount, int totalCount)
		{
			return string.Format(ResourceService.GetString("host_selection_msg"), selectionCount, totalCount);
		}

		protected override string ToolbarPath { get { return "/Fenvevo/HostInfoList/Toolbar"; } }
	}
}
