// Stand-in for the workbench's device manager view: the devices of the device cache in a list,
// whose selection the add-ins read as device ids.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Data.DeviceInfoData;

namespace Fenvevo.Device.Applications.DeviceList
{
	public class DeviceManagerView : AbstractManagerView
	{
		private ListView list;

		public override Control Content
		{
			get
			{
				if (list == null)
				{
					list = new ListView();
					list.View = View.Details;
					list.FullRowSelect = true;
					list.HideSelection = false;
					Fill();
				}
				return list;
			}
		}

		/// <summary>
		/// The ids of the selected devices.
		/// </summary>
		public override List<string> SelectedItemIds
		{
			get
			{
				ListView view = (ListView) Content;
				if (view.InvokeRequired)
					return (List<string>) view.Invoke(new Func<List<string>>(SelectedIds));
				return SelectedIds();
			}
		}

		/// <summary>
		/// Selects the devices with these ids, and only them.
		/// </summary>
		public void SetSelectedItemIds(List<string> ids)
		{
			foreach (ListViewItem item in ((ListView) Content).Items)
				item.Selected = ids.Contains(item.Name);
		}

		private List<string> SelectedIds()
		{
			List<string> ids = new List<string>();
			foreach (ListViewItem item in list.SelectedItems)
				ids.Add(item.Name);
			return ids;
		}

		/// <summary>
		/// A row per device, a column per cache column but the id.
		/// </summary>
		private void Fill()
		{
			DataTable table = DeviceInfoMemoryDB.CacheDataSet.Tables[DeviceInfoDBConstant.DEVICE_INFO_TABLE];
			List<DataColumn> columns = new List<DataColumn>();
			foreach (DataColumn column in table.Columns)
			{
				if (column.ColumnName == DeviceInfoDBConstant.DEVICE_ID)
					continue;
				columns.Add(column);
				list.Columns.Add(CultureInfo.InvariantCulture.TextInfo.ToTitleCase(column.ColumnName.Replace('_', ' ').ToLowerInvariant()), 110);
			}
			foreach (string id in DeviceInfoMemoryDB.GetAllDeviceIds())
			{
				DataRow row = table.Rows.Find(id);
				ListViewItem item = new ListViewItem(Convert.ToString(row[columns[0]]));
				item.Name = id;
				for (int i = 1; i < columns.Count; i++)
					item.SubItems.Add(Convert.ToString(row[columns[i]]));
				list.Items.Add(item);
			}
		}
	}
}
