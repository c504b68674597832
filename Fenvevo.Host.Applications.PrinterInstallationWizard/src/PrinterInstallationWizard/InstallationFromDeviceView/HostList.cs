/*
 * Lists the known hosts with checkboxes so the user can pick where printers for the devices
 * selected in the device view get installed. Load records device address and model pairs in the
 * shared parameters and re-checks hosts already saved there. Next starts a worker thread that
 * checks RPC support for each checked host through pic, then syncs parameters.hostproperty with
 * the checked rows. It reports back through the parent dialog's NextClickExecuted with
 * AllowProceed, and all UI access goes through Invoke or BeginInvoke. Column clicks flip the sort
 * order and draw arrow images in the header with Win32 messages.
 */
namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;

	using Fenvevo.Core.Workbench;
	using Fenvevo.Device.Applications.DeviceInfo;
	using Fenvevo.Host.Applications.HostInfo;
	using Fenvevo.Host.Data.HostInfoData;
	using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
	using log4net;

	internal class HostList : BaseHostViewControl
	{
		private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");

		/// <summary>
		/// The LVM values are offsets from the ListView message base 0x1000, and HDM_SETIMAGELIST
		/// is an offset from the header message base 0x1200.
		/// </summary>
		public const uint LVM_GETHEADER = 0x1000 + 31;
		public const uint LVM_GETCOLUMN = 0x1000 + 25;
		public const uint HDM_SETIMAGELIST = 0x1200 + 8;
		public const uint LVM_SETCOLUMN = 0x1000 + 26;

		/// <summary>
		/// The mask says that only fmt and iImage are set; the format flags show an image to the
		/// right of the header text.
		/// </summary>
		public const uint LVCF_FMT = 0x0001;
		public const uint LVCF_IMAGE = 0x0010;
		public const int LVCFMT_IMAGE = 0x0800;
		public const int LVCFMT_BITMAP_ON_RIGHT = 0x1000;

		/// <summary>
		/// Passed by reference to LVM_SETCOLUMN, so the field order must match the native LVCOLUMN
		/// struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto,Pack = 8)]
		public struct LVCOLUMN
		{
			public uint mask;
			public int fmt;
			public int cx;
			public IntPtr pszText;
			public int cchTextMax;
			public int iSubItem;
			public int iImage;
			public int iOrder;
		}

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public extern static  IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);

		[DllImport("User32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public extern static IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, ref LVCOLUMN lParam);

		/// <summary>
		/// A value of -1 means no column has been sorted yet, so the first click on any column
		/// sorts it ascending.
		/// </summary>
		private int sortColumn = -1;
		/// <summary>
		/// While true, ItemChecked events raised during column-click handling leave the Next button
		/// alone.
		/// </summary>
		private bool sortingSkip=false;
		private Control.ControlCollection ctrl;

		public HostList()
		{
			// Must run before gethostList, which fills the getList control created here.
			this.InitializeComponent();
			this.NextClick +=
				new EventHandler<NextClickEventArgs>(this.buttonNext_Click);
			this.BackClick += new System.EventHandler<System.EventArgs>
				(this.buttonBack_Click);
			// Rows exist before Load runs, so HostList_Load can check the hosts saved in
			// parameters.
			this.gethostList();
			getList.ColumnClick += 
				new System.Windows.Forms.ColumnClickEventHandler(this.getList_ColumnClick);
		}
		private void buttonBack_Click(object sender, EventArgs e)
		{
		}

		public delegate void AddLabel();

		public void AddLabelToUI()
		{
			this.lbMsg.Visible = true;
			this.lbMsg.Show();
		}

		public void HideLabelToUI()
		{
			this.lbMsg.Visible = false;
		}
		private delegate void NextClickExecutedDelegate (object sender,
			NextClickEventArgs args);
		/// <summary>
		/// Runs on the UI thread through BeginInvoke and hands the step result to the parent
		/// dialog.
		/// </summary>
		private void buttonNextClickExecuted(object sender, NextClickEventArgs e)
		{
		((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted.Invoke(this, e);
		}
		
		/// <summary>
		/// Runs on the worker thread. It ends in one of three ways: nothing checked, an unsupported
		/// host (which also closes the dialog), or success; each reports AllowProceed through
		/// BeginInvoke.
		/// </summary>
		private void buttonNextExecute()
		{
			try
			{
				this.Invoke(new AddLabel(AddLabelToUI));
				// The checked count is read on the UI thread. With zero, the label is hidden, a
				// prompt is shown and the step reports false.
				if ((int)this.Invoke(new Func<int>(() => this.getList.CheckedItems.Count)) == 0)
				{
					this.Invoke(new AddLabel(HideLabelToUI));
					this.Invoke(new MethodInvoker(() => MessageBox.Show(this.ParentForm, StringResources.select_host,
						WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK,
						MessageBoxIcon.Information)));
					if (((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted != null)
					{
						NextClickEventArgs args = new NextClickEventArgs();
						args.AllowProceed = false;
						HostList.NextClickExecutedDelegate dlg = new HostList.NextClickExecutedDelegate(
							buttonNextClickExecuted);
						BeginInvoke(dlg, new Object[] {this, args});
					}
					return;
				}
				else
				{
					// Takes a snapshot of the checked items on the UI thread, so the loops below
					// never touch the control from the worker.
					ListViewItem[] checkedItems = (ListViewItem[])this.Invoke(new Func<ListViewItem[]>(() => this.getList.CheckedItems.Cast<ListViewItem>().ToArray()));
					foreach (ListViewItem item in checkedItems)
					{
						// A single host without RPC support stops the whole step: the error is
						// shown, false is reported and the dialog is closed.
						try
						{
							// Check if the RPC support bits from printer for that host.
							if (!this.pic.IsRPCsupported(item.Text))
							{
								this.Invoke(new AddLabel(HideLabelToUI));
								this.Invoke(new MethodInvoker(ShowErrorMessage));
								var frm = (BaseInstallFromDVdlg)(this.ParentForm);
								if(((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted != null)
								{
									NextClickEventArgs args1 = new NextClickEventArgs();
									args1.AllowProceed = false;
									HostList.NextClickExecutedDelegate dlg = new HostList.NextClickExecutedDelegate(
										buttonNextClickExecuted);
									BeginInvoke(dlg, new Object[] {this, args1});
								}
								// Close is marshaled to the dialog's own thread.
								frm.Invoke(new MethodInvoker(frm.Close));
								return;
							}
						}
						catch (NullReferenceException nullexception)
						{
							// A NullReferenceException during the check is handled like an
							// unsupported host, but without the error message.
							this.Invoke(new AddLabel(HideLabelToUI));
							var frm = (BaseInstallFromDVdlg)(this.ParentForm);
							if(((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted != null)
							{
								NextClickEventArgs args2 = new NextClickEventArgs();
								args2.AllowProceed = false;
								HostList.NextClickExecutedDelegate dlg = new HostList.NextClickExecutedDelegate(
									buttonNextClickExecuted);
								BeginInvoke(dlg, new Object[] {this, args2});
							}
							frm.Invoke(new MethodInvoker(frm.Close));
							return;
						}
						catch (Exception error)
						{
							// Any other failure of the check is no proof of support: reported
							// below as the step's failure.
							throw;
						}

					}

					//remove deselected host
					for (int i = 0; i < parameters.hostproperty.Count; i++)
					{
						// Tracks whether hostproperty[i] is still checked. Unchecked entries are
						// removed.
						bool bselect = false;
						foreach (var checkedItem in checkedItems)
						{
							if (checkedItem.Text == parameters.hostproperty[i].HostName)
							{
								bselect = true;
								break;
							}
						}
						if (!bselect)
						{
							parameters.hostproperty.Remove(parameters.hostproperty[i]);
							// Removal shifts later entries down, so i is stepped back to test the
							// same index again. For example, removing B from [A,B,C] moves C to
							// index 1.
							i--;
						}
					}
					//add new selected  host
					foreach (ListViewItem item in checkedItems)
					{
						// Only hosts not yet in hostproperty are added, so existing entries stay
						// as they are.
						bool blocalexist=false;
						for (int i = 0; i < parameters.hostproperty.Count; i++)
						{
							if (item.Text == parameters.hostproperty[i].HostName)
							{
								blocalexist = true;
								break;
							}
						}
						if (!blocalexist)
						{
							//add new selected  host
							HostParam hostpro = new HostParam();
							hostpro.HostName = item.Text;
							// Bit_Type comes from the second column's text. The 64-bit test runs
							// after the 32-bit one, so x64 wins if both resource strings contain
							// the text. If neither does, Bit_Type stays unset.
							if (StringResources.thirtytwo_bit.Contains(item.SubItems[1].Text))
							{
								hostpro.Bit_Type = DriverType.x86.ToString();
							}
							if (StringResources.sixtyfour_bit.Contains(item.SubItems[1].Text))
							{
								hostpro.Bit_Type = DriverType.x64.ToString();
							}
							parameters.hostproperty.Add(hostpro);
						}
					}
					// Success path: every checked host passed and hostproperty now matches the
					// checked rows.
					this.Invoke(new AddLabel(HideLabelToUI));
					if(((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted != null)
					{
						NextClickEventArgs args1 = new NextClickEventArgs();
						args1.AllowProceed = true;
						HostList.NextClickExecutedDelegate dlg = new HostList.NextClickExecutedDelegate(
							buttonNextClickExecuted);
						BeginInvoke(dlg, new Object[] {this, args1});
					}
				}
			}
			catch (Exception error)
			{
				// A failure keeps the wizard on this step, with the error shown, unless the dialog
				// has closed meanwhile.
				if (this.IsHandleCreated)
				{
					// This runs only while the control still has a window handle, since Invoke
					// needs one.
					this.Invoke(new AddLabel(HideLabelToUI));
					this.Invoke(new MethodInvoker(ShowErrorMessage));
					if (((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted != null)
					{
						NextClickEventArgs args3 = new NextClickEventArgs();
						args3.AllowProceed = false;
						BeginInvoke(new HostList.NextClickExecutedDelegate(buttonNextClickExecuted),
							new Object[] {this, args3});
					}
				}
			}
		}

		private void buttonNext_Click(object sender, NextClickEventArgs e)
		{
			// The RPC checks run off the UI thread. The culture is copied so resource strings load
			// in the same language.
			Thread thr = new Thread(new ThreadStart(buttonNextExecute));
			thr.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			thr.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thr.Start();
		}        
		public override System.Type NextStepType
		{
			get { return typeof(DeviceListControl); }
		}

		public override System.Type PrevStepType
		{
			get { return null; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(
				typeof(HostList));
			this.lbMsg = new System.Windows.Forms.Label();
			this.getList = new System.Windows.Forms.ListView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelBaseCenter.SuspendLayout();
			this.panelBaseTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBaseCenter
			// 
			this.panelBaseCenter.Controls.Add(this.lbMsg);
			this.panelBaseCenter.Controls.Add(this.getList);
			this.panelBaseCenter.Controls.SetChildIndex(this.labelBasePanelDescription, 0);
			this.panelBaseCenter.Controls.SetChildIndex(this.getList, 0);
			this.panelBaseCenter.Controls.SetChildIndex(this.lbMsg, 0);
			// 
			// labelBaseTopCaption
			// 
			resources.ApplyResources(this.labelBaseTopCaption, "labelBaseTopCaption");
			// 
			// labelBaseTopDescription
			// 
			resources.ApplyResources(this.labelBaseTopDescription, "labelBaseTopDescription");
			// 
			// lbMsg
			// 
			resources.ApplyResources(this.lbMsg, "lbMsg");
			this.lbMsg.Name = "lbMsg";
			// 
			// getList
			// 
			resources.ApplyResources(this.getList, "getList");
			this.getList.Name = "getList";
			this.getList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.getList.UseCompatibleStateImageBehavior = false;
			this.getList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.getList_ItemChecked);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Column Sort Descending.png");
			this.imageList1.Images.SetKeyName(1, "Column Sort Ascending.png");
			// 
			// HostList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "HostList";
			this.Load += new System.EventHandler(this.HostList_Load);
			this.panelBaseCenter.ResumeLayout(false);
			this.panelBaseCenter.PerformLayout();
			this.panelBaseTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Label lbMsg;
		private System.Windows.Forms.ListView getList;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Keys the Hashtable by IP_ADDRESS, so selected devices that share an address collapse
		/// into one entry holding the last model read. For example, three devices on two addresses
		/// give two PrinterParameters.
		/// </summary>
		public void getdeviceList()
		{
			List<string> deviceIdList = WorkbenchForm.Instance.ActiveManagerView.SelectedItemIds;
			Hashtable modelsByAddress = new Hashtable();
			foreach (string deviceId in deviceIdList)
			{

				modelsByAddress[DeviceInfo.Instance.GetDevicePropertyByDeviceId(deviceId, "IP_ADDRESS")] =
					DeviceInfo.Instance.GetDevicePropertyByDeviceId(deviceId, "MODEL_NAME");
			}
			foreach (var item in modelsByAddress.Keys)
			{
				PrinterParameters printerparam = new PrinterParameters();
				printerparam.PrinterName = (string)modelsByAddress[item];
				logger.Debug("PrinterInstallation_Hostlistfrom_device_view PrinterName--"+printerparam.PrinterName);
				printerparam.DeviceIp = item.ToString();
				logger.Debug("PrinterInstallation_Hostlistfrom_device_view PrinterName--" + printerparam.DeviceIp);
				parameters.printerPropertyNames.Add(printerparam);
			}
		}
		/// <summary>
		/// Columns are added on the first loop pass only, so an empty host list leaves the view
		/// with no columns. Subitem 1 holds the bit type read by buttonNextExecute.
		/// </summary>
		public void gethostList()
		{
			List<HostValue> hostinfo = new List<HostValue>();
			hostinfo = HostInfoManager.Instance.GetAllHosts();
			getList.View = View.Details;
			getList.CheckBoxes=true;
			getList.Sorting = SortOrder.Ascending;
			getList.Visible = true;
			getList.FullRowSelect = true;
			for (int i = 0; i < hostinfo.Count; i++)
			{

				if (getList.Columns.Count == 0)
				{ 
					// Create columns for the items and subitems.
					getList.Columns.Add(StringResources.hostname, 150, HorizontalAlignment.Left);
					getList.Columns.Add(StringResources.bit_type, 100, HorizontalAlignment.Left);
				}
				ListViewItem item = new ListViewItem(hostinfo[i].HostName);
				item.SubItems.Add(hostinfo[i].BitType);
				getList.Items.Add(item);
			}
		}
		private void HostList_Load(object sender, EventArgs e)
		{
			// printerPropertyNames is filled only when empty, so coming back to this step adds no
			// duplicates.
			this.parameters.ViewType = ViewType.DeviceView;
			this.lbMsg.Visible = true;
			if (parameters.printerPropertyNames.Count == 0)
			{
				this.getdeviceList();
			}

			if (parameters.hostproperty != null)
			{
				for(int i = 0; i < parameters.hostproperty.Count; i++)
				{
					for(int j = 0; j < this.getList.Items.Count; j++)
					{
						if (parameters.hostproperty[i].HostName == this.getList.Items[j].Text)
						{
							// Checking a row raises ItemChecked, which enables Next once the
							// control is on its form.
							this.getList.Items[j].Checked = true;
						}
					}
				}
			}

			this.lbMsg.Visible = false;
		}

		/// <summary>
		/// Clicking the sorted column again flips the order; clicking a new column sorts it
		/// ascending.
		/// </summary>
		private void getList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			this.sortingSkip = true;
			if (e.Column == sortColumn)
			{

				// Reverse the current sort direction for this column.
				if (getList.Sorting == SortOrder.Ascending)
					getList.Sorting = SortOrder.Descending;
				else
					getList.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				sortColumn = e.Column;
				getList.Sorting = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			getList.Sort();
			LVCOLUMN lvColumn = new LVCOLUMN();

			IntPtr imagelisthndl = imageList1.Handle;
			// Gives the header imageList1, so iImage picks from its images: 1 for the ascending
			// arrow, 0 for descending.
			IntPtr headerHandle = SendMessage(getList.Handle, HostList.LVM_GETHEADER, 0, IntPtr.Zero);
			SendMessage(headerHandle, HostList.HDM_SETIMAGELIST, 0, imagelisthndl);

			lvColumn.mask = HostList.LVCF_IMAGE | HostList.LVCF_FMT;
			lvColumn.fmt = HostList.LVCFMT_IMAGE | HostList.LVCFMT_BITMAP_ON_RIGHT;
			// With iImage set to -1, the other columns show no arrow.
			lvColumn.iImage = -1;
			for (int i = 0; i < getList.Columns.Count; i++)
			{
				if (i != e.Column)
				{
					SendMessage(getList.Handle, HostList.LVM_SETCOLUMN, (uint)i, ref lvColumn);
				}

			}
			if (getList.Sorting == SortOrder.Ascending)
			{
				lvColumn.iImage = 1;
			}

			else
			{
				lvColumn.iImage = 0;
			}
			// The remaining fields are zeroed; the mask limits the update to fmt and iImage.
			lvColumn.pszText = IntPtr.Zero;
			lvColumn.cchTextMax = 0;
			lvColumn.cx = 0;
			lvColumn.iSubItem = 0;
			lvColumn.iOrder = 0;
			SendMessage(getList.Handle, HostList.LVM_SETCOLUMN, (uint)e.Column, ref lvColumn);
			// The comparer is built from the clicked column and the chosen order.
			getList.ListViewItemSorter = new ListViewItemComparer(e.Column, getList.Sorting);
			this.sortingSkip = false;
		}

		private void lbMsg_VisibleChanged(object sender, EventArgs e)
		{
			Control.ControlCollection ctrl = ParentForm.Controls;
			if (lbMsg.Visible == true)
			{
				ctrl["buttonNext"].Enabled = false;
			}
			else
			{
				ctrl["buttonNext"].Enabled = true;
			}
		}

		/// <summary>
		/// Next stays enabled only while at least one row is checked. Events are ignored during a
		/// column sort or before the control is on a form.
		/// </summary>
		private void getList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (this.sortingSkip == false && this.ParentForm!=null)
			{
				ctrl = this.ParentForm.Controls;
				if (getList.CheckedItems.Count == 0)
				{
					ctrl["buttonNext"].Enabled = false;
				}
				else
				{
					ctrl["buttonNext"].Enabled = true;
				}
			}
		}
	}
}
