/*
 * Shows drivers in a grid bound to HostInfoManager's driver view data, with localized headers, a
 * header context menu and five default columns. Rows are identified by a "driver,host" key:
 * GetSelectedItemIds and GetAllItemIds produce it, SetSelectedItems matches it, and
 * GenerateManualViewCriteria parses it into a filter expression. GenerateQuickSearchCriteria
 * builds a wildcard filter across the five columns. The protected overrides supply column hiding
 * rules, defaults, selection text and the toolbar path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ICSharpCode.Core;
using log4net;

using Fenvevo.Core.Services.Messaging;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// This views pertains to the list of drivers in a host.
	/// </summary>
	internal class DriverViewControl : BaseViewControl
	{
		/// <summary>
		/// defaultVisibleCols and defaultColSizes are paired by index, so DRIVER_NAME gets 200 and
		/// BIT_TYPE 100; both arrays must keep the same length and order.
		/// </summary>
		private string[] defaultVisibleCols = {"DRIVER_NAME",
										"DRIVER_VERSION",
										"HOST_NAME",
										"OS_INFO",
										"BIT_TYPE"};
										
		private int[] defaultColSizes = {200,
										160,
										160,
										240,
										100};
		private ILog logger = LogManager.GetLogger("fenvevo.log");
		
		public DriverViewControl() : base()
		{
			// Binding comes first because SetupColumns and RestoreDefaultColumns address the
			// grid's columns by name.
			this.dgvListView.DataSource = HostInfoManager.Instance.GetDriverViewData();
			
			SetupContextMenus();
			SetupColumns();
			RestoreDefaultColumns();
		}
		
		void SetupColumns()
		{
			this.dgvListView.Columns["DRIVER_NAME"].HeaderText = ICSharpCode.Core.ResourceService.GetString("driver_name");
			this.dgvListView.Columns["DRIVER_VERSION"].HeaderText = ICSharpCode.Core.ResourceService.GetString("driver_version");
			this.dgvListView.Columns["HOST_NAME"].HeaderText = ICSharpCode.Core.ResourceService.GetString("host_name");
			this.dgvListView.Columns["OS_INFO"].HeaderText = ICSharpCode.Core.ResourceService.GetString("os_info");
			this.dgvListView.Columns["BIT_TYPE"].HeaderText = ICSharpCode.Core.ResourceService.GetString("bit_type");
			
			//	Adding header context menu
			foreach(DataGridViewColumn col in dgvListView.Columns)
			{
				col.HeaderCell.ContextMenuStrip = cmsHeader;
			}
		}
		
		/// <summary>
		/// DRIVER_NAME can never be hidden; the other default columns can, and any column outside
		/// the defaults cannot.
		/// </summary>
		protected override bool IsColumnHideable(string name)
		{
			if(name.Equals("DRIVER_NAME"))
				return false;
			
			foreach(string defaultVisibleCol in defaultVisibleCols)
				if(name.Equals(defaultVisibleCol))
					return true;
			
			return false;
		}
		
		protected override string[] GetDefaultVisibleColumns()
		{
			return defaultVisibleCols;
		}
		
		protected override int[] GetDefaultVisibleColumnSizes()
		{
			return defaultColSizes;
		}
		
		private void SetupContextMenus()
		{
			this.dgvListView.ContextMenuStrip = MenuService.CreateContextMenu(this, "/Fenvevo/DriverInfoList/ContextMenu");
			this.dgvListView.ContextMenuStrip.BackColor = Color.White;
		}
		
		public override List<string> GetSelectedItemIds()
		{
			List<string> itemIds = new List<string>();
			
			foreach(DataGridViewRow driverRow in this.dgvListView.SelectedRows)
			{
				// The key joins driver and host with a comma, e.g. "drv1,hostA", the same form
				// SetSelectedItems compares and GenerateManualViewCriteria splits.
				itemIds.Add(driverRow.Cells["DRIVER_NAME"].Value.ToString() + "," + driverRow.Cells["HOST_NAME"].Value.ToString());
			}
			
			return itemIds;
		}
		
		public override void SetSelectedItems(List<string> ids)
		{
			if(ids == null) 
			{
				logger.Debug("DriverViewControl.SetSelectedItems ids collection is null");
				return;
			}
			
			try
			{
				string key;
				foreach(DataGridViewRow driverRow in this.dgvListView.Rows)
				{
					// Rows missing either value are skipped and keep their current selection
					// state.
					if(driverRow.Cells["DRIVER_NAME"].Value != null && driverRow.Cells["HOST_NAME"].Value  != null)
					{
						key = driverRow.Cells["DRIVER_NAME"].Value.ToString() + "," + driverRow.Cells["HOST_NAME"].Value.ToString();
						// Every row with both values is explicitly selected or deselected, so rows
						// not listed in ids lose any earlier selection.
						driverRow.Selected = ids.Contains(key);
					}
				}
			}
			catch(Exception e)
			{
				// An error partway through ends the loop, leaving the rows already processed as
				// they were set.
				logger.Debug("DriverViewControl.SetSelectedItems caught exception: ", e);
			}
		}
		
		public override List<string> GetAllItemIds()
		{
			List<string> driverIDs = new List<string>();
			
			foreach(DataGridViewRow driverRow in this.dgvListView.Rows)
			{
				driverIDs.Add(driverRow.Cells["DRIVER_NAME"].Value.ToString() + "," + driverRow.Cells["HOST_NAME"].Value.ToString());
			}
			
			return driverIDs;
		}
		
		protected override string GenerateManualViewCriteria(string data)
		{
			//data looks like "driverName,hostName;driverName,hostName"
			
			string[] ids = data.Split(';');
			
			StringBuilder sb = new StringBuilder();
			
			// Each entry becomes one parenthesized AND pair, the pairs are joined by OR, and
			// single quotes are doubled; e.g. "d1,h1;d'2,h2" gives "(DRIVER_NAME = 'd1' AND
			// HOST_NAME = 'h1') OR (DRIVER_NAME = 'd''2' AND HOST_NAME = 'h2')".
			foreach(string idNames in ids)	
			{
				string entry = idNames;
				// An empty entry, such as the one a trailing ';' leaves, is turned into "," so it
				// yields two empty-string comparisons and still has a second part.
				if(string.IsNullOrEmpty(entry))
					entry = ",";
				
				string[] id = entry.Split(',');
				
				if(sb.Length > 0)
					sb.Append(" OR ");
				
				sb.Append("(").Append("DRIVER_NAME").Append(" = '").Append(id[0].Replace("'", "''")).Append("'")
					.Append(" AND ")
					.Append("HOST_NAME").Append(" = '").Append(id[1].Replace("'", "''")).Append("')");
			}
			
			return sb.ToString();
		}
		
		protected override string GenerateQuickSearchCriteria(string input)
		{
			// Null or empty input yields an empty criteria string and no filter.
			if(input == null || input.Length <= 0)
				return string.Empty;
			
			input = EscapeLikeValue(input);
			
			StringBuilder tempQuery = new StringBuilder();
			
			// The same escaped text is wrapped in '*' wildcards for each of the five columns and
			// the conditions are ORed, so a row matches if any of those columns contains it.
			tempQuery.Append("HOST_NAME").Append(" like ").Append("'*").Append(input).Append("*'")
						.Append(" OR ")			
						.Append("DRIVER_NAME").Append(" like ").Append("'*").Append(input).Append("*'")
						.Append(" OR ")
						.Append("OS_INFO").Append(" like ").Append("'*").Append(input).Append("*'")
						.Append(" OR ")
						.Append("DRIVER_VERSION").Append(" like ").Append("'*").Append(input).Append("*'")
						.Append(" OR ")
						.Append("BIT_TYPE").Append(" like ").Append("'*").Append(input).Append("*'");
			
			return tempQuery.ToString();			
		}
		
		protected override string GetSelectionString(int selectionCount, int totalCount)
		{			
			// The localized message receives the selected count as {0} and the total as {1}.
			return string.Format(ICSharpCode.Core.ResourceService.GetString("driver_selection_msg"), selectionCount,  totalCount);
		}
		
		#region Abstract Properties
		protected override string ToolbarPath { get { return "/Fenvevo/DriverInfoList/Toolbar"; } }
		#endregion
	}
}
