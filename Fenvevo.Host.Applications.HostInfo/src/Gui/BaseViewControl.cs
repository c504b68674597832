using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// The grid of a host manager view: the view's tool bar with a quick search box, the list, and
	/// the selection count. A quick view's "criteria" (a row filter) or "items" (item ids separated
	/// by ';') narrows the list, and so does the quick search.
	/// </summary>
	public abstract class BaseViewControl : UserControl
	{
		protected DataGridView dgvListView;
		protected ContextMenuStrip cmsHeader;
		private ToolStrip toolStrip;
		private ToolStripTextBox txtQuickSearch;
		private Label lblSelection;
		private Properties currentView = new Properties();

		protected BaseViewControl()
		{
			dgvListView = new DataGridView();
			dgvListView.Dock = DockStyle.Fill;
			dgvListView.ReadOnly = true;
			dgvListView.AllowUserToAddRows = false;
			dgvListView.AllowUserToDeleteRows = false;
			dgvListView.RowHeadersVisible = false;
			dgvListView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvListView.BackgroundColor = Color.White;
			dgvListView.SelectionChanged += delegate { UpdateSelectionString(); MenuService.UpdateStatus(toolStrip.Items); };
			dgvListView.DataBindingComplete += delegate { UpdateSelectionString(); };
			// Mono's grid builds its columns again when its window is created: create it before the
			// views bind their data and set up the columns.
			dgvListView.CreateControl();
			cmsHeader = new ContextMenuStrip();
			cmsHeader.Opening += delegate { SetupHeaderMenu(); };

			toolStrip = new ToolStrip();
			toolStrip.Items.AddRange(MenuService.CreateItems(this, ToolbarPath, true));
			txtQuickSearch = new ToolStripTextBox();
			txtQuickSearch.Name = "txtQuickSearch";
			txtQuickSearch.Alignment = ToolStripItemAlignment.Right;
			txtQuickSearch.Control.MinimumSize = new Size(150, 0);
			txtQuickSearch.TextChanged += delegate { ApplyView(); };
			toolStrip.Items.Add(txtQuickSearch);
			toolStrip.Items.Add(new ToolStripLabel(ResourceService.GetString("quick_search")) { Alignment = ToolStripItemAlignment.Right });
			lblSelection = new Label();
			lblSelection.Dock = DockStyle.Bottom;
			lblSelection.Height = 20;

			Controls.Add(dgvListView);
			Controls.Add(toolStrip);
			Controls.Add(lblSelection);
			VisibleChanged += delegate { MenuService.UpdateStatus(toolStrip.Items); };
			// a stored polling response changes the rows without a selection change
			HostInfoManager.Instance.InventoryChanged += OnInventoryChanged;
			Disposed += delegate { HostInfoManager.Instance.InventoryChanged -= OnInventoryChanged; };
		}

		private void OnInventoryChanged(object sender, EventArgs e)
		{
			UpdateSelectionString();
		}

		/// <summary>
		/// The text typed in the quick search box.
		/// </summary>
		public string QuickSearchText
		{
			get { return txtQuickSearch.Text; }
			set { txtQuickSearch.Text = value; }
		}

		public void ShowView(Properties quickViewProperties)
		{
			currentView = quickViewProperties ?? new Properties();
			ApplyView();
			MenuService.UpdateStatus(toolStrip.Items);
		}

		/// <summary>
		/// Filters the list by the quick view and the quick search.
		/// </summary>
		protected void ApplyView()
		{
			string viewCriteria = currentView["criteria"];
			if (currentView.Contains("items"))
				viewCriteria = GenerateManualViewCriteria(currentView["items"]);
			ApplyCriteria(viewCriteria, GenerateQuickSearchCriteria(txtQuickSearch.Text));
			UpdateSelectionString();
		}

		protected virtual void ApplyCriteria(string viewCriteria, string quickSearchCriteria)
		{
			DataTable table = dgvListView.DataSource as DataTable;
			if (table == null)
				return;
			List<string> parts = new List<string>();
			if (!string.IsNullOrEmpty(viewCriteria))
				parts.Add("(" + viewCriteria + ")");
			if (!string.IsNullOrEmpty(quickSearchCriteria))
				parts.Add("(" + quickSearchCriteria + ")");
			table.DefaultView.RowFilter = string.Join(" AND ", parts.ToArray());
		}

		private void UpdateSelectionString()
		{
			lblSelection.Text = GetSelectionString(dgvListView.SelectedRows.Count, dgvListView.Rows.Count);
		}

		/// <summary>
		/// Shows the default columns only, in their order and sizes.
		/// </summary>
		protected void RestoreDefaultColumns()
		{
			string[] names = GetDefaultVisibleColumns();
			int[] sizes = GetDefaultVisibleColumnSizes();
			foreach (DataGridViewColumn column in dgvListView.Columns)
				column.Visible = Array.IndexOf(names, column.Name) >= 0;
			for (int i = 0; i < names.Length; i++)
			{
				DataGridViewColumn column = dgvListView.Columns[names[i]];
				if (column == null)
					continue;
				column.DisplayIndex = i;
				if (i < sizes.Length)
					column.Width = sizes[i];
			}
		}

		private void SetupHeaderMenu()
		{
			cmsHeader.Items.Clear();
			foreach (DataGridViewColumn column in dgvListView.Columns)
			{
				if (!IsColumnHideable(column.Name))
					continue;
				DataGridViewColumn target = column;
				ToolStripMenuItem item = new ToolStripMenuItem(column.HeaderText);
				item.Checked = column.Visible;
				item.Click += delegate { target.Visible = !target.Visible; };
				cmsHeader.Items.Add(item);
			}
		}

		/// <summary>
		/// Escapes a value for a LIKE pattern of a row filter.
		/// </summary>
		protected string EscapeLikeValue(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The listed rows with the visible columns, in display order.
		/// </summary>
		public DataTable GetViewTable()
		{
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn column in dgvListView.Columns)
				if (column.Visible)
					columns.Add(column);
			columns.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
			DataTable table = new DataTable("Row");
			foreach (DataGridViewColumn column in columns)
				table.Columns.Add(column.Name);
			foreach (DataGridViewRow row in dgvListView.Rows)
			{
				DataRow newRow = table.NewRow();
				foreach (DataGridViewColumn column in columns)
					newRow[column.Name] = Convert.ToString(row.Cells[column.Name].Value);
				table.Rows.Add(newRow);
			}
			return table;
		}

		protected virtual bool IsColumnHideable(string name)
		{
			return true;
		}

		protected virtual string[] GetDefaultVisibleColumns()
		{
			return new string[0];
		}

		protected virtual int[] GetDefaultVisibleColumnSizes()
		{
			return new int[0];
		}

		/// <summary>
		/// Binds the list to the view's data and its context menu, with the column headers looked up
		/// by their lower-case names, and shows the default columns.
		/// </summary>
		protected void SetupView(DataTable data, string contextMenuPath)
		{
			dgvListView.DataSource = data;
			dgvListView.ContextMenuStrip = MenuService.CreateContextMenu(this, contextMenuPath);
			foreach (DataGridViewColumn col in dgvListView.Columns)
			{
				col.HeaderText = ResourceService.GetString(col.Name.ToLower());
				col.HeaderCell.ContextMenuStrip = cmsHeader;
			}
			RestoreDefaultColumns();
		}

		/// <summary>
		/// The item id of a row, for the views that keep the default selection methods.
		/// </summary>
		protected virtual string GetItemId(DataGridViewRow row)
		{
			return string.Empty;
		}

		public virtual List<string> GetSelectedItemIds()
		{
			List<string> ids = new List<string>();
			foreach (DataGridViewRow row in dgvListView.SelectedRows)
				ids.Add(GetItemId(row));
			return ids;
		}

		public virtual void SetSelectedItems(List<string> ids)
		{
			foreach (DataGridViewRow row in dgvListView.Rows)
				row.Selected = ids != null && ids.Contains(GetItemId(row));
		}

		public virtual List<string> GetAllItemIds()
		{
			List<string> ids = new List<string>();
			foreach (DataGridViewRow row in dgvListView.Rows)
				ids.Add(GetItemId(row));
			return ids;
		}

		protected virtual string GenerateManualViewCriteria(string data)
		{
			return string.Empty;
		}

		protected virtual string GenerateQuickSearchCriteria(string input)
		{
			return string.Empty;
		}

		protected virtual string GetSelectionString(int selectionCount, int totalCount)
		{
			return string.Empty;
		}

		protected abstract string ToolbarPath { get; }
	}
}
