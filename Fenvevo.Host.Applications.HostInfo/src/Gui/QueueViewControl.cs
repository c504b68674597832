/*
 * Shows the print queues of all hosts in the shared grid view, supplying the default columns and
 * the filter strings the base view applies. A queue row is identified by its queue and host name.
 * The manual view turns a list of such ids back into a filter expression, and quick search matches
 * the text in any default column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// The list of print queues of all hosts. Each id is "queueName,hostName".
	/// </summary>
	internal class QueueViewControl : BaseViewControl
	{
		private string[] defaultVisibleCols = {"QUEUE_NAME",
										"SHARE_NAME",
										"DRIVER_NAME",
										"HOST_NAME",
										"OS_INFO",
										"BIT_TYPE"};

		/// <summary>
		/// Matched to defaultVisibleCols by index, so both arrays must keep the same order and
		/// length.
		/// </summary>
		private int[] defaultColSizes = {180,
										120,
										200,
										160,
										240,
										80};

		public QueueViewControl() : base()
		{
			SetupView(HostInfoManager.Instance.GetQueueViewData(), "/Fenvevo/QueueInfoList/ContextMenu");
		}

		protected override bool IsColumnHideable(string name)
		{
			// Only default columns other than QUEUE_NAME can be hidden; any other name returns
			// false.
			return !name.Equals("QUEUE_NAME") && Array.IndexOf(defaultVisibleCols, name) >= 0;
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
		/// Each id is "queueName,hostName".
		/// </summary>
		protected override string GetItemId(DataGridViewRow row)
		{
			return Convert.ToString(row.Cells["QUEUE_NAME"].Value) + "," + Convert.ToString(row.Cells["HOST_NAME"].Value);
		}

		protected override string GenerateManualViewCriteria(string data)
		{
			StringBuilder sb = new StringBuilder();
			// "q1,h1;q2,h2" becomes "(QUEUE_NAME = 'q1' AND HOST_NAME = 'h1') OR (QUEUE_NAME =
			// 'q2' AND HOST_NAME = 'h2')".
			foreach(string idNames in data.Split(';'))
			{
				// The added comma makes id[1] exist when an entry has no comma, so "q1" matches
				// HOST_NAME = ''.
				string[] id = (idNames + ",").Split(',');
				if(sb.Length > 0)
					sb.Append(" OR ");
				// Doubling single quotes keeps a name such as a'b inside the quoted literal.
				sb.Append("(QUEUE_NAME = '").Append(id[0].Replace("'", "''")).Append("' AND HOST_NAME = '").Append(id[1].Replace("'", "''")).Append("')");
			}
			return sb.ToString();
		}

		protected override string GenerateQuickSearchCriteria(string input)
		{
			if(input == null || input.Length <= 0)
				return string.Empty;

			input = EscapeLikeValue(input);
			StringBuilder sb = new StringBuilder();
			foreach(string column in defaultVisibleCols)
			{
				if(sb.Length > 0)
					sb.Append(" OR ");
				// "ab" becomes QUEUE_NAME like '*ab*' OR SHARE_NAME like '*ab*' and so on, across
				// all six default columns.
				sb.Append(column).Append(" like '*").Append(input).Append("*'");
			}
			return sb.ToString();
		}

		protected override string GetSelectionString(int selectionCount, int totalCount)
		{
			return string.Format(ResourceService.GetString("queue_selection_msg"), selectionCount, totalCount);
		}

		protected override string ToolbarPath { get { return "/Fenvevo/QueueInfoList/Toolbar"; } }
	}
}
