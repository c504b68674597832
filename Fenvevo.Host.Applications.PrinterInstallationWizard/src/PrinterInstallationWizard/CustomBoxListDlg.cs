/*
 * A dialog that shows a caller's list of CustomBox objects in a filterable grid and lets the user
 * add, edit, remove, import and export them. The list is changed in place, and a typed data table
 * bound through boxListBindingSource mirrors it for display. On Load, a thread-pool worker fills
 * the table, posting each row add and the final button refresh to the UI thread with BeginInvoke.
 * While that runs, the dataLoaded flag keeps every list-changing button disabled. Import and
 * export hand a CSVWorker to a LoadingWindow with one shared column-to-property mapping, and
 * filtering turns the combo index and escaped text into a LIKE expression on the binding source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using System.Resources;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Device.Applications.CommonDeviceProperties.ExportImport;
using Fenvevo.Host.HostController;
using log4net;
using Fenvevo.Core;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.CustomBox;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	/// <summary>
	/// Summary description for CustomBoxListDlg.
	/// </summary>
	public class CustomBoxListDlg : System.Windows.Forms.Form
	{

		#region control vars
		private System.Windows.Forms.Panel panelToolbox;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
		private System.Windows.Forms.ToolStripButton toolStripButtonApplyFilter;
		/// <summary>
		/// Its TextChanged handler re-applies the filter on every keystroke and enables the clear
		/// button only while it holds text.
		/// </summary>
		private Fenvevo.Device.Applications.CommonDeviceProperties.ToolStripTextBoxCtrlA toolStripTextBoxFilterValue;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFilter;
		private Panel panelControl;
		private Label lblBoxesAllowed;
		private Button buttonCancel;
		private Panel panelData;
		/// <summary>
		/// Users can neither add nor delete rows directly and editing is programmatic only, so
		/// every row change in this grid comes from the methods of this class.
		/// </summary>
		private DataGridView dataGridViewBoxes;
		private Panel panelInfo;
		private Panel panel1;
		private Label labelCaption;
		/// <summary>
		/// LoadData moves this to the count of boxes handed to AddCustomBoxToGrid so far, one step
		/// per box.
		/// </summary>
		private Fenvevo.Device.Applications.CommonDeviceProperties.SimpleProgress progress;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonExport;
		private System.Windows.Forms.ToolStripButton toolStripButtonImport;

	    #endregion
		// Constants
		private const string zero				= "0";

		/// <summary>
		/// Held by reference, so adds, removes, edits and the clear before an import all change the
		/// caller's own list, and the caller sees them after the dialog closes.
		/// </summary>
		private System.Collections.Generic.List<Fenvevo.Host.HostController.CustomBox> customBoxList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// LoadData enters this before it touches the list and exits it in its finally block, so
		/// the pair stays balanced even when the loop fails.
		/// </summary>
		private Fenvevo.Device.Applications.CommonDeviceProperties.UILoaderSyncObject uiSyncObject = new UILoaderSyncObject();
		/// <summary>
		/// Starts true, is set false by LoadBoxList before the worker is queued, and is set true
		/// again by LoadData when it ends. UpdateControls ANDs it into Add, Remove, Edit, Import
		/// and Export.
		/// </summary>
		private bool dataLoaded = true;
		/// <summary>
		/// Only ExportList and ImportList use it, logging their exceptions at Debug level.
		/// </summary>
		private readonly log4net.ILog logger			= LogManager.GetLogger("fenvevo.log");
		//Constants
		private const int maximumAllowedBoxes	= 1000;
		private const string boxNumberColumn	= "BoxNumber";
		/// <summary>
		/// Used as the CustomBox property name for the "Box Name" CSV column in both import and
		/// export mappings.
		/// </summary>
		private const string boxNameColumn		= "BoxName";
		private const string userNameColumn		= "UserName";		
        /// <summary>
        /// Bound to the CustomBox table of customBoxDataSet; ApplyFilter sets or removes its
        /// Filter, which decides which rows the grid shows.
        /// </summary>
        private BindingSource boxListBindingSource;
        private CustomBoxDataSet customBoxDataSet;
        private DataGridViewCheckBoxColumn requirePasswordDataGridViewCheckBoxColumn;
        private DataGridViewCheckBoxColumn sharedBoxDataGridViewCheckBoxColumn;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ImageList imageList;
        /// <summary>
        /// This column has no DataPropertyName, so its cells get their icons from CellFormatting
        /// and CellValueChanged instead of from the table.
        /// </summary>
        private DataGridViewImageColumn ImageBoxType;
        private DataGridViewTextBoxColumn boxNumberDataColumn;
        private DataGridViewTextBoxColumn boxNameDataColumn;
        private DataGridViewTextBoxColumn boxPasswordDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn userNameDataColumn;

		/// <summary>
		/// The grid stays empty until the Load event starts LoadData; the constructor only stores
		/// the list and sets up the filter controls.
		/// </summary>
		public CustomBoxListDlg(string caption, List<CustomBox> customBoxList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			labelCaption.Text = caption;
			this.customBoxList = customBoxList;
			// Column 1 is the box number column, since column 0 is the box-type image. Only the
			// glyph is set here; no sort is performed.
			dataGridViewBoxes.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Ascending;

			// The insertion order defines the indices that ApplyFilter switches on. Setting
			// SelectedIndex below already runs ApplyFilter once with empty text.
			toolStripComboBoxFilter.Items.Insert(0, LocalizeManager.GetLocalized("Searchable fields"));
			toolStripComboBoxFilter.Items.Insert(1, LocalizeManager.GetLocalized("Box number"));
			toolStripComboBoxFilter.Items.Insert(2, LocalizeManager.GetLocalized("Box name"));
			toolStripComboBoxFilter.Items.Insert(3, LocalizeManager.GetLocalized("User name"));		
			toolStripComboBoxFilter.SelectedIndex = 0;
			// The filter text starts empty, so the clear button starts disabled; the TextChanged
			// handler keeps it in step afterwards.
			toolStripButtonApplyFilter.Enabled = this.toolStripTextBoxFilterValue.Text.Length > 0;
		}

		#region Event Handlers

		private void toolStripButtonAdd_Click(object sender, System.EventArgs e)
		{
			AddCustomBox();
		}

		private void toolStripButtonRemove_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedBoxes();
		}

		private void toolStripButtonEdit_Click(object sender, System.EventArgs e)
		{
			EditCurrentBox();
		}

		private void toolStripButtonExport_Click(object sender, System.EventArgs e)
		{
			ExportList();
		}

		private void toolStripButtonImport_Click(object sender, System.EventArgs e)
		{
			ImportList();
		}

		private void toolStripButtonHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// Changing the field re-filters right away with the current text, so a filter never
		/// applies to a stale field.
		/// </summary>
		private void toolStripComboBoxFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ApplyFilter();
		}

		private void toolStripTextBoxFilterValue_TextChanged(object sender, System.EventArgs e)
		{
			toolStripButtonApplyFilter.Enabled = this.toolStripTextBoxFilterValue.Text.Length > 0;
			ApplyFilter();
		}

		private void toolStripButtonApplyFilter_Click(object sender, System.EventArgs e)
		{
			// Clearing the text raises TextChanged, which removes the filter.
			toolStripTextBoxFilterValue.Text = String.Empty;
		}

		/// <summary>
		/// Load fires after the constructor, so the filter combo already has its items when the
		/// load starts.
		/// </summary>
		private void CustomBoxListDlg_Load(object sender, System.EventArgs e)
		{
			LoadBoxList();
		}

		private void CustomBoxListDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		/// <summary>
		/// Keeps the selected-count label and the Remove and Edit buttons in step with the current
		/// selection.
		/// </summary>
		private void dataGridViewBoxes_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		private void dataGridViewBoxes_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// Pop-up only if mouse position isn't over column headers (i.e. Name, ...)
				if(e.Location.Y > dataGridViewBoxes.ColumnHeadersHeight)
				{
					// This handler does not change the selection, so the menu's delete and
					// properties items act on the rows that are already selected.
					contextMenu.Show(System.Windows.Forms.Cursor.Position);
				}
			}
		}

		private void dataGridViewBoxes_CellMouseDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			// RowIndex -1 means the header was double-clicked.
			if( (e.RowIndex != -1) && 
				(dataGridViewBoxes.SelectedRows.Count == 1) &&
				(toolStripButtonEdit.Enabled) )
			{
				EditCurrentBox();
			}
		}

		/// <summary>
		/// The image column is not data bound, so its icon is recalculated whenever the shared flag
		/// changes.
		/// </summary>
		private void dataGridViewBoxes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Perform only on shared box column
			if (e.RowIndex == -1 || e.ColumnIndex != dataGridViewBoxes.Columns["sharedBoxDataGridViewCheckBoxColumn"].Index)
				return;

			DataGridViewCheckBoxCell sharedCell = (DataGridViewCheckBoxCell)dataGridViewBoxes.Rows[e.RowIndex].Cells["sharedBoxDataGridViewCheckBoxColumn"];
			DataGridViewImageCell imageCell = (DataGridViewImageCell)dataGridViewBoxes.Rows[e.RowIndex].Cells["ImageBoxType"];
		    // The unboxing cast expects the shared cell to hold a bool, as AddCustomBoxToGrid and
		    // EditCurrentBox store it in SharedBox.
		    if ((bool) sharedCell.Value)
		        imageCell.Value = imageList.Images[1];
		    else
				imageCell.Value = imageList.Images[0];
		}

		private void dataGridViewBoxes_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// This runs for every cell that is formatted but acts only on the unbound image
			// column, so the icon is worked out each time that cell paints.
			if (dataGridViewBoxes.Columns[e.ColumnIndex].Name == "ImageBoxType")
			{
			    // Image 0 is the private box icon and image 1 the shared box icon, matching the
			    // keys set on imageList.
			    if ((bool) ((DataGridViewCheckBoxCell) dataGridViewBoxes.Rows[e.RowIndex].Cells["sharedBoxDataGridViewCheckBoxColumn"]).Value)
					e.Value = imageList.Images[1];
				else
					e.Value = imageList.Images[0];
			}
		}
		#endregion

		private void LoadBoxList()
		{
			// Before loading, the label shows zero selected and zero rows. The limit is formatted
			// with group separators in the UI culture, for example "1,000".
			lblBoxesAllowed.Text = String.Format( LocalizeManager.GetLocalized("boxes_allowed"),
				zero, zero, maximumAllowedBoxes.ToString("N0", Thread.CurrentThread.CurrentUICulture) );
			// The list-changing buttons stay disabled from here until LoadData has read the list.
			dataLoaded = false;
			// Runs on the UI thread with dataLoaded false, so every list-changing button is
			// disabled before the window is first shown.
			UpdateControls();
	
			// LoadData runs on a pool thread, so Load returns at once and the form appears before
			// its rows do.
			ThreadPool.QueueUserWorkItem(LoadData);
		}
        
	
		/// <summary>
		/// Called asynchronously to populate the grid with data.
		/// </summary>
		/// <param name="o"></param>
        private void LoadData(object o)
        {
            try
            {
                System.Threading.Thread.Sleep(150);
                uiSyncObject.Enter();
                // While false, UpdateControls disables every list-changing button so the list
                // cannot change during the load. The finally block restores it even if the loop
                // throws.
                dataLoaded = false;
                // This counts boxes queued, not rows shown, because on this thread
                // AddCustomBoxToGrid only posts the add and returns.
                int progressCount = 0;
				foreach (CustomBox customBox in customBoxList)
                {
                    AddCustomBoxToGrid(customBox);
                    progressCount++;
                    progress.SetProgressPosition(progressCount);
                    Application.DoEvents();  // To avoid UI freeze.
                }
            }
            catch {}
            finally
            {
				Thread.Sleep(50);
 				// Set on the pool thread; the UpdateControls call posted next reads it on the UI
 				// thread, after the row adds posted before it.
 				dataLoaded = true;	
                // This is queued with BeginInvoke behind every queued row add, so the buttons are
                // refreshed only after the last row is in the grid.
                UpdateControls();	//To ensure that the correct buttons are enabled/disabled after loading.
                // Released once the last posts are queued, which can be before the UI thread has
                // added every row.
                uiSyncObject.Exit();
            }
        }

		/// <summary>
		/// This method is not called by the main thread.
		/// </summary>
		/// <param name="customBox"></param>
		private void AddCustomBoxToGrid(CustomBox customBox)
		{
			// Rows are added on the UI thread only. The worker thread queues each call with
			// BeginInvoke, so rows appear in list order and the call never blocks the loader.
			if (this.InvokeRequired) 
			{
				// BeginInvoke needs the form's window handle, which exists by the time Load fires
				// and LoadBoxList queues the worker.
				this.BeginInvoke(new AddCustomBoxToGridDelegate(this.AddCustomBoxToGrid), new object[] { customBox });
			}
			else
			{
				CustomBoxDataSet.CustomBoxDataTable dt = (CustomBoxDataSet.CustomBoxDataTable)this.customBoxDataSet.Tables[0];
				// A box counts as password protected whenever its password is non-empty.
				// EditCurrentBox recomputes this the same way after an edit.
				bool isPasswordRequired = (string.IsNullOrEmpty(customBox.Password) ? false : true);
				CustomBoxDataSet.CustomBoxRow boxRow = (CustomBoxDataSet.CustomBoxRow)dt.NewRow();
				// The value order must match the column order of CustomBoxDataTable: number, name,
				// password, user name, shared, password required.
				boxRow.ItemArray = new object[] { customBox.ID, customBox.BoxName, customBox.Password,
					customBox.BoxUsername, customBox.IsShared, isPasswordRequired };
				// The new row shows in the grid only if it matches the current filter; the table
				// always gets it.
				dt.Rows.Add(boxRow);
			    // Every add moves the selection back to the first row, so a newly added box is not
			    // left selected.
			    if (this.dataGridViewBoxes.SelectedRows.Count == 1 && this.dataGridViewBoxes.SelectedRows[0].Index != 0)
			    {
			        this.dataGridViewBoxes.SelectedRows[0].Selected = false;
			    }
			    if (this.dataGridViewBoxes.Rows.Count > 0)
			    {
			        this.dataGridViewBoxes.Rows[0].Selected = true;
				    this.dataGridViewBoxes.CurrentCell = this.dataGridViewBoxes.Rows[0].Cells[0];		
			    }
				// During the load this only refreshes the counts, because dataLoaded is still
				// false and the change buttons stay off.
				UpdateControls();
			}
			
		}


		/// <summary>
		/// Returns custom boxes from the DataGridView selection collection.
		/// Must be only called by main thread.
		/// </summary>
		private List<CustomBox> GetSelectedBoxes()
		{
			// The result follows the order of SelectedRows, and an empty selection gives an empty
			// list.
			List<CustomBox> result = new List<CustomBox>();
			
			foreach (DataGridViewRow row in dataGridViewBoxes.SelectedRows)
			{
				DataRowView dataRow;
				try
				{
					dataRow = (DataRowView) row.DataBoundItem;
				}
				catch
				{
					// Row is under editing and has pseudo DataRowView
					continue;
				}
			    CustomBoxDataSet.CustomBoxRow selectedRow = dataRow.Row as CustomBoxDataSet.CustomBoxRow;
				string selectedBoxID = String.Empty;
				if (selectedRow != null)
				{
					selectedBoxID = selectedRow.BoxNumber;
				}
				// Rows are matched to list entries by box number string, and the first match wins.
				// With duplicate numbers, the first box having that number is returned.
				foreach (CustomBox box in this.customBoxList)
				{
					// Box numbers are compared as strings, so the match is exact and case
					// sensitive.
					if (selectedBoxID == box.ID)
					{
						result.Add(box);
						break;
					}
				}
			}
			return result;
		}

		private List<CustomBoxDataSet.CustomBoxRow> GetSelectedRows()
		{
			List<CustomBoxDataSet.CustomBoxRow> result = new List<CustomBoxDataSet.CustomBoxRow>();

			foreach (DataGridViewRow row in dataGridViewBoxes.SelectedRows)
			{
				DataRowView dataRow;
				try
				{
					dataRow = (DataRowView) row.DataBoundItem;
				}
				catch
				{
					// Row is under editing and has pseudo DataRowView
					continue;
				}
			    CustomBoxDataSet.CustomBoxRow selectedRow = dataRow.Row as CustomBoxDataSet.CustomBoxRow;
				// The as cast gives null for a row that is not a CustomBoxRow, and that null is
				// still added to the result.
				result.Add(selectedRow);
			}
			return result;
		}

		private void RemoveSelectedBoxes()
		{
			// Button2 is No and is the default, so pressing Enter at the prompt keeps the boxes.
			if (MessageBox.Show( LocalizeManager.GetLocalized("boxes_sure_to_remove"), this.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;

			// Boxes are collected before rows are removed, because GetSelectedBoxes reads the
			// current selection.
			List<CustomBox> boxes = GetSelectedBoxes();
			foreach(CustomBox box in boxes)
			{
				// The list and the grid table must always hold the same boxes. Every add, remove
				// and import updates both.
				customBoxList.Remove(box);
			}
			
			// SelectedRows builds a new collection on each access, so this loop walks the
			// selection as it was while rows are removed. On a bound grid, removing a row also
			// removes its row from the table.
			foreach(DataGridViewRow row in dataGridViewBoxes.SelectedRows)
			{
				dataGridViewBoxes.Rows.Remove(row);
			}

			// Updates the counts and disables Remove and Edit now that nothing is selected.
			UpdateControls();
		}

		private void AddCustomBox()
		{
			CustomBoxProperties customBoxProsDlg = new CustomBoxProperties(customBoxList);
			if (customBoxProsDlg.ShowDialog() == DialogResult.OK)
			{
				// The box goes into the list before the grid, so the UpdateControls call inside
				// AddCustomBoxToGrid already sees the new list count.
				customBoxList.Add(customBoxProsDlg.CustomBox);
				AddCustomBoxToGrid(customBoxProsDlg.CustomBox);
			}
		}

		
		private void EditCurrentBox()
		{
			// This assumes exactly one selected row, which UpdateControls enforces by enabling
			// Edit only then. Index 0 of both lists then refers to the same box.
			CustomBox customBox = GetSelectedBoxes()[0];
			CustomBoxDataSet.CustomBoxRow boxRow = GetSelectedRows()[0];

			// The dialog gets the very object from customBoxList; on OK the row is refreshed from
			// that object's properties, and on Cancel nothing is copied.
			CustomBoxProperties customBoxProsDlg = new CustomBoxProperties(customBox, customBoxList);
			if (customBoxProsDlg.ShowDialog() == DialogResult.OK)
			{
				// The number is copied too, so a changed number shows in the grid and
				// GetSelectedBoxes later matches by the new value.
				boxRow.BoxNumber = customBox.ID;
				boxRow.BoxName = customBox.BoxName;
				boxRow.BoxPassword = customBox.Password;
				bool isPasswordRequired = (string.IsNullOrEmpty(customBox.Password) ? false : true);
				boxRow.RequirePassword = isPasswordRequired;
				// A change of SharedBox makes CellFormatting draw the other icon on the next
				// paint.
				boxRow.SharedBox = customBox.IsShared;
				boxRow.UserName = customBox.BoxUsername;
			}
		}

		private void UpdateControls()
		{
			if (this.InvokeRequired) 
			{
				// Calls from the loader thread are posted to the UI thread; calls made on the UI
				// thread run at once in the else branch.
				this.BeginInvoke(new UpdateControlsDelegate(this.UpdateControls));
			}
			else
			{
				// The placeholders are the selected count, the visible row count and the limit.
				// Rows.Count counts only the rows that pass the current filter.
				lblBoxesAllowed.Text = String.Format (
					LocalizeManager.GetLocalized("boxes_allowed"),
					dataGridViewBoxes.SelectedRows.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture),
					dataGridViewBoxes.Rows.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture),
					maximumAllowedBoxes.ToString("N0", Thread.CurrentThread.CurrentUICulture) );

				// Remove needs at least one selected row; the context menu's delete item shares
				// this state.
				toolStripButtonRemove.Enabled = deleteToolStripMenuItem.Enabled = 
					(dataGridViewBoxes.SelectedRows.Count != 0 && dataLoaded ? true : false);
				// Edit needs exactly one selected row, which the index 0 lookups in EditCurrentBox
				// depend on.
				toolStripButtonEdit.Enabled = propertiesToolStripMenuItem.Enabled = 
					(dataGridViewBoxes.SelectedRows.Count == 1 && dataLoaded ? true : false);
				// Import needs only a finished load, so it works on an empty list as well.
				toolStripButtonImport.Enabled = dataLoaded;
				// Add is disabled once the list reaches the limit. For example, 999 boxes leaves
				// Add enabled and 1000 disables it.
				toolStripButtonExport.Enabled = (customBoxList.Count != 0 && dataLoaded ? true : false);			
				toolStripButtonAdd.Enabled = (customBoxList.Count < maximumAllowedBoxes && dataLoaded ? true : false);
			}
		}

		private void ExportList()
		{
			try
			{
				saveFileDialog.Filter = LocalizeManager.GetLocalized("AccountIDImportFilter");
				
				// Cancelling the save dialog starts nothing.
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					LoadingWindow loadWindow = new LoadingWindow();
					loadWindow.SetWindowCaption(LocalizeManager.GetLocalized("loading"));
					loadWindow.SetHeaderText(LocalizeManager.GetLocalized("Exporting custom boxes list."));
					CommonOperations.SetProgressFileColumns(loadWindow);
					loadWindow.ProcessParamsDelegate = new Fenvevo.Device.Applications.CommonDeviceProperties.ProgressRoutineDelegateParams(this.ExportListWorker);
					// The file name is the only parameter, which matches the single-element check
					// in ExportListWorker.
					loadWindow.AddParameter(saveFileDialog.FileName);
					loadWindow.IsCloseOnCancel(true);
					loadWindow.ShowDialog();
				}
			}
			catch (Exception e)
			{
				// Failures are only logged; the user gets no message from this method.
				logger.Debug("CustomBoxListDlg.ExportList(): Exception: ", e);
			}
		}

		private void ExportListWorker(IProgressSender sender, object[] prms)
		{
			// Any parameter count other than one ends the worker without writing a file.
			if (prms.Length != 1)
				return;

			string exportFileName = prms[0] as string;
			Dictionary<string, string> mapping = new Dictionary<string, string>();
			// Keys are CSV column headers and values are CustomBox property names.
			// ImportListWorker uses the same mapping, so an exported file can be read back.
			mapping["Box number"] = "ID";
			mapping["Box Name"] = CustomBoxListDlg.boxNameColumn;
			mapping["Box User name"] = "BoxUsername";
			mapping["Box SHARED Check"] = "IsShared";
			mapping["Box PWD Check"] = "IsPasswordRequired";
			mapping["Box PWD"] = "Password";

			CSVWorker csvWorker = new CSVWorker(exportFileName, mapping, typeof(CustomBox), sender);
			List<object> list = new List<object>();
			// WriteToFile takes a list of objects, so the boxes are copied into one; the copy
			// holds the full list, not just the filtered rows.
			foreach (object obj in customBoxList)
			{
				list.Add(obj);
			}

			string header = CSVWorker.CreateHeader();
			// The box count is written as an extra header line, for example "User Boxes:,12".
			header += "User Boxes:," + list.Count.ToString() + Environment.NewLine;
			csvWorker.WriteToFile(list, header);

			// A Result of exactly false finishes through ThreadFinished; null or true closes the
			// progress window.
			if (sender.Result != null && (bool)sender.Result == false)
				sender.ThreadFinished();
			else
				sender.CloseProgress();
		}

		private void ImportList()
		{
			try
			{
				openFileDialog.Filter = LocalizeManager.GetLocalized("AccountIDImportFilter");

				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					LoadingWindow loadWindow = new LoadingWindow();
					loadWindow.SetWindowCaption(LocalizeManager.GetLocalized("loading"));
					loadWindow.SetHeaderText(LocalizeManager.GetLocalized("Importing custom boxes list."));
					CommonOperations.SetProgressFileColumns(loadWindow);
					loadWindow.ProcessParamsDelegate = new Fenvevo.Device.Applications.CommonDeviceProperties.ProgressRoutineDelegateParams(this.ImportListWorker);
					loadWindow.AddParameter(openFileDialog.FileName);

					loadWindow.IsCloseOnCancel(true);
					// Both an OK result and a non-null Result are needed; any other outcome leaves
					// the current list untouched.
					if (loadWindow.ShowDialog() == DialogResult.OK && loadWindow.Result != null)
					{
						List<object> list = loadWindow.Result as List<object>;
						if (list == null)
							return;

						// ImportList runs on the UI thread, so each AddCustomBoxToGrid below adds
						// its row directly instead of posting it.
						Cursor.Current = Cursors.WaitCursor;
						
						// The imported file replaces the whole list, not merges into it. This runs
						// only after the worker returned a non-null list and the window closed
						// with OK.
						ClearAll();
						foreach (object obj in list)
						{
							// Each row add calls UpdateControls, which disables Add once the
							// imported count reaches maximumAllowedBoxes.
							customBoxList.Add((CustomBox)obj);
							AddCustomBoxToGrid((CustomBox)obj);
						}

						Cursor.Current = Cursors.Default;
					}
				}
			}
			catch (Exception e)
			{
				logger.Debug("CustomBoxListDlg.ImportList(): Exception: ", e);
			}
		}
	
		/// <summary>
		/// The mapping here must stay identical to the one in ExportListWorker for a round trip;
		/// both use the same header keys and property names.
		/// </summary>
		private void ImportListWorker(IProgressSender sender, object[] prms)
		{
			if (prms.Length != 1)
				return;

			string importFileName = prms[0] as string;
			Dictionary<string, string> mapping = new Dictionary<string, string>();
			mapping["Box number"] = "ID";
			mapping["Box Name"] = CustomBoxListDlg.boxNameColumn;
			mapping["Box User name"] = "BoxUsername";
			mapping["Box SHARED Check"] = "IsShared";
			mapping["Box PWD Check"] = "IsPasswordRequired";
			mapping["Box PWD"] = "Password";

			CSVWorker csvWorker = new CSVWorker(importFileName, mapping, typeof(CustomBox), sender);
		    // The list, or null, becomes the window's Result, which ImportList reads after the
		    // window closes.
		    List<object> list = csvWorker.ReadCSV();
		    // A null result keeps the progress window open via ThreadFinished. ImportList then
		    // skips the replace because Result is null.
		    sender.Result = list;
			if (list == null)
				sender.ThreadFinished();
			else
				sender.CloseProgress();
		}

		/// <summary>
		/// Both branches key the topic by this class's type name and differ only in which title
		/// lookup is used.
		/// </summary>
		private void ShowHelp()
		{
		    // The help topic title depends on which help file language is in use.
		    if (WorkbenchForm.Instance.IsHelpFileENorJA)
		    {
		        Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic,
		            HelpTopicTitles.GetNewTopicTitle(GetType().Name));
		    }
		    else
		    {
		        Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic,
		            HelpTopicTitles.GetOldTopicTitle(GetType().Name));
		    }
		}

		private void ApplyFilter()
		{
			// There's a known bug with BindingSource.  If a filter
			// expression results in an empty result, the base data is
			// cleared and the grid is looking at null.  This is a rough
			// workaround for this at the moment.  Manually clear the
			// selection so we certainly don't try to remove any rows
			// that don't actually exist.
			foreach (DataGridViewRow row in dataGridViewBoxes.SelectedRows)
			{
				row.Selected = false;
			}
			// An empty text after escaping falls into the branch that removes the filter.
			string quoteEscapedValue = toolStripTextBoxFilterValue.Text;
			// The text is escaped before it is put inside the quoted LIKE pattern.
			quoteEscapedValue = ConvertHelper.EscapeLikeValue(quoteEscapedValue);

			// Build the filter expression
			if (string.Empty.Equals(quoteEscapedValue))
			{
				// An empty filter text shows every row again.
				boxListBindingSource.RemoveFilter();
			}
			else
			{
				string filterString = string.Empty;

				// These indices follow the order of the items inserted in the constructor.
				switch (toolStripComboBoxFilter.SelectedIndex)
				{
					case 0:
						// Index 0 searches all three text columns. For the text "ab" the filter is
						// "BoxNumber like '%ab%' or BoxName like '%ab%' or UserName like '%ab%'".
						filterString  = "BoxNumber like '%" + quoteEscapedValue + "%' ";
						filterString += "or BoxName like '%" + quoteEscapedValue + "%' ";
						filterString += "or UserName like '%" + quoteEscapedValue + "%' ";
						break;
					// The names in these expressions are column names of the CustomBox table, the
					// same names the grid columns use as DataPropertyName.
					case 1:	// BoxNumber
						filterString += "BoxNumber like '%" + quoteEscapedValue + "%' ";
						break;
					case 2:	// BoxName
						filterString +=	"BoxName like '%" + quoteEscapedValue + "%' ";
						break;
					case 3:  // user name
						filterString += "UserName like '%" + quoteEscapedValue + "%' ";
						break;
				}

				// The expression is given to the DataView behind the binding source, which then
				// shows only the matching rows.
				boxListBindingSource.Filter = filterString;
			}
			dataGridViewBoxes.Refresh();
			// The count label then shows how many rows pass the filter.
			UpdateControls();
		}

		private void ClearAll()
		{
			// The list is cleared before the table, and ImportList refills both afterwards in the
			// same order.
			customBoxList.Clear();
			// The table name matches the DataMember of the binding source. AddCustomBoxToGrid
			// reaches the same table through Tables[0].
			customBoxDataSet.Tables["CustomBox"].Clear();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The binding source, context menu and image list were created with components, so
			// disposing it releases them along with the container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lets AddCustomBoxToGrid post itself to the UI thread when the loader thread calls it.
		/// </summary>
		private delegate void AddCustomBoxToGridDelegate(CustomBox customBox);
		/// <summary>
		/// Lets UpdateControls post itself to the UI thread when called from LoadData.
		/// </summary>
		private delegate void UpdateControlsDelegate();

		/// <summary>
		/// The grid's column order set here fixes the indices used elsewhere: 0 is the image column
		/// and 1 is the box number column that the constructor marks as sorted.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomBoxListDlg));
		    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
		    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
		    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
		    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
		    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
		    this.panelToolbox = new System.Windows.Forms.Panel();
		    this.toolStrip = new System.Windows.Forms.ToolStrip();
		    this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
		    this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
		    this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		    this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
		    this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		    this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
		    this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
		    this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		    this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
		    this.toolStripButtonApplyFilter = new System.Windows.Forms.ToolStripButton();
		    this.toolStripTextBoxFilterValue = new Fenvevo.Device.Applications.CommonDeviceProperties.ToolStripTextBoxCtrlA();
		    this.toolStripComboBoxFilter = new System.Windows.Forms.ToolStripComboBox();
		    this.panelControl = new System.Windows.Forms.Panel();
		    this.lblBoxesAllowed = new System.Windows.Forms.Label();
		    this.buttonCancel = new System.Windows.Forms.Button();
		    this.panelData = new System.Windows.Forms.Panel();
		    this.dataGridViewBoxes = new System.Windows.Forms.DataGridView();
		    this.boxListBindingSource = new System.Windows.Forms.BindingSource(this.components);
		    this.customBoxDataSet = new Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.CustomBox.CustomBoxDataSet();
		    this.panelInfo = new System.Windows.Forms.Panel();
		    this.panel1 = new System.Windows.Forms.Panel();
		    this.labelCaption = new System.Windows.Forms.Label();
		    this.progress = new Fenvevo.Device.Applications.CommonDeviceProperties.SimpleProgress();
		    this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		    this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
		    this.imageList = new System.Windows.Forms.ImageList(this.components);
		    this.ImageBoxType = new System.Windows.Forms.DataGridViewImageColumn();
		    this.boxNumberDataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.boxNameDataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.boxPasswordDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.userNameDataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.sharedBoxDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		    this.requirePasswordDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		    this.panelToolbox.SuspendLayout();
		    this.toolStrip.SuspendLayout();
		    this.panelControl.SuspendLayout();
		    this.panelData.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBoxes)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.boxListBindingSource)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.customBoxDataSet)).BeginInit();
		    this.panelInfo.SuspendLayout();
		    this.panel1.SuspendLayout();
		    this.contextMenu.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // panelToolbox
		    // 
		    resources.ApplyResources(this.panelToolbox, "panelToolbox");
		    this.panelToolbox.Controls.Add(this.toolStrip);
		    this.panelToolbox.Name = "panelToolbox";
		    // 
		    // toolStrip
		    // 
		    resources.ApplyResources(this.toolStrip, "toolStrip");
		    this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripSeparator1,
            this.toolStripButtonEdit,
            this.toolStripSeparator2,
            this.toolStripButtonImport,
            this.toolStripButtonExport,
            this.toolStripSeparator3,
            this.toolStripButtonHelp,
            this.toolStripButtonApplyFilter,
            this.toolStripTextBoxFilterValue,
            this.toolStripComboBoxFilter});
		    this.toolStrip.Name = "toolStrip";
		    // 
		    // toolStripButtonAdd
		    // 
		    this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
		    this.toolStripButtonAdd.Name = "toolStripButtonAdd";
		    this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
		    // 
		    // toolStripButtonRemove
		    // 
		    this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
		    this.toolStripButtonRemove.Name = "toolStripButtonRemove";
		    this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
		    // 
		    // toolStripSeparator1
		    // 
		    this.toolStripSeparator1.Name = "toolStripSeparator1";
		    resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
		    // 
		    // toolStripButtonEdit
		    // 
		    this.toolStripButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonEdit, "toolStripButtonEdit");
		    this.toolStripButtonEdit.Name = "toolStripButtonEdit";
		    this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
		    // 
		    // toolStripSeparator2
		    // 
		    this.toolStripSeparator2.Name = "toolStripSeparator2";
		    resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
		    // 
		    // toolStripButtonImport
		    // 
		    this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonImport, "toolStripButtonImport");
		    this.toolStripButtonImport.Name = "toolStripButtonImport";
		    this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
		    // 
		    // toolStripButtonExport
		    // 
		    this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonExport, "toolStripButtonExport");
		    this.toolStripButtonExport.Name = "toolStripButtonExport";
		    this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
		    // 
		    // toolStripSeparator3
		    // 
		    this.toolStripSeparator3.Name = "toolStripSeparator3";
		    resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
		    // 
		    // toolStripButtonHelp
		    // 
		    this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
		    this.toolStripButtonHelp.Name = "toolStripButtonHelp";
		    this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
		    // 
		    // toolStripButtonApplyFilter
		    // 
		    this.toolStripButtonApplyFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		    this.toolStripButtonApplyFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		    resources.ApplyResources(this.toolStripButtonApplyFilter, "toolStripButtonApplyFilter");
		    this.toolStripButtonApplyFilter.Name = "toolStripButtonApplyFilter";
		    this.toolStripButtonApplyFilter.Click += new System.EventHandler(this.toolStripButtonApplyFilter_Click);
		    // 
		    // toolStripTextBoxFilterValue
		    // 
		    this.toolStripTextBoxFilterValue.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		    this.toolStripTextBoxFilterValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.toolStripTextBoxFilterValue.Name = "toolStripTextBoxFilterValue";
		    resources.ApplyResources(this.toolStripTextBoxFilterValue, "toolStripTextBoxFilterValue");
		    this.toolStripTextBoxFilterValue.TextChanged += new System.EventHandler(this.toolStripTextBoxFilterValue_TextChanged);
		    // 
		    // toolStripComboBoxFilter
		    // 
		    this.toolStripComboBoxFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		    this.toolStripComboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.toolStripComboBoxFilter.Name = "toolStripComboBoxFilter";
		    resources.ApplyResources(this.toolStripComboBoxFilter, "toolStripComboBoxFilter");
		    this.toolStripComboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFilter_SelectedIndexChanged);
		    // 
		    // panelControl
		    // 
		    resources.ApplyResources(this.panelControl, "panelControl");
		    this.panelControl.Controls.Add(this.lblBoxesAllowed);
		    this.panelControl.Controls.Add(this.buttonCancel);
		    this.panelControl.Name = "panelControl";
		    // 
		    // lblBoxesAllowed
		    // 
		    resources.ApplyResources(this.lblBoxesAllowed, "lblBoxesAllowed");
		    this.lblBoxesAllowed.Name = "lblBoxesAllowed";
		    // 
		    // buttonCancel
		    // 
		    resources.ApplyResources(this.buttonCancel, "buttonCancel");
		    this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.buttonCancel.Name = "buttonCancel";
		    this.buttonCancel.UseVisualStyleBackColor = true;
		    // 
		    // panelData
		    // 
		    resources.ApplyResources(this.panelData, "panelData");
		    this.panelData.Controls.Add(this.dataGridViewBoxes);
		    this.panelData.Name = "panelData";
		    // 
		    // dataGridViewBoxes
		    // 
		    this.dataGridViewBoxes.AllowUserToAddRows = false;
		    this.dataGridViewBoxes.AllowUserToDeleteRows = false;
		    this.dataGridViewBoxes.AllowUserToResizeRows = false;
		    dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
		    dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(2);
		    this.dataGridViewBoxes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
		    this.dataGridViewBoxes.AutoGenerateColumns = false;
		    this.dataGridViewBoxes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
		    this.dataGridViewBoxes.BackgroundColor = System.Drawing.Color.White;
		    this.dataGridViewBoxes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		    dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
		    dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
		    dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		    dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		    dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		    this.dataGridViewBoxes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
		    this.dataGridViewBoxes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		    this.dataGridViewBoxes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImageBoxType,
            this.boxNumberDataColumn,
            this.boxNameDataColumn,
            this.boxPasswordDataGridViewTextBoxColumn,
            this.userNameDataColumn,
            this.sharedBoxDataGridViewCheckBoxColumn,
            this.requirePasswordDataGridViewCheckBoxColumn});
		    this.dataGridViewBoxes.DataSource = this.boxListBindingSource;
		    dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
		    dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
		    dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
		    dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		    dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		    dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		    this.dataGridViewBoxes.DefaultCellStyle = dataGridViewCellStyle3;
		    resources.ApplyResources(this.dataGridViewBoxes, "dataGridViewBoxes");
		    this.dataGridViewBoxes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
		    this.dataGridViewBoxes.GridColor = System.Drawing.Color.LightGray;
		    this.dataGridViewBoxes.MinimumSize = new System.Drawing.Size(160, 20);
		    this.dataGridViewBoxes.Name = "dataGridViewBoxes";
		    dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
		    dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
		    dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
		    dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
		    dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		    this.dataGridViewBoxes.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
		    this.dataGridViewBoxes.RowHeadersVisible = false;
		    this.dataGridViewBoxes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		    dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
		    dataGridViewCellStyle5.BackColor = System.Drawing.Color.AliceBlue;
		    dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(2);
		    this.dataGridViewBoxes.RowsDefaultCellStyle = dataGridViewCellStyle5;
		    this.dataGridViewBoxes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		    this.dataGridViewBoxes.ShowCellErrors = false;
		    this.dataGridViewBoxes.ShowEditingIcon = false;
		    this.dataGridViewBoxes.ShowRowErrors = false;
		    this.dataGridViewBoxes.StandardTab = true;
		    this.dataGridViewBoxes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewBoxes_CellValueChanged);
		    this.dataGridViewBoxes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewBoxes_MouseClick);
		    this.dataGridViewBoxes.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewBoxes_CellFormatting);
		    this.dataGridViewBoxes.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewBoxes_CellMouseDoubleClick);
		    this.dataGridViewBoxes.SelectionChanged += new System.EventHandler(this.dataGridViewBoxes_SelectionChanged);
		    // 
		    // boxListBindingSource
		    // 
		    this.boxListBindingSource.DataMember = "CustomBox";
		    this.boxListBindingSource.DataSource = this.customBoxDataSet;
		    // 
		    // customBoxDataSet
		    // 
		    this.customBoxDataSet.DataSetName = "CustomBoxDataSet";
		    this.customBoxDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
		    // 
		    // panelInfo
		    // 
		    resources.ApplyResources(this.panelInfo, "panelInfo");
		    this.panelInfo.BackColor = System.Drawing.Color.Transparent;
		    this.panelInfo.Controls.Add(this.panel1);
		    this.panelInfo.Controls.Add(this.progress);
		    this.panelInfo.Name = "panelInfo";
		    // 
		    // panel1
		    // 
		    this.panel1.Controls.Add(this.labelCaption);
		    resources.ApplyResources(this.panel1, "panel1");
		    this.panel1.Name = "panel1";
		    // 
		    // labelCaption
		    // 
		    resources.ApplyResources(this.labelCaption, "labelCaption");
		    this.labelCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		    this.labelCaption.Name = "labelCaption";
		    // 
		    // progress
		    // 
		    resources.ApplyResources(this.progress, "progress");
		    this.progress.Name = "progress";
		    // 
		    // contextMenu
		    // 
		    this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.propertiesToolStripMenuItem});
		    this.contextMenu.Name = "contextMenu";
		    resources.ApplyResources(this.contextMenu, "contextMenu");
		    // 
		    // deleteToolStripMenuItem
		    // 
		    this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
		    resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
		    this.deleteToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
		    // 
		    // propertiesToolStripMenuItem
		    // 
		    this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
		    resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
		    this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
		    // 
		    // imageList
		    // 
		    this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
		    this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		    this.imageList.Images.SetKeyName(0, "private_Box.png");
		    this.imageList.Images.SetKeyName(1, "shared_box.png");
		    // 
		    // ImageBoxType
		    // 
		    this.ImageBoxType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
		    this.ImageBoxType.Frozen = true;
		    resources.ApplyResources(this.ImageBoxType, "ImageBoxType");
		    this.ImageBoxType.Name = "ImageBoxType";
		    this.ImageBoxType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		    // 
		    // boxNumberDataColumn
		    // 
		    this.boxNumberDataColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
		    this.boxNumberDataColumn.DataPropertyName = "BoxNumber";
		    resources.ApplyResources(this.boxNumberDataColumn, "boxNumberDataColumn");
		    this.boxNumberDataColumn.Name = "boxNumberDataColumn";
		    // 
		    // boxNameDataColumn
		    // 
		    this.boxNameDataColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		    this.boxNameDataColumn.DataPropertyName = "BoxName";
		    resources.ApplyResources(this.boxNameDataColumn, "boxNameDataColumn");
		    this.boxNameDataColumn.Name = "boxNameDataColumn";
		    // 
		    // boxPasswordDataGridViewTextBoxColumn
		    // 
		    this.boxPasswordDataGridViewTextBoxColumn.DataPropertyName = "BoxPassword";
		    resources.ApplyResources(this.boxPasswordDataGridViewTextBoxColumn, "boxPasswordDataGridViewTextBoxColumn");
		    this.boxPasswordDataGridViewTextBoxColumn.Name = "boxPasswordDataGridViewTextBoxColumn";
		    // 
		    // userNameDataColumn
		    // 
		    this.userNameDataColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		    this.userNameDataColumn.DataPropertyName = "UserName";
		    resources.ApplyResources(this.userNameDataColumn, "userNameDataColumn");
		    this.userNameDataColumn.Name = "userNameDataColumn";
		    // 
		    // sharedBoxDataGridViewCheckBoxColumn
		    // 
		    this.sharedBoxDataGridViewCheckBoxColumn.DataPropertyName = "SharedBox";
		    resources.ApplyResources(this.sharedBoxDataGridViewCheckBoxColumn, "sharedBoxDataGridViewCheckBoxColumn");
		    this.sharedBoxDataGridViewCheckBoxColumn.Name = "sharedBoxDataGridViewCheckBoxColumn";
		    // 
		    // requirePasswordDataGridViewCheckBoxColumn
		    // 
		    this.requirePasswordDataGridViewCheckBoxColumn.DataPropertyName = "RequirePassword";
		    resources.ApplyResources(this.requirePasswordDataGridViewCheckBoxColumn, "requirePasswordDataGridViewCheckBoxColumn");
		    this.requirePasswordDataGridViewCheckBoxColumn.Name = "requirePasswordDataGridViewCheckBoxColumn";
		    // 
		    // CustomBoxListDlg
		    // 
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		    resources.ApplyResources(this, "$this");
		    this.Controls.Add(this.panelToolbox);
		    this.Controls.Add(this.panelControl);
		    this.Controls.Add(this.panelData);
		    this.Controls.Add(this.panelInfo);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "CustomBoxListDlg";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.Load += new System.EventHandler(this.CustomBoxListDlg_Load);
		    this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CustomBoxListDlg_HelpRequested);
		    this.panelToolbox.ResumeLayout(false);
		    this.panelToolbox.PerformLayout();
		    this.toolStrip.ResumeLayout(false);
		    this.toolStrip.PerformLayout();
		    this.panelControl.ResumeLayout(false);
		    this.panelData.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBoxes)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.boxListBindingSource)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.customBoxDataSet)).EndInit();
		    this.panelInfo.ResumeLayout(false);
		    this.panel1.ResumeLayout(false);
		    this.contextMenu.ResumeLayout(false);
		    this.ResumeLayout(false);

		}
		#endregion        
	}
}
