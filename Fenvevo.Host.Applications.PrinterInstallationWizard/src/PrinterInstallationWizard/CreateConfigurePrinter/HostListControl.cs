/*
 * Shows the hosts from HostInfoManager, with their bit type, in a checkable ListView as the first
 * step of the create-queue wizard, and validates the selection when the step's Next event fires.
 * The Next event starts a worker thread. That thread copies the checked hosts into
 * parameters.hostproperty, checks authorization and RPC support for each one, and drops entries
 * that are no longer checked. It then reports AllowProceed by posting the dialog's
 * NextClickExecuted event back to the UI thread. While the check runs, lbMsg is shown, and its
 * VisibleChanged handler disables the dialog's buttonNext. Clicking a column header sorts the list
 * and draws a sort arrow through Win32 header messages.
 */
using System.Net.Sockets;
using System.Windows.Forms;
using System;
using System.Security.Cryptography;

using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.HostInfo;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.SqlClient;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvevo.Host.Data.HostInfoData;
using System.Linq;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{
    /// <summary>
    /// Summary description for HostListControl.
    /// </summary>
    class HostListControl : BaseHostViewControl
    {
        #region Variables
        /// <summary>
        /// Filled once in the constructor. The Next check uses it to confirm that a checked item is
        /// a known host before it sets the Bit_Type.
        /// </summary>
        List<HostValue> allHosts = new List<HostValue>();

        private System.Windows.Forms.ListView listView_hostlist;
        private System.Windows.Forms.Label lbMsg;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;	// Required designer variable.

        /// <summary>
        /// Two SendMessage overloads are needed: one passes a plain handle (the header handle or
        /// the image list), and the other passes an LVCOLUMN by reference so the native control can
        /// read it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);
        [DllImport("User32", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, ref LVCOLUMN lParam);
        /// <summary>
        /// Win32 ListView and header message codes and column flags. They are used only by the
        /// column-click handler to attach imageList1 to the header and set per-column images.
        /// </summary>
        public const UInt32 LVM_GETHEADER = (0x1000 + 31);

        public const UInt32 LVM_GETCOLUMN = (0x1000 + 25);
        public const UInt32 HDM_SETIMAGELIST = (0x1200 + 8);
        public const UInt32 LVM_SETCOLUMN = (0x1000 + 26);
        public const UInt32 LVCF_FMT = 0x0001;
        public const int LVCFMT_IMAGE = 0x0800;
        public const UInt32 LVCF_IMAGE = 0X0010;
        public const int LVCFMT_BITMAP_ON_RIGHT = 0x1000;
        /// <summary>
        /// The value -1 means no column has been sorted yet, so the first click on any column
        /// starts in ascending order.
        /// </summary>
        int sortColumn = -1;
        /// <summary>
        /// While true, listView_hostlist_ItemChecked leaves buttonNext alone. The column-click
        /// handler raises it around the sort.
        /// </summary>
        bool sortingSkip = false;
        /// <summary>
        /// Collects the names of hosts found unauthorized. Both buttonNextExecute and
        /// HostAuthorizationProcess append to it, and nothing in this class empties it.
        /// </summary>
        List<string> deniedHosts = new List<string>();
        /// <summary>
        /// Holds the parent form's controls, written by listView_hostlist_ItemChecked so it can
        /// find buttonNext by name.
        /// </summary>
        Control.ControlCollection ctrl;
        /// <summary>
        /// Matches the native LVCOLUMN layout. Because the handler's mask holds only LVCF_FMT and
        /// LVCF_IMAGE, only fmt and iImage are read by the control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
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
        #endregion

        #region Delegates
        public delegate void FormFocus();
        public delegate void InvokeProgressDelegate();
        #endregion
        /*--------------------------------------------------------*/
        // Delegate Method AddLabel
        /*--------------------------------------------------------*/
        #region AddLabel
        public delegate void AddLabel();

        /// <summary>
        /// Must run on the UI thread, so the worker calls it through Invoke. Showing lbMsg fires
        /// lbMsg_VisibleChanged, which disables buttonNext until the label is hidden again.
        /// </summary>
        public void AddLabelToUI()
        {
            lbMsg.Visible = true;
            lbMsg.Show();
        }
        #endregion

        /// <summary>
        /// The cast throws if the control is hosted by any form other than CreateQueueDlg.
        /// </summary>
        public void FormFocusToUI()
        {
            ((CreateQueueDlg)this.ParentForm).Focus();
        }

        /*--------------------------------------------------------*/
        // Delegate Method HideLabel
        /*--------------------------------------------------------*/
        #region HideLabel

        public void HideLabelToUI()
        {
            // Hiding the label lets lbMsg_VisibleChanged re-enable buttonNext.
            lbMsg.Visible = false;
        }
        #endregion

        /*--------------------------------------------------------*/
        // Constructor
        /*--------------------------------------------------------*/
        #region Constructor
        public HostListControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // NextClick and BackClick are events of BaseHostViewControl. The Next handler only
            // starts the worker thread and returns.
            NextClick += new EventHandler<NextClickEventArgs>(buttonNext_Click);
            BackClick += new EventHandler<EventArgs>(buttonBack_Click);
            // Loaded once per control instance, so hosts added later do not appear until the step
            // is created again.
            allHosts = HostInfoManager.Instance.GetAllHosts();

            listView_hostlist.ColumnClick += new ColumnClickEventHandler(listView_hostlist_ColumnClick);
        }
        #endregion

        #region buttonBack_Click
        private void buttonBack_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region buttonNextExecute
        /// <summary>
        /// Runs on a worker thread. Every UI change and the ListView's checked items go through
        /// Invoke or BeginInvoke, but ParentForm is still read directly from this thread.
        /// </summary>
        private void buttonNextExecute()
        {
            // The starting thread already set both cultures. This line makes number and date
            // formatting follow the UI culture as well.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The Invoke call is synchronous, so the label, and with it the disabled Next
                // button, is in place before any checking starts.
                this.Invoke((AddLabel)AddLabelToUI);
                // Proceeding is the default. It changes to false only for an empty selection, an
                // RPC failure or an exception.
                NextClickEventArgs nextClickStatus = new NextClickEventArgs();
                nextClickStatus.AllowProceed = true;
                // CheckedItems is read on the UI thread. Invoke returns the count boxed as an
                // object, which the cast unboxes.
                if ((int)this.Invoke(new Func<int>(() => this.listView_hostlist.CheckedItems.Count)) == 0)
                {
                    this.Invoke((AddLabel)HideLabelToUI);
                    nextClickStatus.AllowProceed = false;
                    // The Invoke call blocks the worker until the user dismisses the warning.
                    this.Invoke(new MethodInvoker(() => MessageBox.Show((CreateQueueDlg)this.ParentForm, StringResources.select_host, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
                    if (((CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                    {
                        NextClickExecutedDelegate nextClickExecuted = new NextClickExecutedDelegate(buttonNextClickExecuted);
                        // BeginInvoke queues the report on the UI thread without waiting, so the
                        // worker returns right away.
                        this.BeginInvoke(nextClickExecuted, new object[] { this, nextClickStatus });
                    }
                    return;
                }
                // Taking a snapshot array lets the worker loop without touching the live
                // CheckedItems collection again.
                ListViewItem[] checkedItems = (ListViewItem[])this.Invoke(new Func<ListViewItem[]>(() => listView_hostlist.CheckedItems.Cast<ListViewItem>().ToArray()));

                foreach (ListViewItem item in checkedItems)
                {
                    // A host already in hostproperty keeps its earlier entry, including its
                    // Bit_Type.
                    bool listed = false;
                    for (int i = 0; i < this.parameters.hostproperty.Count; i++)
                    {
                        if (item.Text == this.parameters.hostproperty[i].HostName)
                        {
                            listed = true;
                        }
                    }
                    if (listed == false)
                    {
                        HostParam newHost = new HostParam();
                        newHost.HostName = item.Text;
                        for (int j = 0; j < allHosts.Count; j++)
                        {
                            if (allHosts[j].HostName == item.Text)
                            {
                                // The test is whether the resource text contains the list item's
                                // text, not whether they are equal. If both tests match, x64 wins
                                // because it is applied second. If neither matches, Bit_Type keeps
                                // the default value of HostParam.
                                if ((StringResources.thirtytwo_bit).Contains(item.SubItems[1].Text))
                                {
                                    newHost.Bit_Type = DriverType.x86.ToString();
                                }
                                if ((StringResources.sixtyfour_bit).Contains(item.SubItems[1].Text))
                                {
                                    newHost.Bit_Type = DriverType.x64.ToString();
                                }
                            }
                        }
                        // The list grows here. Entries for hosts that are no longer checked are
                        // removed only after the RPC check below.
                        this.parameters.hostproperty.Add(newHost);
                    }
                }
                // Checks the checked hosts of hostproperty, which at this point may still hold hosts
                // that were unchecked in an earlier visit. Any failing host ends the wizard below.
                for (int j = 0; j < this.parameters.hostproperty.Count; j++)
                {
                    // Skips entries left from an earlier visit whose host is not checked now.
                    if (!checkedItems.Any(item => item.Text == this.parameters.hostproperty[j].HostName))
                        continue;
                    try
                    {
                        // A false result marks the host as denied. The dialog decides whether to
                        // close only after every checked host has been tried.
                        if (!pic.IsHostAuthorized(this.parameters.hostproperty[j].HostName))
                        {
                            deniedHosts.Add(this.parameters.hostproperty[j].HostName);
                        }

                    }
                    catch (NullReferenceException)
                    {
                        // Closes the dialog through the parent's own thread and ends without
                        // posting NextClickExecuted.
                        this.ParentForm.Invoke(new MethodInvoker(this.ParentForm.Close));
                        return;
                    }
                    catch (Exception)
                    {
                        // A host whose check fails is not taken as authorized.
                        deniedHosts.Add(this.parameters.hostproperty[j].HostName);
                    }
                }

                if (deniedHosts.Count != 0)
                {
                    // At this point hostproperty may still hold unchecked entries, so the
                    // comparison uses the total number of entries. For example, with entries A and
                    // B both checked and both denied, the count is 2 == 2 and the "all denied"
                    // text is shown. With one of three denied, the second message is shown. Both
                    // branches close the dialog.
                    if (deniedHosts.Count == this.parameters.hostproperty.Count)
                    {
                        CreateQueueDlg createQueueDlg = (CreateQueueDlg)this.ParentForm;
                        // Disabling the dialog before the modal message box stops further clicks
                        // while the box is open; it is enabled again to close, as Mono closes no
                        // disabled form.
                        createQueueDlg.Invoke(new MethodInvoker(() =>
                        {
                            createQueueDlg.Enabled = false;
                            MessageBox.Show(createQueueDlg, StringResources.access_denied_to_all, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            createQueueDlg.Enabled = true;
                            createQueueDlg.Close();
                        }));
                        return;
                    }
                    else
                    {
                        CreateQueueDlg createQueueDlg = (CreateQueueDlg)this.ParentForm;
                        createQueueDlg.Invoke(new MethodInvoker(() =>
                        {
                            createQueueDlg.Enabled = false;
                            // The two branches differ only in this message, which is taken from
                            // LocalizeManager instead of StringResources.
                            MessageBox.Show(createQueueDlg, LocalizeManager.GetLocalized("acess_denied"), WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            createQueueDlg.Enabled = true;
                            createQueueDlg.Close();
                        }));
                        return;
                    }
                }

            // The first checked host that reports no RPC support shows the error, reports
            // AllowProceed false and closes the dialog. Hosts after it are not tried.
            foreach (ListViewItem item in checkedItems)
                {
                    try
                    {
                        if (!pic.IsRPCsupported(item.Text))
                        {
                            this.Invoke(new MethodInvoker(ShowErrorMessage));
                            nextClickStatus.AllowProceed = false;
                            // The dialog is closed through Invoke on its own thread because this
                            // code runs on the worker.
                            Form f = (CreateQueueDlg)this.ParentForm;
                            if (((CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate nextClickExecuted = new NextClickExecutedDelegate(buttonNextClickExecuted);
                                this.BeginInvoke(nextClickExecuted, new object[] { this, nextClickStatus });
                            }
                            f.Invoke(new MethodInvoker(f.Close));
                            return;

                        }
                    }
                    catch (NullReferenceException)
                    {
                        // As in the authorization loop, a NullReferenceException closes the dialog
                        // without reporting a result.
                        this.ParentForm.Invoke(new MethodInvoker(this.ParentForm.Close));
                        return;
                    }
                }
                // Removes entries whose host is not in the checked snapshot. Stepping j back by
                // one makes up for the shift after a removal. For example, with entries [A,B,C]
                // and checked [A,C], B is removed at j=1, j drops to 0, and the next pass checks C
                // at index 1.
                for (int j = 0; j < this.parameters.hostproperty.Count; j++)
                {
                    bool stillChecked = false;
                    foreach (ListViewItem lists in checkedItems)
                    {
                        if (lists.Text == this.parameters.hostproperty[j].HostName)
                        {
                            stillChecked = true;
                        }
                    }
                    if (stillChecked == false)
                    {
                        this.parameters.hostproperty.Remove(this.parameters.hostproperty[j]);
                        j -= 1;
                    }
                }
                // Hiding the label re-enables Next before the result reaches the wizard.
                this.Invoke((AddLabel)HideLabelToUI);
                // AllowProceed is still true here, because every failing path has already
                // returned.
                if (((CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                {
                    NextClickExecutedDelegate nextClickExecuted = new NextClickExecutedDelegate(buttonNextClickExecuted);
                    this.BeginInvoke(nextClickExecuted, new object[] { this, nextClickStatus });
                }
            }
            catch (Exception)
            {
                // A failure keeps the wizard on this step, with the error shown, unless the dialog
                // has closed meanwhile.
                if (this.IsHandleCreated)
                {
                    // The IsHandleCreated guard skips these calls once the control's window is
                    // gone, since Invoke needs a handle.
                    this.Invoke((AddLabel)HideLabelToUI);
                    this.Invoke(new MethodInvoker(ShowErrorMessage));
                    NextClickEventArgs failedStatus = new NextClickEventArgs();
                    failedStatus.AllowProceed = false;
                    if (((CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                    {
                        this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted), new object[] { this, failedStatus });
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The signature lets BeginInvoke pass the sender and the status as an object array.
        /// </summary>
        private delegate void NextClickExecutedDelegate(object sender, NextClickEventArgs args);

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. Each caller checks that the event has
        /// handlers before it queues this call.
        /// </summary>
        private void buttonNextClickExecuted(object sender, NextClickEventArgs args)
        {
            ((CreateQueueDlg)this.ParentForm).NextClickExecuted(this, args);
        }

        #region buttonNext_Click
        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {

            // DoEvents handles pending window messages before the worker starts.
            Application.DoEvents();
            //Created a new Thread "buttonNextExecute" to Invoke the Show error message.
            Thread nextExecuteThread = new Thread(buttonNextExecute);
            // The worker takes both cultures of the UI thread so that resource strings it reads
            // match the UI language.
            nextExecuteThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            nextExecuteThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            nextExecuteThread.Start();

        }
        #endregion

        #region NextStepType, PrevStepType
        public override Type NextStepType
        {
            get
            {
                // After a successful check, the wizard moves on to the printer device step.
                return typeof(SelectPrinterDevice);
            }
        }
        public override Type PrevStepType
        {
            get
            {
                // Null means this step has no previous step.
                return null;
            }
        }
        

        #endregion

        /// <summary>
        /// A variant of the authorization check that reports through an IProgressSender instead of
        /// message boxes. It checks every entry in hostproperty, checked or not. A
        /// NullReferenceException maps to RPCERROR, and any other exception goes back to the
        /// caller. All-denied versus some-denied follows the same count comparison as
        /// buttonNextExecute.
        /// </summary>
        public void HostAuthorizationProcess(IProgressSender progress)
        {
            for (int j = 0; j < this.parameters.hostproperty.Count; j++)
            {
                try
                {
                    if (!pic.IsHostAuthorized(this.parameters.hostproperty[j].HostName))
                    {
                        deniedHosts.Add(this.parameters.hostproperty[j].HostName);
                    }

                }
                catch (NullReferenceException)
                {
                    progress.Result = (int)PrinterInstallationWizard.STATUS.RPCERROR;
                    progress.CloseProgress();
                    return;
                }
            }

            if (deniedHosts.Count != 0)
            {
                if (deniedHosts.Count == this.parameters.hostproperty.Count)
                {
                    this.Invoke((AddLabel)HideLabelToUI);
                    progress.Result = (int)PrinterInstallationWizard.STATUS.ALLDENIED;
                    progress.CloseProgress();
                    return;
                }
                else
                {
                    this.Invoke((AddLabel)HideLabelToUI);
                    progress.Result = (int)PrinterInstallationWizard.STATUS.DENIED;
                    progress.CloseProgress();
                    return;
                }
            }
            // On success, the progress is closed before the label is hidden. On the denied paths,
            // the label is hidden first.
            progress.Result = (int)PrinterInstallationWizard.STATUS.SUCCESS;
            progress.CloseProgress();
            this.Invoke((AddLabel)HideLabelToUI);
        }
        

        /// <summary>
        /// Clicking a new column sorts it in ascending order. Clicking the same column again flips
        /// the order. For example, a first click on column 1 moves sortColumn from -1 to 1 in
        /// ascending order, and a second click makes it descending.
        /// </summary>
        private void listView_hostlist_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            sortingSkip = true;

            if ((e.Column != sortColumn))
            {
                // Set the sort column to the new column.
                sortColumn = e.Column;
                // Set the sort order to ascending by default.
                listView_hostlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }

            // Otherwise, change the sort order.
            else
            {
                if (listView_hostlist.Sorting == System.Windows.Forms.SortOrder.Ascending)
                {
                    listView_hostlist.Sorting = System.Windows.Forms.SortOrder.Descending;
                }
                else
                    listView_hostlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            listView_hostlist.Sort();


            // The header needs imageList1 before it can show images. Index 0 holds the descending
            // arrow and index 1 the ascending arrow.
            IntPtr headerhwnd = SendMessage(listView_hostlist.Handle, LVM_GETHEADER, 0, IntPtr.Zero);
            SendMessage(headerhwnd, HDM_SETIMAGELIST, 0, imageList1.Handle);

            LVCOLUMN col;
            col = new LVCOLUMN();
            // Using iImage -1 with the image format clears the arrow from every other column.
            col.mask = LVCF_FMT | LVCF_IMAGE;
            col.fmt = LVCFMT_IMAGE | LVCFMT_BITMAP_ON_RIGHT;
            col.iImage = -1;

            for (int i = 0; i < listView_hostlist.Columns.Count; i++)
            {
                if (i != e.Column)
                {
                    SendMessage(listView_hostlist.Handle, LVM_SETCOLUMN, (uint)i, ref col);
                }
            }

            if (listView_hostlist.Sorting == System.Windows.Forms.SortOrder.Ascending)
            {
                // Ascending picks image 1, the ascending arrow, to match the keys set in
                // InitializeComponent.
                col.iImage = 1;
            }
            else
            {
                col.iImage = 0;
            }

            col.pszText = IntPtr.Zero;
            col.cchTextMax = 0;
            col.cx = 0;
            col.iSubItem = 0;
            col.iOrder = 0;
            SendMessage(listView_hostlist.Handle, LVM_SETCOLUMN, (uint)e.Column, ref col);

            // The comparer is built from the clicked column and the new order, and setting it
            // makes the ListView sort again with it.
            this.listView_hostlist.ListViewItemSorter = new ListViewItemComparer(e.Column,
                              listView_hostlist.Sorting);
            sortingSkip = false;

        }

        private void HostListControl_Load(object sender, EventArgs e)
        {
            // Load turns on the details view and checkboxes, which overrides the List view set in
            // InitializeComponent.
            this.parameters.ViewType = ViewType.CreateNewQueue;
            listView_hostlist.View = View.Details;
            listView_hostlist.CheckBoxes = true;

            listView_hostlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
            listView_hostlist.Visible = true;
            listView_hostlist.FullRowSelect = true;

            for (int i = 0; i < allHosts.Count; i++)
            {
                // Columns are added only once, inside the loop. If allHosts is empty, no columns
                // are added.
                if (listView_hostlist.Columns.Count == 0)
                {
                    listView_hostlist.Columns.Add(StringResources.hostname, 150, HorizontalAlignment.Left);
                    listView_hostlist.Columns.Add(StringResources.bit_type, 100, HorizontalAlignment.Left);
                }
                // Hosts with an empty BitType are left out of the list.
                if (allHosts[i].BitType != "")
                {
                    ListViewItem hostitem = new ListViewItem(allHosts[i].HostName);
                    hostitem.SubItems.Add(allHosts[i].BitType);
                    listView_hostlist.Items.Add(hostitem);
                }
            }

            // Restores the check marks from hostproperty, so a return to this step shows the
            // earlier selection. Each check fires listView_hostlist_ItemChecked.
            if (this.parameters.hostproperty.Count > 0)
            {

                for (int i = 0; i < this.parameters.hostproperty.Count; i++)
                {
                    for (int j = 0; j < listView_hostlist.Items.Count; j++)
                    {
                        if (this.parameters.hostproperty[i].HostName == listView_hostlist.Items[j].Text)
                        {
                            listView_hostlist.Items[j].Checked = true;
                        }
                    }
                }
            }

            // With no listed host, the wizard cannot go on, so the dialog is disabled, the message
            // is shown and the dialog is closed.
            if (listView_hostlist.Items.Count == 0)
            {
                lbMsg.Visible = false;
                CreateQueueDlg createQueueDlg = (CreateQueueDlg)this.ParentForm;
                createQueueDlg.Enabled = false;
                MessageBox.Show(StringResources.discover_host, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                createQueueDlg.Close();
            }
            else
            {
                lbMsg.Visible = false;
            }
        }

        /// <summary>
        /// Looks up buttonNext by control name in the parent form. A visible lbMsg means a check is
        /// running, so Next stays disabled.
        /// </summary>
        private void lbMsg_VisibleChanged(object sender, EventArgs e)
        {
            Control.ControlCollection ctrl = this.ParentForm.Controls;
            if (lbMsg.Visible)
            {
                ctrl["buttonNext"].Enabled = false;
                return;
            }
            ctrl["buttonNext"].Enabled = true;
        }

        /// <summary>
        /// ParentForm is null until the control is placed on the dialog. Next is enabled only while
        /// at least one host is checked.
        /// </summary>
        private void listView_hostlist_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if(!sortingSkip && this.ParentForm!=null)
            { 
                ctrl = this.ParentForm.Controls;
                if (this.listView_hostlist.CheckedItems.Count == 0)
                {
                    ctrl["buttonNext"].Enabled = false;
                    return;
                }
                ctrl["buttonNext"].Enabled = true;
            }
        }

        #region end of HostListControl
        /*--------------------------------------------------------*/
        // Dispose are of HostListControl
        /*--------------------------------------------------------*/
        protected override void Dispose(bool disposing)
        {
            // Frees the components container, which owns imageList1.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostListControl));
            this.listView_hostlist = new System.Windows.Forms.ListView();
            this.lbMsg = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelBaseCenter.SuspendLayout();
            this.panelBaseTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBaseCenter
            // 
            this.panelBaseCenter.Controls.Add(this.lbMsg);
            this.panelBaseCenter.Controls.Add(this.listView_hostlist);
            this.panelBaseCenter.Controls.SetChildIndex(this.labelBasePanelDescription, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.listView_hostlist, 0);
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
            // labelBasePanelDescription
            // 
            resources.ApplyResources(this.labelBasePanelDescription, "labelBasePanelDescription");
            // 
            // listView_hostlist
            // 
            this.listView_hostlist.CheckBoxes = true;
            resources.ApplyResources(this.listView_hostlist, "listView_hostlist");
            this.listView_hostlist.Name = "listView_hostlist";
            this.listView_hostlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView_hostlist.UseCompatibleStateImageBehavior = false;
            this.listView_hostlist.View = System.Windows.Forms.View.List;
            this.listView_hostlist.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_hostlist_ItemChecked);

            // 
            // lbMsg
            // 
            resources.ApplyResources(this.lbMsg, "lbMsg");
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.VisibleChanged += new System.EventHandler(this.lbMsg_VisibleChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Column Sort Descending.png");
            this.imageList1.Images.SetKeyName(1, "Column Sort Ascending.png");
            // 
            // HostListControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HostListControl";
            this.Load += new System.EventHandler(this.HostListControl_Load);
            this.panelBaseCenter.ResumeLayout(false);
            this.panelBaseCenter.PerformLayout();
            this.panelBaseTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
