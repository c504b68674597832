/*
 * Lists discovered devices whose brand name contains a fixed text as a checkable two-column list
 * (model, IP), and records the user's picks in the wizard's shared parameters. The constructor
 * fills the list from the in-memory device database. On Load, unless the list is empty, a modal
 * LoadingWindow runs HostAuthorizationProcess to check each host for RPC support and
 * authorization, and then earlier picks are re-checked. Next starts buttonNextExecute on a worker
 * thread, which touches controls only through Invoke. That worker syncs
 * parameters.printerPropertyNames and parameters.printermodels with the checked rows, then posts
 * AllowProceed to the parent dialog's NextClickExecuted on the UI thread. Clicking a column header
 * re-sorts the list and sets the header sort image through Win32 messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Fenvevo.Device.Data.DeviceInfoData;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Core.Workspace;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using System.Globalization;
using System.Resources;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    internal partial class DeviceListControl : BaseHostViewControl
    {
        /// <summary>
        /// Backs Instance; it is set on first access and then reused, so the rows read by the
        /// constructor are those from that first creation.
        /// </summary>
        private static DeviceListControl instance = null;
        /// <summary>
        /// Parent form's control collection, refreshed by the paint and check handlers to find the
        /// "buttonNext" control by its name.
        /// </summary>
        private Control.ControlCollection ctrl;
        private log4net.ILog logger = LogManager.GetLogger("fenvevo.log");
        /// <summary>
        /// True only while getList_ColumnClick runs, so getList_ItemChecked leaves the Next button
        /// alone for any check events raised while items are reordered.
        /// </summary>
        private bool sortingSkip;

        /// <summary>
        /// Win32 list-view messages (0x1000 base), a header message (0x1200 base) and column flags,
        /// used by getList_ColumnClick to put a sort image in a column header.
        /// </summary>
        public const uint LVM_GETHEADER = 0x1000 + 31;
        public const uint LVM_GETCOLUMN = (0x1000 + 25);
        public const uint HDM_SETIMAGELIST = 0x1200 + 8;
        public const uint LVM_SETCOLUMN = (0x1000 + 26);
        public const uint LVCF_FMT = 0x0001;
        public const uint LVCF_IMAGE = 0x0010;
        public const int LVCFMT_IMAGE = 0x0800;
        public const int LVCFMT_BITMAP_ON_RIGHT = 0x1000;

        public DeviceListControl()
        {
            // Must come first, because getdeviceList and the ColumnClick hookup below use getList,
            // which InitializeComponent creates.
            InitializeComponent();

            // Next does its work off the UI thread; see buttonNext_Click.
            this.NextClick += new EventHandler<NextClickEventArgs>(buttonNext_Click);
            this.BackClick += new EventHandler<EventArgs>(buttonBack_Click);
            
            // Rows are loaded here, before Load; DeviceListControl_Load closes the dialog when
            // this leaves the list empty.
            getdeviceList();
            getList.ColumnClick += new ColumnClickEventHandler(getList_ColumnClick);
        }
        #region Variables
        /// <summary>
        /// Hosts that failed authorization, filled by HostAuthorizationProcess and compared there
        /// with the number of hosts.
        /// </summary>
        List<string> deniedHosts = new List<string>();
        /// <summary>
        /// Column of the last header click; -1 means none yet, so the first click on any column
        /// sorts ascending.
        /// </summary>
        int sortColumn = -1;
        #endregion

        #region Properties

        public static DeviceListControl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DeviceListControl();
                }
                return instance;
            }
        }

        #endregion



        #region General

        public delegate void InvokeProgressDelegate();
        private void buttonBack_Click(object sender, EventArgs e)
        {
        }
        public delegate void AddLabel();
        /// <summary>
        /// Shows the busy label; the worker thread calls this through Invoke so the change runs on
        /// the UI thread.
        /// </summary>
        public void AddLabelToUI()
        {
            this.lbMsg.Visible = true;
            this.lbMsg.Show();
        }
        /// <summary>
        /// Counterpart of AddLabelToUI, called on every exit path of the worker so the label never
        /// stays up.
        /// </summary>
        public void HideLabelToUI()
        {
            this.lbMsg.Visible = false;
        }
        /// <summary>
        /// Runs on the thread from buttonNext_Click, so control reads and writes go through Invoke
        /// and reports go through BeginInvoke. Order: show label, refuse an empty selection, refuse
        /// if any host lacks RPC, sync the stored selection with the checked rows, then allow the
        /// step.
        /// </summary>
        private void buttonNextExecute()
        {
            try
            {
                
                this.Invoke(new AddLabel(AddLabelToUI));
                // CheckedItems is read on the UI thread and its count comes back as Invoke's
                // object result, hence the cast.
                if ((int)this.Invoke(new Func<int>(() => this.getList.CheckedItems.Count)) == 0)
                {
                    this.Invoke(new AddLabel(HideLabelToUI));

                    // The message box owner is the parent dialog cast to the type for the current
                    // view; for CreateNewQueue no message is shown here.
                    if (parameters.ViewType == ViewType.DeviceView)
                    {
                        this.Invoke(new MethodInvoker(() => MessageBox.Show((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm, StringResources.select_some_printer_devices, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                    }

                    if (parameters.ViewType == ViewType.HostView)
                    {
                        this.Invoke(new MethodInvoker(() => MessageBox.Show((BaseHostViewDlg)this.ParentForm, StringResources.select_some_printer_devices, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                    }

                    // AllowProceed false keeps the wizard on this step; BeginInvoke posts the
                    // report without waiting for it to run.
                    if (HasNextClickExecutedHandler() == true)
                    {
                        NextClickEventArgs buttonNextclickArgs = new NextClickEventArgs();
                        buttonNextclickArgs.AllowProceed = false;
                        this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted),
                            new object[] { this, buttonNextclickArgs });
                    }
                    return;
                }
                // One host without RPC support is enough to end the step: the error is shown, a
                // refusal is posted, and the parent dialog is closed.
                for (int i = 0; i < parameters.hostproperty.Count; i++)
                {
                    if (pic.IsRPCsupported(parameters.hostproperty[i].HostName) == false)
                    {
                        this.Invoke(new AddLabel(HideLabelToUI));
                        this.Invoke(new MethodInvoker(ShowErrorMessage));
                        if (parameters.ViewType == ViewType.DeviceView)
                        {
                            Form parentDialog = ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm);
                            if (((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).NextClickExecuted != null)
                            {
                                NextClickEventArgs buttonNextclickArgs = new NextClickEventArgs();
                                buttonNextclickArgs.AllowProceed = false;
                                this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted), new Object[] { this, buttonNextclickArgs });
                            }
                            // Close goes through the dialog's Invoke because this code runs off
                            // the UI thread.
                            parentDialog.Invoke(new MethodInvoker(parentDialog.Close));
                        }

                        if (parameters.ViewType == ViewType.HostView)
                        {
                            Form parentDialog = ((BaseHostViewDlg)this.ParentForm);
                            if (((BaseHostViewDlg)this.ParentForm).NextClickExecuted != null)
                            {
                                NextClickEventArgs buttonNextclickArgs = new NextClickEventArgs();
                                buttonNextclickArgs.AllowProceed = false;
                                this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted), new Object[] { this, buttonNextclickArgs });
                            }
                            parentDialog.Invoke(new MethodInvoker(parentDialog.Close));
                        }
                        return;
                    }
                }
                // A copy of the checked rows, taken on the UI thread, so both loops below read a
                // fixed array instead of the live collection.
                ListViewItem[] checkedItems = (ListViewItem[])this.Invoke(new Func<ListViewItem[]>(() => this.getList.CheckedItems.Cast<ListViewItem>().ToArray()));
                    // Drops stored selections that no longer match a checked row by both name (the
                    // row's text, or its text before the first '[' as stored below) and IP, and their
                    // rows' models. The j-- keeps the index on the element that slid into the removed slot.
                    // Example: with A, B and C stored and B unchecked, B is removed at j = 1, j
                    // drops to 0, and the loop's increment then checks C at j = 1.
                    for (int j = 0; j < parameters.printerPropertyNames.Count; j++)
                    {
                        bool validModel = false;
                        foreach (ListViewItem item in checkedItems)
                        {
                            if ((item.Text == parameters.printerPropertyNames[j].PrinterName || item.Text.Split('[')[0] == parameters.printerPropertyNames[j].PrinterName) && item.SubItems[1].Text == parameters.printerPropertyNames[j].DeviceIp)
                            {
                                validModel = true;
                                break;
                            }
                        }
                        if (validModel == false)
                        {
                            // The row's model goes with it.
                            for (int m = parameters.printermodels.Count - 1; m >= 0; m--)
                            {
                                ListViewItem model = (ListViewItem)parameters.printermodels[m];
                                if (model.Text.Split('[')[0] == parameters.printerPropertyNames[j].PrinterName && model.SubItems[1].Text == parameters.printerPropertyNames[j].DeviceIp)
                                    parameters.printermodels.RemoveAt(m);
                            }
                            parameters.printerPropertyNames.Remove(parameters.printerPropertyNames[j]);
                            j--;
                        }
                    }
                // Adds each checked row not yet stored, so repeated Next clicks keep one entry per
                // name and IP and leave earlier entries in their places.
                foreach (ListViewItem item in checkedItems)
                {
                    // Logs every stored name once for each checked row.
                    for (int k = 0; k < parameters.printerPropertyNames.Count; k++)
                    {
                        logger.Debug("HM printer installation Device selection from printer properties" + parameters.printerPropertyNames[k].PrinterName);
                    }
                    bool stored = false;
                    for (int k = 0; k < parameters.printerPropertyNames.Count; k++)
                    {
                        // A row matches on its full text or its text before the first '[', plus
                        // the IP in column 1. Example: the row "ModelA[2]" matches a stored
                        // "ModelA" with the same IP.
                        if ((item.Text == parameters.printerPropertyNames[k].PrinterName || item.Text.Split('[')[0] == parameters.printerPropertyNames[k].PrinterName) && item.SubItems[1].Text == parameters.printerPropertyNames[k].DeviceIp)
                        {
                            stored = true;
                            break;
                        }
                
                    }
                    if (stored == false)
                    {
                        // The stored name is the text before the first '['; text without '[' is
                        // stored whole. The row object itself is kept in printermodels next to it.
                        string[] printerModel = item.Text.Split('[');
                        PrinterParameters printerlist = new PrinterParameters();
                        printerlist.PrinterName = printerModel[0];
                        printerlist.DeviceIp = item.SubItems[1].Text;
                        logger.Debug("HM printer installation Device selection " + printerlist.PrinterName);
                        logger.Debug("HM printer installation Device selection " + printerlist.DeviceIp + "View type" + parameters.ViewType.ToString());
                        parameters.printerPropertyNames.Add(printerlist);
                        parameters.printermodels.Add(item);
                    }
            }


                this.Invoke(new AddLabel(HideLabelToUI));
                // Only this path and no other posts AllowProceed true.
                if (HasNextClickExecutedHandler() == true)
                {
                    NextClickEventArgs buttonNextclickArgs = new NextClickEventArgs();
                    buttonNextclickArgs.AllowProceed = true;
                    this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted),
                        new Object[] { this, buttonNextclickArgs });
                }
            }
            catch (Exception)
            {
                // A failure keeps the wizard on this step, with the error shown, unless the dialog
                // has closed meanwhile.
                if (this.IsHandleCreated)
                {
                    this.Invoke(new AddLabel(HideLabelToUI));
                    this.Invoke(new MethodInvoker(ShowErrorMessage));
                    if (HasNextClickExecutedHandler() == true)
                    {
                        NextClickEventArgs buttonNextclickArgs = new NextClickEventArgs();
                        buttonNextclickArgs.AllowProceed = false;
                        this.BeginInvoke(new NextClickExecutedDelegate(buttonNextClickExecuted),
                            new Object[] { this, buttonNextclickArgs });
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Casts the parent dialog to the type for parameters.ViewType and reports whether its
        /// NextClickExecuted is set. A null ParentForm makes the access throw
        /// NullReferenceException, which is swallowed, giving false; any other view type also gives
        /// false.
        /// </summary>
        private bool HasNextClickExecutedHandler()
        {
            try
            {
                switch (parameters.ViewType)
                {
                    case ViewType.CreateNewQueue:
                        if (((CreateConfigurePrinter.CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        return false;
                    case ViewType.HostView:
                        if (((BaseHostViewDlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        return false;
                    case ViewType.DeviceView:
                        if (((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        return false;
                }
            }
            catch (System.NullReferenceException)
            {

            }
            return false;
        }
        /// <summary>
        /// Runs on the UI thread via BeginInvoke and calls the parent's NextClickExecuted directly;
        /// callers check for a handler first, because a null one here would throw.
        /// </summary>
        private void buttonNextClickExecuted(object sender, NextClickEventArgs e)
        {
            switch (parameters.ViewType)
            {
                case ViewType.CreateNewQueue:
                    ((CreateConfigurePrinter.CreateQueueDlg)this.ParentForm).NextClickExecuted(this, e);
                    break;
                case ViewType.HostView:
                    ((BaseHostViewDlg)this.ParentForm).NextClickExecuted(this, e);
                    break;
                case ViewType.DeviceView:
                    ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).NextClickExecuted(this, e);
                    break;
            }
        }
        /// <summary>
        /// Copies both cultures to the new thread so resource strings and formatting on it match
        /// the UI's language. The thread is not joined; its outcome comes back through BeginInvoke.
        /// </summary>
        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {
            Thread nextThread = new Thread(buttonNextExecute);
            nextThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            nextThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            nextThread.Start();
        }
        
        

        /// <summary>
        /// Run as the LoadingWindow's ProcessDelegate; each path sets progress.Result to one
        /// ClosingType and calls CloseProgress once, and DeviceListControl_Load acts on that
        /// result. Changes to this control go through Invoke.
        /// </summary>
        public void HostAuthorizationProcess(IProgressSender progress)
        {
            
            // Makes formatting on this thread follow the UI culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
                // In host view the host list is built here from the selected hosts; other views
                // use parameters.hostproperty as already filled.
                if (parameters.ViewType == ViewType.HostView)
                {
                    gethostList();
                }
            
          
            List<string> hostsWithoutRpc = new List<string>();
            for (int i = 0; i < parameters.hostproperty.Count; i++)
            {
                
                try
                {
                // Authorization is only asked of hosts that support RPC.
                if (pic.IsRPCsupported(parameters.hostproperty[i].HostName) == false)
                {
                    hostsWithoutRpc.Add(parameters.hostproperty[i].HostName);
                }
                else
                {
                    if (pic.IsHostAuthorized(parameters.hostproperty[i].HostName) == false)
                    {
                        deniedHosts.Add(parameters.hostproperty[i].HostName);
                    }
                }
            }
                catch(NullReferenceException)
                {
                    // A NullReferenceException during the checks ends with Cancel, which closes
                    // the dialog on return.
                    progress.Result = ClosingType.Cancel;
                    progress.CloseProgress();
                    return;
                }
        }
            // A host without RPC takes priority over denials. Example with 3 hosts: one without
            // RPC and one denied gives print_provider_failed; all 3 denied gives
            // access_denied_for_all_hosts; 1 denied gives acess_denied; none gives Ok, as does an
            // empty host list.
            if (deniedHosts.Count != 0 || hostsWithoutRpc.Count != 0)
            {
                if (hostsWithoutRpc.Count > 0)
                {
                    progress.Result = ClosingType.print_provider_failed;
                    logger.Debug("HM printer installation Device selection there are nonconnected hosts");
                    progress.CloseProgress();
                    return;
                }
                string str = "";
                for (int i = 0; i < deniedHosts.Count; i++)
                {
                    str = str + " " + deniedHosts[i];
                }

                if (deniedHosts.Count == parameters.hostproperty.Count)
                {
                    this.Invoke(new AddLabel(HideLabelToUI));
                    progress.Result = ClosingType.access_denied_for_all_hosts;                 
                    progress.CloseProgress();
                    logger.Debug("HM printer installation Device selection  hosts access_denied_to_all");
                    return;
                }
                else
                {
                        this.Invoke(new AddLabel(HideLabelToUI));
                        progress.Result = ClosingType.acess_denied;
                        progress.CloseProgress();
                        return;
                }
            }
            progress.Result = ClosingType.Ok;
            progress.CloseProgress();
            return;
        }
        /// <summary>
        /// The step after this is always printer model selection.
        /// </summary>
        public override Type NextStepType
        {
            get { return typeof(SelectPrinterModel); }
        }

        /// <summary>
        /// Back goes to SelectionStep for host view with a device source, to the host list in
        /// device view, and is null for any other combination.
        /// </summary>
        public override Type PrevStepType
        {
            get
            {
                if (parameters.SourceType == SourceType.Device && parameters.ViewType==ViewType.HostView)
                {
                    return (typeof(SelectionStep));
                }

                if (parameters.ViewType == ViewType.DeviceView)
                {
                    return (typeof(InstallationFromDeviceView.HostList));
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Appends one HostParam per selected host to parameters.hostproperty, with its name and
        /// with bit and OS types derived by text matching; entries already in the list are kept.
        /// </summary>
        public void gethostList()
        {
            List<HostValue> hosts = new List<HostValue>();
            hosts = HostInfoManager.Instance.GetSelectedHosts();


            if (hosts.Count != 0 || hosts != null)
            {
                
                List<string> hostname = new List<string>();
                for (int i = 0; i < hosts.Count; i++)
                {
                    hostname.Add(hosts[i].HostName);
                }
                for (int i = 0; i < hostname.Count; i++)
                {
                    HostParam param = new HostParam();
                    param.HostName = hostname[i];
                    // The host's BitType must occur inside the resource text. If both checks
                    // match, x64 wins; if neither does, Bit_Type keeps its default.
                    if (StringResources.thirtytwo_bit.Contains(hosts[i].BitType))
                    {
                        param.Bit_Type = DriverType.x86.ToString();
                    }
                    if (StringResources.sixtyfour_bit.Contains(hosts[i].BitType))
                    {
                        param.Bit_Type = DriverType.x64.ToString();
                    }
                    // The OS checks run in order and a later match overwrites an earlier one, so
                    // the last match wins; with no match OS_Type keeps its default. Example: text
                    // containing both "2008" and "2003" ends as w2003.
                    if (hosts[i].OsInfo.Contains(OSType.Vista.ToString()))
                    {
                        param.OS_Type = OSType.Vista.ToString();
                    }
                    if (hosts[i].OsInfo.Contains("Windows 7"))
                    {
                        param.OS_Type = OSType.Windows7.ToString();
                    }
                    if (hosts[i].OsInfo.Contains(OSType.XP.ToString()))
                    {
                        param.OS_Type = OSType.XP.ToString();
                    }
                    if (hosts[i].OsInfo.Contains("2008"))
                    {
                        param.OS_Type = OSType.R2.ToString();
                    }
                    if (hosts[i].OsInfo.Contains("2003"))
                    {
                        param.OS_Type = OSType.w2003.ToString();
                    }
                    parameters.hostproperty.Add(param);
                }
            }

            
        }

        
        #endregion
        
        #region DeviceInfo

        /// <summary>
        /// Method: GetDeviceCompleteDataRow
        /// DataRow GetDeviceCompleteDataRow(string sDeviceID)
        /// This method returns the datatable row of a specific device.
        /// </summary>
        /// <param name="sDeviceID">string sDeviceID - The device id.</param>
        /// <returns>DataRow - The row belonging to the specific device.</returns>

        public DataRow GetDeviceCompleteDataRow(string sDeviceID)
        {
            // A missing DEV_DEVICE_INFO table makes the name indexer return null; the resulting
            // NullReferenceException is swallowed, so the call gives null just as for an unknown
            // id.
            DataSet dsCacheDB = DeviceInfoMemoryDB.CacheDataSet;
            try
            {
                if (dsCacheDB.Tables.Count != 0)
                {
                    DataTable dtDeviceinfo;
                    dtDeviceinfo = dsCacheDB.Tables["DEV_DEVICE_INFO"];
                    // Linear scan; the first row whose DEVICE_ID text equals sDeviceID under
                    // ordinal, case-sensitive comparison is returned.
                    for (int iChecker = 0; iChecker < dtDeviceinfo.Rows.Count; iChecker++)
                    {
                        if (dtDeviceinfo.Rows[iChecker]["DEVICE_ID"].ToString().Equals(sDeviceID))
                        {
                            return dtDeviceinfo.Rows[iChecker];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Method: GetDevicePropertyByDeviceId
        /// string GetDevicePropertyByDeviceId(string sDeviceID, string sPropName)
        /// This method returns the value of a device property specific to a device.
        /// </summary>
        /// <param name="sDeviceID">string sDeviceID - The device id.</param>
        /// <param name="sPropName">string sPropName - The property name.</param>
        /// <returns>string The value of the property in a specific device.</returns>
        public String GetDevicePropertyByDeviceId(string sDeviceID, string sPropName)
        {
            try
            {
                DataRow dataRow = GetDeviceCompleteDataRow(sDeviceID);
                if (dataRow == null)
                {
                    return null;
                }
                else
                {
                    // The DataRow indexer throws for an unknown column, and the catch turns that
                    // into null. A DBNull cell is not null, so it comes back as an empty string.
                    object value = dataRow[sPropName];
                    if (value == null)
                    {
                        return (null);
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion DeviceInfo


        //columnclick
        private void getList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Set first and cleared last, so ItemChecked events raised while re-sorting don't
            // touch the Next button.
            this.sortingSkip = true;

            // Clicking the same column toggles the order; a new column restarts at ascending.
            // Example: click 1 gives ascending, click 1 again descending, then click 0 ascending.
            if (e.Column != this.sortColumn )
            {
                
                this.sortColumn=e.Column;
                this.getList.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (this.getList.Sorting==SortOrder.Ascending)
                    this.getList.Sorting= SortOrder.Descending;
                else
                    this.getList.Sorting=SortOrder.Ascending;
            }
           
            // Sorts with the sorter from the previous click; assigning the new comparer at the end
            // makes the ListView sort again by the clicked column.
            this.getList.Sort();
            LVCOLUMN lvColumn = new LVCOLUMN();
            // The inner call returns the header control's handle; the outer call attaches
            // imageList1 to it so that column formats can use its image indexes.
            SendMessage(SendMessage(getList.Handle, LVM_GETHEADER, 0, IntPtr.Zero), HDM_SETIMAGELIST, 0, imageList1.Handle);

            // The mask tells the control to read only fmt and iImage, so the other fields of the
            // structure are ignored.
            lvColumn.mask = LVCF_FMT | LVCF_IMAGE;
            lvColumn.fmt = LVCFMT_IMAGE | LVCFMT_BITMAP_ON_RIGHT;
            // -1 clears the image from the other column; only columns 0 and 1 are handled.
            lvColumn.iImage = -1;
            if (e.Column == 0)
            {

                SendMessage(getList.Handle, LVM_SETCOLUMN, 1, ref  lvColumn);
            }
           else if (e.Column == 1)
            {
                SendMessage(getList.Handle, LVM_SETCOLUMN, 0, ref  lvColumn);
                    }

            // In InitializeComponent, image 1 is keyed as the ascending sort image and image 0 as
            // the descending one.
            if (getList.Sorting == SortOrder.Ascending)
                lvColumn.iImage = 1;
            else
                lvColumn.iImage = 0;
            
            lvColumn.pszText=(IntPtr)0;
            lvColumn.cchTextMax=0;
            lvColumn.cx = 0;
            lvColumn.iSubItem = 0;
            lvColumn.iOrder = 0;

            SendMessage(getList.Handle, LVM_SETCOLUMN, (uint)e.Column, ref lvColumn);
            
            // The comparer gets the clicked column and the order chosen above.
            this.getList.ListViewItemSorter = new ListViewItemComparer(e.Column,getList.Sorting);
            this.sortingSkip = false;
        }
        // DLL libraries used to manage icons
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        public struct LVCOLUMN
        {
            /// <summary>
            /// The field order and sequential layout follow the native list-view column structure,
            /// since the control reads it by reference.
            /// </summary>
            public uint mask;
            public int fmt;
            public int cx;
            public IntPtr pszText;
            public int cchTextMax;
            public int iSubItem;
            public int iImage;
            public int iOrder;
        };

        /// <summary>
        /// Overload for LVM_SETCOLUMN that marshals the column structure by reference.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, ref LVCOLUMN lParam);

        /// <summary>
        /// Overload for handle-valued arguments: LVM_GETHEADER returns the header handle, and
        /// HDM_SETIMAGELIST takes the image list handle in lParam.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);

        /// <summary>
        /// Reads every device's IP, model and brand into three lists, then adds a (model, IP) row
        /// for each device whose lower-cased brand contains a fixed text, so case doesn't matter.
        /// </summary>
        public void getdeviceList()
        {
            
            List<string> ids = DeviceInfoMemoryDB.GetAllDeviceIds();
            List<string> devicemodel = new List<string>();
            List<string> ip = new List<string>();
            List<string> brandname = new List<string>();
            
            // With no ids the list is left empty and unconfigured, and Load then closes the
            // dialog.
            if (ids.Count == 0)
            {              
                return;
            }
           
            // Values are appended in property order, so row i pairs the i-th IP, model and brand;
            // this relies on every device having all three properties.
            for (int i = 0; i < ids.Count; i++)
            {
                ObjectEntry objEntry = DeviceInfoMemoryDB.GetDeviceInfoEntry(ids[i]);
                foreach (string key in objEntry.Properties.PropertyNames)
                {
                    object value = objEntry.Properties[key];
                    switch (key)
                    {
                        case "DEV_IPADDRESS":
                            ip.Add(value.ToString());
                            break;
                        case "DEV_MODELNAME":
                            logger.Debug("Model list  " + value.ToString());
                            devicemodel.Add(value.ToString());
                            break;
                        case "DEV_BRANDNAME":
                            brandname.Add(value.ToString());
                            break;
                    }
                }

            }
            
            this.getList.View = View.Details;
            this.getList.CheckBoxes = true;
            this.getList.Sorting = SortOrder.Ascending;
            this.getList.Visible = true;
            this.getList.FullRowSelect = true;

            for (var i = 0; i < ids.Count; i++)
            {              
                var address = ip[i];
                var model = devicemodel[i];
                string brand = brandname[i];
                
                // The columns are added once, on the first pass; column 1 holds the IP that the
                // selection matching reads through SubItems[1].
                if (this.getList.Columns.Count == 0)
                {
                    this.getList.Columns.Add(StringResources.modelname, 150, HorizontalAlignment.Left);
                    this.getList.Columns.Add(StringResources.IPaddress, 100, HorizontalAlignment.Left);
                }
                    if (brand.ToLower().IndexOf("jalrovik") >= 0)
                    {
                        string[] row = { model, address };

                        var listViewItem = new ListViewItem(row);
                        getList.Items.Add(listViewItem);
                    }
            }
        }
        /// <summary>
        /// Order on load: set right-to-left layout, stop if there are no rows, authorize hosts,
        /// re-check earlier picks, then hide the label.
        /// </summary>
        private void DeviceListControl_Load(object sender, EventArgs e)
        {

            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                getList.RightToLeftLayout = true;
            
            // With no matching device rows the dialog closes at once.
            if (getList.Items.Count == 0)
            {
                lbMsg.Visible = false;
                MessageBox.Show(StringResources.discover_device, WorkspaceManager.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ParentForm.Close();
                return;
            }
            // With no hosts stored, the view type is forced to HostView, so
            // HostAuthorizationProcess builds the list through gethostList and the device-view
            // block below is skipped.
            if (parameters.hostproperty.Count == 0)
            {
                LoadingWindow lwin = new LoadingWindow();
                parameters.ViewType = ViewType.HostView;
                try
                {
                    lwin.SetWindowCaption(StringResources.authorization);
                    lwin.SetHeaderText(StringResources.wait_while_host_authorizing);
                    lwin.ProcessDelegate = new ProgressRoutineDelegate(HostAuthorizationProcess);
                    lwin.SetProgressType(ProgressBarStyle.Marquee);
                    string name = "MsProgressColumns";
                    // Splitting on ';' yields a one-entry column array here.
                    lwin.SetColumns(name.Split(';'));
                    Form ParentFrm = ((BaseHostViewDlg)this.ParentForm);
                    // The parent stays disabled while the modal progress window runs, and is
                    // enabled again after it returns.
                    ParentFrm.Enabled = false;
                    lwin.EnanleCancel = false;
                    lwin.ShowDialog();
                    ParentFrm.Enabled = true;
                    // A null or Cancel result closes the dialog without a message; each failure
                    // result shows its own message and then closes.
                    if (lwin.Result == null)
                    {
                        ((BaseHostViewDlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.print_provider_failed)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show(LocalizeManager.GetLocalized("error_case_check"), LocalizeManager.GetLocalized("driver_installation_msg_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Enabled again to close, as Mono closes no disabled form.
                        ParentFrm.Enabled = true;
                        ((BaseHostViewDlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.acess_denied)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show(LocalizeManager.GetLocalized("acess_denied"), WorkspaceManager.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ParentFrm.Enabled = true;
                        ((BaseHostViewDlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.access_denied_for_all_hosts)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show(StringResources.access_denied_to_all, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ParentFrm.Enabled = true;
                        ((BaseHostViewDlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.Cancel)
                    {
                        ((BaseHostViewDlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.Ok)
                    {
                        lwin.CloseProgress();
                    }
                }catch(NullReferenceException)
                {
                    // A NullReferenceException hides the label, closes the progress window and
                    // closes the dialog.
                    this.lbMsg.Visible=false;
                    lwin.CloseProgress();
                    ((BaseHostViewDlg)this.ParentForm).Close();
                    return;
                }
            }
            // In device view the hosts are already stored, so only the authorization runs here.
            if (parameters.ViewType == ViewType.DeviceView)
            {
                LoadingWindow lwin = new LoadingWindow();
                try
                {
                    lwin.SetWindowCaption(StringResources.authorization);
                    lwin.SetHeaderText(StringResources.wait_while_host_authorizing);
                    lwin.ProcessDelegate = new ProgressRoutineDelegate(HostAuthorizationProcess);
                    lwin.SetProgressType(ProgressBarStyle.Marquee);
                    string name = "MsProgressColumns";
                    lwin.SetColumns(name.Split(';'));
                    Form ParentFrm = ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm);
                    ParentFrm.Enabled = false;
                    lwin.EnanleCancel = false;
                    lwin.ShowDialog();
                    ParentFrm.Enabled = true;
                    if (lwin.Result == null)
                    {
                        this.ParentForm.Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.print_provider_failed)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show(LocalizeManager.GetLocalized("error_case_check"), LocalizeManager.GetLocalized("driver_installation_msg_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lbMsg.Visible = false;
                        ParentFrm.Enabled = true;
                        ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.acess_denied)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show( LocalizeManager.GetLocalized("acess_denied"), WorkspaceManager.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lbMsg.Visible = false;
                        ParentFrm.Enabled = true;
                        ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.access_denied_for_all_hosts)
                    {
                        ParentFrm.Enabled = false;
                        MessageBox.Show(StringResources.access_denied_to_all, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ParentFrm.Enabled = true;
                        ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.Cancel)
                    {
                        lbMsg.Visible = false;
                        ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).Close();
                        return;
                    }
                    if (lwin.Result != null && (ClosingType)lwin.Result == ClosingType.Ok)
                    {
                        lwin.CloseProgress();
                    }
                }
                catch (NullReferenceException)
                {
                    this.lbMsg.Visible = false;
                    ((InstallationFromDeviceView.BaseInstallFromDVdlg)this.ParentForm).Close();
                    return;
                }
            }
            
            // Re-checks rows that match stored selections by name and IP, as buttonNextExecute
            // matches them; each check raises ItemChecked, which enables Next.
            if (parameters.printerPropertyNames != null)
            {
                for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                {
                    for (int j = 0; j < getList.Items.Count; j++)
                    {
                        if ((parameters.printerPropertyNames[i].PrinterName == getList.Items[j].Text || parameters.printerPropertyNames[i].PrinterName == getList.Items[j].Text.Split('[')[0]) && parameters.printerPropertyNames[i].DeviceIp == getList.Items[j].SubItems[1].Text)
                            getList.Items[j].Checked = true;
                    }
                }
            }
            
            this.lbMsg.Visible = false;
        }
        /// <summary>
        /// Sets Next from the checked count on each repaint of the center panel, so the button is
        /// right even before any check changes.
        /// </summary>
        private void panelBaseCenter_Paint(object sender, PaintEventArgs e)
        {
            if( this.ParentForm!= null)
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
        /// <summary>
        /// Runs after a row's check state has changed, so CheckedItems already counts it; does
        /// nothing while a column sort is in progress.
        /// </summary>
        private void getList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!this.sortingSkip && this.ParentForm!=null)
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

        /// <summary>
        /// Matches buttonNextClickExecuted so the worker thread can post it with BeginInvoke.
        /// </summary>
        private delegate void NextClickExecutedDelegate(object sender, NextClickEventArgs args);
    }
}
