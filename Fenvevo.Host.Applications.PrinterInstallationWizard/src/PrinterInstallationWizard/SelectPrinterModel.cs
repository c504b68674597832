/*
 * Wizard panel that lists each printer in parameters.printerPropertyNames with its driver category
 * and its chosen 32-bit and 64-bit INF paths, lets the user add INF files, and decides whether the
 * wizard may move on. On load it counts host architectures and drops the path column and stored
 * paths of any architecture no host uses. It then fills the list and enables or disables the
 * parent form's Next button through CheckDriverFiles. Have Disk matches the models in a chosen INF
 * against the printer names, stores driver name, version, category and path on each matching
 * printer, and refreshes its row. On Next the rows and files are checked again, and the verdict
 * reaches the parent dialog asynchronously through BeginInvoke. Row cells are addressed by
 * position: SubItems[1] holds the category, SubItems[2] the first remaining path column, and
 * SubItems[3] the 64-bit path when both path columns remain.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Fenvevo.Host.Applications.PrinterInstallationWizard.Properties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Panel to know check box is Selected or not
    /// </summary>
    internal class SelectPrinterModel : Fenvevo.Host.Applications.PrinterInstallationWizard.BaseHostViewControl
    {

        #region Members


        private bool osFlag = false;
        /// <summary>
        /// Index of the column last sorted by a header click. At -1 no column has been sorted yet,
        /// so the first click on any column starts an ascending sort.
        /// </summary>
        int sortColumn = -1;

        /// <summary>
        /// Parent form's control collection, cached by CheckDriverFiles so it can look up the Next
        /// button by its name.
        /// </summary>
        private System.Windows.Forms.Control.ControlCollection ctrl;
        /// <summary>
        /// Texts compared with the name of a printer's DriverCategory in setdriverCat; a name that
        /// matches none of them is shown as OTHER.
        /// </summary>
        public const string eKX = "KX";
        public const string eKXPS = "eKXPS";
        public const string eMINIXPS = "eMINIXPS";
        public const string eOTHER = "eOTHER";
        public const string eMINIKPDL = "eMINIKPDL";
        public const string eGX = "eGX";
        public const string eMINIPCL = "eMINIPCL";
        public const string eFAX = "FAX_DRIVER";
        /// <summary>
        /// Counts of host entries whose Bit_Type is x86 and of those with any other Bit_Type, added
        /// up in SelectPrinterModel_Load. They are static, so every instance shares them and they
        /// keep growing across loads until ClearHB sets them back to zero.
        /// </summary>
        static int no_32bit = 0;
        static int no_64bit = 0;

        /// <summary>
        /// Set for the duration of a header-click sort; while it is true, CheckDriverFiles leaves
        /// the Next button as it is.
        /// </summary>
        private bool sortingSkip = false;
        /// <summary>
        /// Result of the last CheckDriverFiles pass: true when some row lacks a path, or has 32-bit
        /// and 64-bit INF files of different categories.
        /// </summary>
        private bool disableNext = false;

        private log4net.ILog logger =
            log4net.LogManager.GetLogger("fenvevo.log");
        public delegate void AddLabel();

        // defining the structure for sending LVCOLUMN message 
        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
        public struct LVCOLUMN
        {
            /// <summary>
            /// Managed mirror of the Win32 list-view column structure, passed by reference with
            /// LVM_SETCOLUMN. Field order and sequential layout must match the native structure,
            /// with pszText as a pointer-sized field.
            /// </summary>
            public uint mask;
            public int fmt, cx;
            public IntPtr pszText;
            public int cchTextMax;
            public int iSubItem;
            public int iImage;
            public int iOrder;
        };
        // Required Win32 native structures, API declarations and constants
        public const uint LVM_SETCOLUMN = (0x1000 + 26);
        /// <summary>
        /// List-view and header messages are offsets from LVM_FIRST (0x1000) and HDM_FIRST
        /// (0x1200). LVM_GETHEADER returns the header control's handle, HDM_SETIMAGELIST gives that
        /// header an image list, and LVM_SETCOLUMN updates one column.
        /// </summary>
        public const uint LVM_GETHEADER = 0x1000 + 31;
        public const uint HDM_SETIMAGELIST = (0x1200 + 8);
        /// <summary>
        /// LVCF_FMT and LVCF_IMAGE tell LVM_SETCOLUMN to apply only fmt and iImage. LVCFMT_IMAGE
        /// with LVCFMT_BITMAP_ON_RIGHT shows the header image to the right of the caption.
        /// </summary>
        public const uint LVCF_FMT = 0x00000001;
        public const uint LVCF_IMAGE = 0x00000010;
        public const int LVCFMT_IMAGE = 0x0800;
        public const int LVCFMT_BITMAP_ON_RIGHT = 0x1000;
        // Required structures for setting the image style in the column header
        public const uint LVM_GETCOLUMN = (0x1000 + 25);

        /// <summary>
        /// This overload passes a handle (or none) as lParam; the ref overload below carries an
        /// LVCOLUMN.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, IntPtr lParam);
        /// <summary>
        /// Overload used for LVM_SETCOLUMN, marshalling an LVCOLUMN by reference as lParam.
        /// </summary>
        [DllImport("User32", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 msg, UInt32 wParam, ref LVCOLUMN lParam);
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SelectPrinterModel()
        {
            InitializeComponent();
            // Next is raised by the base control and handled by buttonNext_Click, whose outcome
            // reaches the parent dialog through buttonNextClickExecuted.
            this.NextClick += new EventHandler<NextClickEventArgs>(buttonNext_Click);
            this.BackClick += new EventHandler<EventArgs>(buttonBack_Click);
        }

        #endregion


        #region Events

        /// <summary>
        /// When Back button is clicked, take control back by navogation Base
        /// user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBack_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Validate the Start control before navigating to the next panel.
        /// Set the control back to Navigation Basepanel if the following 
        /// conditions are not satisfied:
        /// Every printer should have an existing INF file selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {
           
            // The incoming e is not used; a fresh args object carries the verdict and starts out
            // allowed. Checks run in this order: per row, the path cells must be filled and the
            // 32-bit and 64-bit categories must agree; then, per printer, the chosen files must
            // still exist. The first failure shows a message and, if the parent dialog has a
            // NextClickExecuted handler, queues it with AllowProceed false before returning.
            // BeginInvoke only posts the call, so the handler runs after this method has returned.
            NextClickEventArgs myNextClickEventArgs = new NextClickEventArgs();
            myNextClickEventArgs.AllowProceed = true;
            // Row i is paired with printerPropertyNames[i] by position.
            for (int i = 0; i < this.displayCheckedItems.Items.Count; i++)
            {
                
                // When the 32-bit column is present, SubItems[2] is the 32-bit path cell, and an
                // empty cell blocks the step.
                if (this.displayCheckedItems.Columns.Contains(columnHeader3) && this.displayCheckedItems.Items[i].SubItems[2].Text == "")
                {
                    myNextClickEventArgs.AllowProceed = false;
                    MessageBox.Show(this.ParentForm, StringResources.select_appropriate_inf_file, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (CheckForNull())
                    {
                        NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                        this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                    }
             
                    return;

                }
          
                // When both path columns are present, an empty cell in either one blocks the step
                // before the categories are compared.
                if (this.displayCheckedItems.Columns.Contains(columnHeader3) && this.displayCheckedItems.Columns.Contains(columnHeader4))
                {
                    if (this.displayCheckedItems.Items[i].SubItems[2].Text == "" || this.displayCheckedItems.Items[i].SubItems[3].Text == "")
                    {

                        myNextClickEventArgs.AllowProceed = false;
                        MessageBox.Show(this.ParentForm, StringResources.select_appropriate_inf_file, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (CheckForNull())
                        {
                            NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                            this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                        } 
                        return;

                    }

                    //for combined driver
                    if (parameters.printerPropertyNames[i].FilePath_32Bit != "" && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                    {
                        // Categories are read again from both INF files instead of from DriverCategory.
                        // DriverCategory holds one value per printer and is overwritten by whichever
                        // file was chosen last.
                        if (HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[i].FilePath_64Bit) != HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[i].FilePath_32Bit))
                        {

                            myNextClickEventArgs.AllowProceed = false;
                            MessageBox.Show(string.Format(StringResources.should_same_catogory, parameters.printerPropertyNames[i].PrinterName), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (CheckForNull())
                            {
                                NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                               
                      
                                this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                            }
                            return;
                        }
                    }
                }
           
                // When only the 64-bit column remains it sits at index 2, so SubItems[2] is the
                // 64-bit path. When both columns exist, this repeats the 32-bit check above.
                if (this.displayCheckedItems.Columns.Contains(columnHeader4) && this.displayCheckedItems.Items[i].SubItems[2].Text == "")
                {

                    myNextClickEventArgs.AllowProceed = false;
                    MessageBox.Show(StringResources.select_appropriate_inf_file, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (CheckForNull())
                    {
                        NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                        this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                    }
                    return;

                }

            }

            // A stored path that no longer names an existing file blocks the step, even though its
            // cell is filled. Empty and null paths are skipped.
            for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
            {
              
                if (parameters.printerPropertyNames[i].FilePath_32Bit != null && parameters.printerPropertyNames[i].FilePath_32Bit != "")
                {
                    FileInfo file = new FileInfo(parameters.printerPropertyNames[i].FilePath_32Bit);
                    if (!file.Exists)
                    {
                        myNextClickEventArgs.AllowProceed = false;
                        MessageBox.Show(StringResources.applysetting_addldriver_warmsg, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (CheckForNull())
                        {
                            NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                            this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                        }
                        return;
                    }
                }
           
                if (parameters.printerPropertyNames[i].FilePath_64Bit != null && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                {
                    FileInfo file1 = new FileInfo(parameters.printerPropertyNames[i].FilePath_64Bit);
                    if (!file1.Exists)
                    {
                        myNextClickEventArgs.AllowProceed = false;
                        MessageBox.Show(StringResources.applysetting_addldriver_warmsg, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (CheckForNull())
                        {
                            NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                            this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
                        }
                      
                        return;
                    }
                }
            }
            // Reached only when every check passed, so the handler is queued with AllowProceed
            // true.
            if (CheckForNull())
            {       
          
                    myNextClickEventArgs.AllowProceed = true;
                    NextClickExecutedDelegate nextClickExecutedDelegate = new NextClickExecutedDelegate(buttonNextClickExecuted);
                    this.BeginInvoke(nextClickExecutedDelegate, this, myNextClickEventArgs);
            }

            // Debug trace of what each printer carries into the next step. It runs before the
            // queued handler because BeginInvoke only posts the call.
            for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
            {
                logger.Debug("check1 for spm" + parameters.printerPropertyNames[i].PrinterName);
                logger.Debug("check1 for spm" + parameters.printerPropertyNames[i].FilePath_32Bit);
                logger.Debug("check1 for spm" + parameters.printerPropertyNames[i].DriverName_32Bit);
                logger.Debug("check1 for spm" + parameters.printerPropertyNames[i].FilePath_64Bit);
                logger.Debug("check1 for spm" + parameters.printerPropertyNames[i].DriverName_64Bit);
            }
        }

        /// <summary>
        /// Tells whether the parent dialog for the current ViewType has a NextClickExecuted handler
        /// set, so the queued call has something to invoke. ParentForm is cast to the dialog type
        /// that matches ViewType. A null ParentForm throws NullReferenceException, which is caught
        /// and yields false, and any other ViewType also yields false.
        /// </summary>
        private bool CheckForNull()
        {

            try
            {
                switch (parameters.ViewType)
                {
                    case ViewType.CreateNewQueue:
                        if (((CreateQueueDlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case ViewType.HostView:
                        if (((BaseHostViewDlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case ViewType.DeviceView:
                        if (((BaseInstallFromDVdlg)this.ParentForm).NextClickExecuted != null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    default:
                        break;

                }
        }
            catch (NullReferenceException)
            {
            }
            return false;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and forwards args to the parent dialog's
        /// NextClickExecuted, choosing the dialog type from ViewType. Any other ViewType is
        /// ignored.
        /// </summary>
        private void buttonNextClickExecuted(Object sender, NextClickEventArgs args)
        {



            switch (this.parameters.ViewType)
            {
                case ViewType.CreateNewQueue:

                    ((CreateQueueDlg)this.ParentForm).NextClickExecuted(this, args);
                    break;
                case ViewType.HostView:

                    ((BaseHostViewDlg)this.ParentForm).NextClickExecuted(this, args);
                    break;
                case ViewType.DeviceView:

                    ((BaseInstallFromDVdlg)(this.ParentForm)).NextClickExecuted(this, args);
                    break;
                default:
                    return;
            }


        }


        /// <summary>
        /// Override method NextStepType.
        /// </summary>
        public override Type NextStepType
        {
            // The wizard moves from this panel to PrinterSettingsControl, and Back returns to
            // DeviceListControl.
            get { return typeof(PrinterSettingsControl); }

        }

        /// <summary>
        /// Override method PrevStepType.
        /// </summary>
        public override Type PrevStepType
        {
            get { return typeof(DeviceListControl); }

        }

        /// <summary>
        /// Overridden method ClearHB
        /// </summary>
        public override void ClearHB()
        {
            // Resets the static architecture counters, so that the next SelectPrinterModel_Load
            // counts the hosts afresh instead of adding to the old totals.
            if (no_32bit != 0)
                no_32bit = 0;
            if (no_64bit != 0)
                no_64bit = 0;
        }

        /// <summary>
        /// Splits a dotted version string into integers. The array is one longer than the number of
        /// fields, so its last element stays 0; for example "3.1.5" gives {3, 1, 5, 0}. A field
        /// that is not a whole number makes Convert.ToInt32 throw, and a null version throws on
        /// Split.
        /// </summary>
        public int[] parseAndconvert(string version)
        {
            char[] delimiter = new char[] { '.' };
            string[] fields = version.Split(delimiter);
            int[] ver = new int[fields.Length + 1];

            for (int k = 0; k < fields.Length; k++)
            {
                ver[k] = Convert.ToInt32(fields[k]);
            }
            return ver;
        }
        #endregion
        
        #region Events

        /// <summary>
        /// Opens a file-open dialog asking the user to pick an INF file that
        /// corresponds to the printer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHaveDisk_Click(object sender, EventArgs e)
        {
            // HaveDiskDlg returns the chosen INF path. The file's environment type decides which
            // architecture fields are filled, and its category is read once here. Each printer is
            // matched by comparing its name with the model that pic.GetModelFromDriver derives
            // from each driver entry in the INF. CheckDriverFiles runs at the end whether or not
            // the dialog was confirmed, so Next reflects the current rows.
            HaveDiskDlg haveDiskdlg = new HaveDiskDlg();
            haveDiskdlg.FileFilter = StringResources.inf_dialog_filter;
            if (haveDiskdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

  
                // The type is tested as text. A name containing the 32-bit resource string is
                // tried first, then the 64-bit one, then "none"; an INF whose type matches none of
                // them changes no printer.
                HostController.HostController.EEnvironment infDriverType = HostController.HostController.Instance.
                                                               GetInfDriverType(haveDiskdlg.FilePath);
                HostController.HostController.EDriverCategory driverCategory = HostController.HostController.Instance.GetInfDriverCategory(haveDiskdlg.FilePath);
                // Stays false only if no printer matched any model in the file, which triggers the
                // message after the loop.
                bool DriverFound = false;
                for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                {
                    // Per-printer flags telling whether this printer's row must be refreshed after
                    // the model search.
                    bool Win32bit = false;
                    bool Win64bit = false;
                    bool Winnonebit = false;


      
                    if (infDriverType.ToString().Contains(StringResources.x_thirtytwo_bit))
                    {
                        // A 32-bit INF is ignored while the 32-bit column is absent, which Load
                        // arranges when every host is non-x86.
                        if (this.displayCheckedItems.Columns.Contains(columnHeader3))
                        {

                            // Model entries listed in the INF. The break means the first entry
                            // whose derived model equals the printer name is used.
                            ArrayList foundProd = pic.getPrinterModels(haveDiskdlg.FilePath);
                            for (int j = 0; j < foundProd.Count; j++)
                            {

                                logger.Debug("PrinterInstallation SelectPrintModel INF file selection for 32 bit " +
                                                                                   "PrinterName-- " + parameters.printerPropertyNames[i].PrinterName + "--GetModelFromDriver--" + pic.GetModelFromDriver((foundProd[j]).ToString()));
                                
                                if (parameters.printerPropertyNames[i].PrinterName == pic.GetModelFromDriver((foundProd[j]).ToString()))
                                {
                                    parameters.printerPropertyNames[i].DriverVer_32Bit = HostController.HostController.Instance.GetInfVersion(haveDiskdlg.FilePath);
                                    parameters.printerPropertyNames[i].DriverName_32Bit = (foundProd[j]).ToString();
                                    // Reads the same file as before the loop, so this yields the
                                    // category already held in driverCategory.
                                    driverCategory = HostController.HostController.Instance.GetInfDriverCategory(haveDiskdlg.FilePath);
                                    // DriverCategory is shared by both architectures, so choosing a
                                    // file for the other architecture later replaces this value.
                                    parameters.printerPropertyNames[i].DriverCategory = driverCategory;
                                    parameters.printerPropertyNames[i].FilePath_32Bit = haveDiskdlg.FilePath;
                                    logger.Debug("PrinterInstallation SelectPrintModel INF file selection for 32 bit " +
                                    "PrinterName-- " + parameters.printerPropertyNames[i].PrinterName + "--DriverVer_32Bit--" + parameters.printerPropertyNames[i].DriverVer_32Bit + "--DriverName_32Bit " + parameters.printerPropertyNames[i].DriverName_32Bit + "--driverCat--" + driverCategory.ToString());

                                    DriverFound = true;
                                    Win32bit = true;
                                    break;
                                }
                            
                            }
 
                        //to set driver category and filepath in columns
                        if (Win32bit)
                            {
                                // Every row whose text equals the printer name gets the category
                                // cell and the 32-bit path in SubItems[2].
                                for (int j = 0; j < this.displayCheckedItems.Items.Count; j++)
                                {

                                    if (this.displayCheckedItems.Items[j].Text == parameters.printerPropertyNames[i].PrinterName)
                                    {
                                        setdriverCat(j, i);

                                        this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_32Bit;

                                    }
                                }

                            }
                         

                        }
                    }
       
                    else if (infDriverType.ToString().Contains(StringResources.x_sixtyfour_bit))
                    {
                        // A 64-bit INF is ignored while the 64-bit column is absent, which Load
                        // arranges when every host is x86.
                        if (this.displayCheckedItems.Columns.Contains(columnHeader4))
                        {
                      
                                ArrayList foundProd = pic.getPrinterModels(haveDiskdlg.FilePath);
                                for (int j = 0; j < foundProd.Count; j++)
                                {
                                    logger.Debug("PrinterInstallation SelectPrintModel INF file selection for 64 bit " +
                                    "PrinterName-- " + parameters.printerPropertyNames[i].PrinterName + "--GetModelFromDriver--" + pic.GetModelFromDriver((foundProd[j]).ToString()));
                                    
                                    if (parameters.printerPropertyNames[i].PrinterName == pic.GetModelFromDriver((foundProd[j]).ToString()))
                                    {
                                        parameters.printerPropertyNames[i].DriverVer_64Bit = HostController.HostController.Instance.GetInfVersion(haveDiskdlg.FilePath);
                                        parameters.printerPropertyNames[i].DriverName_64Bit = (foundProd[j]).ToString();
                                        // Uses the category read once before the loop from this
                                        // same file. As in the 32-bit branch, it overwrites the
                                        // printer's single DriverCategory.
                                        parameters.printerPropertyNames[i].DriverCategory = driverCategory;
                                        parameters.printerPropertyNames[i].FilePath_64Bit = haveDiskdlg.FilePath;

                                        logger.Debug("PrinterInstallation SelectPrintModel INF file selection for 64 bit " +
                                        "PrinterName-- " + parameters.printerPropertyNames[i].PrinterName + "--DriverVer_32Bit--" + parameters.printerPropertyNames[i].DriverVer_32Bit + "--DriverName_32Bit " + parameters.printerPropertyNames[i].DriverName_32Bit + "--driverCat--" + driverCategory.ToString());

                                        DriverFound = true;
                                        Win64bit = true;
                                        break;
                                    }
                                }
           
                         //to set driver category and filepath in columns

                            if (Win64bit)
                            {
                                for (int j = 0; j < this.displayCheckedItems.Items.Count; j++)
                                {

                                    if (this.displayCheckedItems.Items[j].Text == parameters.printerPropertyNames[i].PrinterName)
                                    {

                                        setdriverCat(j, i);

                                        if (this.displayCheckedItems.Columns.Contains(columnHeader3))
                                        {
                                            // With both path columns present, the 64-bit column is
                                            // widened to the pixel width of the path text in the
                                            // list's font, and the path goes to SubItems[3]. With
                                            // only the 64-bit column left, it sits at index 2.
                                            this.displayCheckedItems.Columns[3].Width = TextRenderer.MeasureText(haveDiskdlg.FilePath, this.displayCheckedItems.Font).Width;
                                            this.displayCheckedItems.Items[j].SubItems[3].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                                        }
                                        else
                                        {
                                            this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                                        }
                                    }
                                }

                            }
                     
                        }
                    }
       
                    else if (infDriverType.ToString().Contains("none"))
                    {
                        // A "none" type marks an INF not tied to one architecture, so the same
                        // file is stored for each architecture whose column is shown. There is no
                        // break here: if several entries map to this printer, the last one's
                        // driver name is kept, and the OS-support warning can appear once per
                        // match.
                        ArrayList foundProd = pic.getPrinterModels(haveDiskdlg.FilePath);
                       
         
    
                        for (int j = 0; j < foundProd.Count; j++)
                        {
 
                            if (parameters.printerPropertyNames[i].PrinterName == pic.GetModelFromDriver((foundProd[j]).ToString()))
                            {
                                
                                driverCategory = HostController.HostController.Instance.GetInfDriverCategory(haveDiskdlg.FilePath);
                                if(this.displayCheckedItems.Columns.Contains(columnHeader4))
                                {
                                parameters.printerPropertyNames[i].DriverVer_64Bit = HostController.HostController.Instance.GetInfVersion(haveDiskdlg.FilePath);
                                parameters.printerPropertyNames[i].DriverName_64Bit = (foundProd[j]).ToString();
                                parameters.printerPropertyNames[i].FilePath_64Bit = haveDiskdlg.FilePath;
                                }

                                // pic.CheckForOSSupport decides whether the generic-INF warning is
                                // shown. The result does not stop the fields from being stored.
                                if (pic.CheckForOSSupport(parameters, infDriverType.ToString()))
                                {
                                    MessageBox.Show(this.ParentForm, StringResources.inffile_generic,StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                                parameters.printerPropertyNames[i].DriverCategory = driverCategory;


                                if(this.displayCheckedItems.Columns.Contains(columnHeader3))
                                {
                                    parameters.printerPropertyNames[i].DriverVer_32Bit = HostController.HostController.Instance.GetInfVersion(haveDiskdlg.FilePath);
                                    parameters.printerPropertyNames[i].DriverName_32Bit = (foundProd[j]).ToString();
                                    parameters.printerPropertyNames[i].FilePath_32Bit = haveDiskdlg.FilePath;
                                }

                                Winnonebit = true;
                                DriverFound = true;
                            }
                        }
                          
                        //to set driver category and filepath in columns
                    
                        if (Winnonebit)
                        {
                            // Cell layout follows the remaining columns. If only the 32-bit column
                            // remains, or both remain, SubItems[2] gets the 32-bit path. If only
                            // the 64-bit column remains, SubItems[2] gets the 64-bit path. With
                            // both columns, SubItems[3] also gets the 64-bit path.
                            for (int j = 0; j < this.displayCheckedItems.Items.Count; j++)
                            {

                                if (this.displayCheckedItems.Items[j].Text == parameters.printerPropertyNames[i].PrinterName)
                                {
                                    setdriverCat(j, i);
                                    if (this.displayCheckedItems.Columns.Contains(columnHeader3))
                                    {
                                        this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_32Bit;
                                    }
                                    if (this.displayCheckedItems.Columns.Contains(columnHeader4) && !this.displayCheckedItems.Columns.Contains(columnHeader3))
                                    {
                                        this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                                    }
                                    if (this.displayCheckedItems.Columns.Contains(columnHeader3) && this.displayCheckedItems.Columns.Contains(columnHeader4))
                                    {
                                        this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_32Bit;
                                        this.displayCheckedItems.Items[j].SubItems[3].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                                    }
                                }
                            }
                        }
              
                    }

                }

                // Shown once per confirmed selection when no printer matched. The message names
                // the first printer in the list, however many there are.
                if (!DriverFound)
                {
                    //message for the no PrintModelname found in have disk
                    MessageBox.Show(string.Format(StringResources.selectedinf_has_no_drivername, parameters.printerPropertyNames[0].PrinterName), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }	 	
            }

            CheckDriverFiles();

        
        }

        /// <summary>
        /// Writes a display name for printer i's DriverCategory into the category cell
        /// (SubItems[1]) of row index. The category's name text is matched against the constants
        /// and mapped to a CommonDeviceProperties DriverCategory name; for example, a name equal to
        /// eKXPS is shown as XPS. A name matching none of them, eOTHER included, is shown as OTHER.
        /// Both indexes must be in range for the list and for printerPropertyNames.
        /// </summary>
        public void setdriverCat(int index, int i)
        {
           
			switch (parameters.printerPropertyNames[i].DriverCategory.ToString())
            {
                case eKX:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.KX.ToString();
                    break;
                case eMINIKPDL:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.MINIKPDL.ToString();
                    break;
                case eMINIPCL:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.MINIPCL.ToString();
                    break;
                case eMINIXPS:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.MINIXPS.ToString();
                    break;
                case eKXPS:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.XPS.ToString();
                    break;
                case eGX:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.GX.ToString();
                    break;
                case eFAX:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.FAX.ToString();
                    break;
                case eOTHER:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.OTHER.ToString();

                    break;
                default:
                    this.displayCheckedItems.Items[index].SubItems[1].Text = DriverCategory.OTHER.ToString();
                           
                    break;
           
	     }
           
           
    	}
        /// <summary>
        /// Populates the PrinterProperty lists names for the associated printer.
        /// </summary>
        public void getCheckedList()
        {

            // Adds one row per printer, headed by its name, with one empty subitem per remaining
            // column. That is two extra subitems when a path column has been removed (three
            // columns) and three otherwise, so SubItems[3] exists exactly when the 64-bit column
            // sits at index 3. It must run after SelectPrinterModel_Load has removed any column,
            // because the cell count is taken from Columns.Count.
            for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
            {
                    //for combined driver pkg
                    ListViewItem lvi = new ListViewItem(parameters.printerPropertyNames[i].PrinterName);
                    this.displayCheckedItems.Items.Add(lvi);
                    if (displayCheckedItems.Columns.Count == 3)
                    {
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                    }
                    else
                    {
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                    }

                
                    // Scans all rows added so far. If two printers share a name, the later
                    // printer's data is also written into the earlier row.
                    for (int j = 0; j < this.displayCheckedItems.Items.Count; j++)
                    {
                        if (this.displayCheckedItems.Items[j].Text == parameters.printerPropertyNames[i].PrinterName)
                        {

                            // Load has already cleared the path of any architecture whose column
                            // was removed, so both paths being set means both path columns remain.
                            if (parameters.printerPropertyNames[i].FilePath_32Bit != null && parameters.printerPropertyNames[i].FilePath_64Bit != null && parameters.printerPropertyNames[i].FilePath_32Bit != "" && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                            {
                                setdriverCat(j, i);
                                this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_32Bit;
                                this.displayCheckedItems.Items[j].SubItems[3].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                            }

                            //for 32bit driver only
                            else if (parameters.printerPropertyNames[i].FilePath_32Bit != null && parameters.printerPropertyNames[i].FilePath_32Bit != "")
                            {
                                setdriverCat(j, i);
                                this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_32Bit;
                           
                            }
                            
                            //for 64bit driver only
                            else if (parameters.printerPropertyNames[i].FilePath_64Bit != null && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                            {
                             	// A path set only for 64-bit goes to SubItems[2] when the 32-bit
                             	// column was removed, and otherwise to SubItems[3].
                             	if (displayCheckedItems.Columns.Count == 3)
                                {
                                   setdriverCat(j, i);
                                   this.displayCheckedItems.Items[j].SubItems[2].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                            
                                }
                               	else
                                {
                                    setdriverCat(j, i);
                                  this.displayCheckedItems.Items[j].SubItems[3].Text = parameters.printerPropertyNames[i].FilePath_64Bit;
                                }
                            }
                           
                        }
                    }
            }
        }


        /// <summary>
        /// Counts hosts by Bit_Type (x86 versus anything else) into the static counters, then
        /// removes the path column and clears the stored paths of any architecture no host uses,
        /// before building rows. For example, two x86 hosts and no others give no_32bit 2 and
        /// no_64bit 0, so every FilePath_64Bit becomes "" and column 3 (64-bit) is removed. With
        /// hosts of both kinds, or with no hosts, both columns stay.
        /// </summary>
        private void SelectPrinterModel_Load(object sender, EventArgs e)
        {
            // Mirrors the list layout for right-to-left UI cultures.
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.displayCheckedItems.RightToLeftLayout = true;
            }

                for (int i = 0; i < parameters.hostproperty.Count; i++)
                {
                    if (parameters.hostproperty[i].Bit_Type == DriverType.x86.ToString())
                        no_32bit++;
                    else
                        no_64bit++;

                }

                if (no_32bit > 0 && no_64bit == 0)
                {
                    for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                    {
                        logger.Debug("FENVEVO ----selectprintermodel " + parameters.printerPropertyNames[i].PrinterName);
                        if (parameters.printerPropertyNames[i].FilePath_64Bit != null && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                        {
                            logger.Debug("FENVEVO ----selectprintermodel " + parameters.printerPropertyNames[i].FilePath_64Bit);
                            parameters.printerPropertyNames[i].FilePath_64Bit = "";
                        }
                    }
                    if (this.displayCheckedItems.Columns.Contains(columnHeader4))
                    {
                        // Removing columnHeader4 at index 3 leaves three columns, which
                        // getCheckedList reads to create three cells per row.
                        this.displayCheckedItems.Columns.RemoveAt(3);
                    }
                }
                else if (no_64bit > 0 && no_32bit == 0)
                {
                    for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                    {
                        if (parameters.printerPropertyNames[i].FilePath_32Bit != null && parameters.printerPropertyNames[i].FilePath_32Bit != "")
                        {
                            logger.Debug("FENVEVO ----selectprintermodel " + parameters.printerPropertyNames[i].FilePath_32Bit);
                            parameters.printerPropertyNames[i].FilePath_32Bit = "";
                        }
                    }
                    if (this.displayCheckedItems.Columns.Contains(columnHeader3))
                    {
                        // Removing columnHeader3 at index 2 moves the 64-bit column to index 2, so
                        // its cells are SubItems[2] from here on.
                        this.displayCheckedItems.Columns.RemoveAt(2);

                    }
                }

                // Showing lbMsg disables Next and Have Disk through lbMsg_VisibleChanged while
                // rows are built. Hiding it enables both again, which is why CheckDriverFiles must
                // run afterwards to set Next from the row contents.
                lbMsg.Visible = true;
                getCheckedList();
                lbMsg.Visible = false;

            CheckDriverFiles();

        }


        /// <summary>
        /// Keeps the parent form's Next button and Have Disk in step with lbMsg: both are disabled
        /// while the label is visible and enabled when it is hidden. The Next button is looked up
        /// by the name "buttonNext" in the parent form's Controls collection, so ParentForm must be
        /// set and must hold such a control.
        /// </summary>
        private void lbMsg_VisibleChanged(object sender, EventArgs e)
        {
            Control.ControlCollection ctrlCollection = this.ParentForm.Controls;
            if (lbMsg.Visible)
            {
                ctrlCollection["buttonNext"].Enabled = false;
                buttonHaveDisk.Enabled = false;

            }
            else
            {
                ctrlCollection["buttonNext"].Enabled = true;
                buttonHaveDisk.Enabled = true;
            }
        }

        //for header image on sorting
        private void displayCheckedItems_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Flags the sort so that CheckDriverFiles leaves Next alone while the list is
            // reordered. Clicking the already sorted column flips the direction, and clicking a
            // new column starts ascending.
            sortingSkip = true;
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == sortColumn)
            {
                // Reverse the current sort direction for this column.
                if (this.displayCheckedItems.Sorting == SortOrder.Ascending)
                {
                    this.displayCheckedItems.Sorting = SortOrder.Descending;
                }
                else
                {
                    this.displayCheckedItems.Sorting = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                sortColumn = e.Column;
                this.displayCheckedItems.Sorting = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.displayCheckedItems.Sort();

            //Get the header control
            IntPtr pHdr = SendMessage(this.displayCheckedItems.Handle, LVM_GETHEADER, 0, IntPtr.Zero);

            //Set the header image list. Must use native calls - no bitmap in imagelist!
            SendMessage(pHdr, HDM_SETIMAGELIST, 0, this.imageList1.Handle);

            //fill in the LVCOLUMN structure
            LVCOLUMN lvc = new LVCOLUMN();
            // Header arrows are drawn with native messages. The header gets imageList1 as its
            // image list, every other column is set to image -1 so it shows no arrow, and then the
            // clicked column gets image 1 (ascending) or 0 (descending), matching the image keys
            // set in InitializeComponent.
            lvc.mask = LVCF_FMT | LVCF_IMAGE;
            lvc.fmt = LVCFMT_IMAGE | LVCFMT_BITMAP_ON_RIGHT;
            lvc.iImage = -1;

            //change column no
            for (int i = 0; i < this.displayCheckedItems.Columns.Count; i++)
                if (i != e.Column)
                    SendMessage(this.displayCheckedItems.Handle, LVM_SETCOLUMN, (uint)i, ref lvc);

            //Set new setting
            if (this.displayCheckedItems.Sorting == SortOrder.Ascending)
            {
                lvc.iImage = 1;
            }
            else
            {
                lvc.iImage = 0;
            }
            // The remaining fields are zeroed; the mask means only fmt and iImage are applied to
            // the clicked column.
            lvc.pszText = IntPtr.Zero;
            lvc.cchTextMax = 0;
            lvc.cx = 0;
            lvc.iSubItem = 0;
            lvc.iOrder = 0;
            SendMessage(this.displayCheckedItems.Handle, LVM_SETCOLUMN, (uint)e.Column, ref lvc);


            // Set the ListViewItemSorter property to a new ListViewItemComparer object.    
            this.displayCheckedItems.ListViewItemSorter = new ListViewItemComparer(e.Column,
               this.displayCheckedItems.Sorting);

            // Clears the flag set at the start. Before this point, assigning ListViewItemSorter
            // re-sorts the items with the new comparer for the clicked column and direction, since
            // the earlier Sort() call used whichever sorter was set before.
            sortingSkip = false;
        
        }

        /// <summary>
        /// Silent version of the row checks in buttonNext_Click. If any row lacks a path cell, or
        /// pairs 32-bit and 64-bit INF files of different categories, it disables the parent form's
        /// Next and focuses Have Disk; otherwise it enables and focuses Next. File existence is
        /// checked only at Next, not here. It does nothing during a header sort or before the panel
        /// has a parent form.
        /// </summary>
        private void CheckDriverFiles()
        {
            if (!sortingSkip)
            {
                if (this.ParentForm != null)
                {
                    ctrl = this.ParentForm.Controls;
                    disableNext = false;
                    for (int i = 0; i < this.displayCheckedItems.Items.Count; i++)
                    {
                        // Same cell rules as buttonNext_Click; the first failing row stops the
                        // scan.
                        if (this.displayCheckedItems.Columns.Contains(columnHeader3) && this.displayCheckedItems.Items[i].SubItems[2].Text == "")
                        {
                            disableNext = true;
                            break;
                        }

                        if (this.displayCheckedItems.Columns.Contains(columnHeader3) && this.displayCheckedItems.Columns.Contains(columnHeader4))
                        {
                            if (this.displayCheckedItems.Items[i].SubItems[2].Text == "" || this.displayCheckedItems.Items[i].SubItems[3].Text == "")
                            {
                                disableNext = true;
                                break;

                            }
       
                            //for combined driver
                            if (parameters.printerPropertyNames[i].FilePath_32Bit != "" && parameters.printerPropertyNames[i].FilePath_64Bit != "")
                            {
                                // Categories are read from both INF files, as in buttonNext_Click,
                                // rather than from the shared DriverCategory.
                                if (HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[i].FilePath_64Bit) != HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[i].FilePath_32Bit))
                                {

                                    disableNext = true;
                                    break;
                                }
                            }
                        }

                        if (this.displayCheckedItems.Columns.Contains(columnHeader4) && this.displayCheckedItems.Items[i].SubItems[2].Text == "")
                        {
                            disableNext = true;
                            break;
                        }

                    }
                
                    if (disableNext)
                    {
                        ctrl["buttonNext"].Enabled = false;
                        this.buttonHaveDisk.Select();
                    }
                    else
                    {
                        ctrl["buttonNext"].Enabled = true;
                        ctrl["buttonNext"].Select();
                    }
                }
            }

        }

        #endregion


        #region WindowsFormDesigner generated Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the designer's container also releases imageList1, which
            // InitializeComponent created inside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Signature used to queue buttonNextClickExecuted through BeginInvoke.
        /// </summary>
        private delegate void NextClickExecutedDelegate(object sender, NextClickEventArgs args);
        /// <summary>
        /// Method to initialize the component. 
        /// This is a method generated by the form designer
        /// Do not modify the contents of the method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPrinterModel));
            this.buttonHaveDisk = new System.Windows.Forms.Button();
            this.labelPanelDescription = new System.Windows.Forms.Label();
            this.displayCheckedItems = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lbMsg = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelBaseCenter.SuspendLayout();
            this.panelBaseTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBaseCenter
            // 
            this.panelBaseCenter.Controls.Add(this.buttonHaveDisk);
            this.panelBaseCenter.Controls.Add(this.lbMsg);
            this.panelBaseCenter.Controls.Add(this.displayCheckedItems);
            this.panelBaseCenter.Controls.SetChildIndex(this.labelBasePanelDescription, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.displayCheckedItems, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.lbMsg, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.buttonHaveDisk, 0);
            // 
            // labelBaseTopCaption
            // 
            resources.ApplyResources(this.labelBaseTopCaption, "labelBaseTopCaption");
            // 
            // labelBasePanelDescription
            // 
            resources.ApplyResources(this.labelBasePanelDescription, "labelBasePanelDescription");
            // 
            // buttonHaveDisk
            // 
            resources.ApplyResources(this.buttonHaveDisk, "buttonHaveDisk");
            this.buttonHaveDisk.Name = "buttonHaveDisk";
            this.buttonHaveDisk.UseVisualStyleBackColor = true;
            this.buttonHaveDisk.Click += new System.EventHandler(this.buttonHaveDisk_Click);
            // 
            // labelPanelDescription
            // 
            resources.ApplyResources(this.labelPanelDescription, "labelPanelDescription");
            this.labelPanelDescription.Name = "labelPanelDescription";
            // 
            // displayCheckedItems
            // 
            this.displayCheckedItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            resources.ApplyResources(this.displayCheckedItems, "displayCheckedItems");
            this.displayCheckedItems.Name = "displayCheckedItems";
            this.displayCheckedItems.UseCompatibleStateImageBehavior = false;
            this.displayCheckedItems.View = System.Windows.Forms.View.Details;
            this.displayCheckedItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.displayCheckedItems_ColumnClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SelectPrinterModel";
            this.Load += new System.EventHandler(this.SelectPrinterModel_Load);
            this.panelBaseCenter.ResumeLayout(false);
            this.panelBaseCenter.PerformLayout();
            this.panelBaseTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonHaveDisk;
        protected System.Windows.Forms.Label labelPanelDescription;
        /// <summary>
        /// Columns 0 to 3 show the printer name (item text), the category (SubItems[1]), the 32-bit
        /// path (columnHeader3) and the 64-bit path (columnHeader4). Load may remove one path
        /// column, which moves the 64-bit column to index 2.
        /// </summary>
        private System.Windows.Forms.ListView displayCheckedItems;
        /// <summary>
        /// Status label whose visibility toggles Next and Have Disk; Load shows it only while the
        /// rows are being filled.
        /// </summary>
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        /// <summary>
        /// Holds the descending arrow (index 0) and the ascending arrow (index 1), which the
        /// column-click handler sets on the list header.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
    }

    #endregion
}
