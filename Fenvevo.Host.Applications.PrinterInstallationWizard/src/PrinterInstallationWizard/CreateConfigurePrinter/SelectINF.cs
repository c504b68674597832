/*
 * Wizard step where the user picks printer driver INF files for each printer being created,
 * checked against the bitness of the target hosts. On load it counts host entries typed x86 and
 * x64 into two static counters and builds a tree with one root per printer, a bit-type label under
 * each root and the chosen file path under that label. The Have Disk button reads a chosen INF,
 * matches its driver models to printer names, fills each printer's 32-bit and 64-bit paths, driver
 * names, category and version, and updates the tree. checkNext enables the parent form's Next
 * button only when every printer has the paths the host mix needs. Pressing Next re-runs those
 * rules on a worker thread, shows a message on the first failure and reports the result to the
 * parent dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{
    /// <summary>
    /// Holds per-printer INF choices in parameters.printerPropertyNames and mirrors them in
    /// treeView_inf. The counters no_32bit and no_64bit select one of four cases used throughout:
    /// only 32-bit hosts, only 64-bit hosts, both kinds, or neither.
    /// </summary>
    internal class SelectINF : BaseHostViewControl
    {
        #region Constructor

        public SelectINF()
        {
            InitializeComponent();

            // NextClick and BackClick come from the base control; Next hands off to
            // buttonNext_Click, which starts the validation thread.
            NextClick += buttonNext_Click;
            BackClick += buttonBack_Click;
        }

        #endregion

        #region Event Handlers

        private void buttonBack_Click(object sender, EventArgs e)
        {}

        #endregion

        #region BaseHostViewControl Members

        /// <summary>
        /// Resets both host counters to zero. They are static and SelectINF_Load only adds to them,
        /// so this must run before the step loads again, or the hosts would be counted on top of
        /// the old totals.
        /// </summary>
        public override void ClearHB()
        {
            if (no_32bit != 0)
            {
                no_32bit = 0;
            }

            if (no_64bit != 0)
            {
                no_64bit = 0;
            }
        }

        #endregion

        #region Next Button Event Handler

        public delegate void AddLabel();

        public void AddLabelToUI()
        {}

        public void HideLabelToUI()
        {}

        /// <summary>
        /// Shows an information box titled with the queue dialog title. buttonNextExecute calls it
        /// through Invoke so that it runs on the UI thread.
        /// </summary>
        private void ShowMessage(string text)
        {
            MessageBox.Show(text,
                StringResources.create_queue_msg_title,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Runs on the worker thread started by buttonNext_Click and applies the same per-printer
        /// rules as checkNext. On the first failing printer it shows a message, sets AllowProceed
        /// to false, posts the result to the parent dialog's NextClickExecuted and returns. If
        /// every printer passes, the result is posted once at the end with AllowProceed still true.
        /// </summary>
        private void buttonNextExecute()
        {
            // Any exception is swallowed by the catch below, and in that case no result reaches
            // NextClickExecuted.
            try
            {
                Invoke(new AddLabel(AddLabelToUI));
                NextClickEventArgs arg = new NextClickEventArgs();
                // Starts as true and is flipped only on a failure, so an empty printer list lets
                // the wizard proceed.
                arg.AllowProceed = true;
                for (int m = 0; m < parameters.printerPropertyNames.Count; m++)
                {
                    // Only 32-bit hosts: each printer needs FilePath_32Bit.
                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if (parameters.printerPropertyNames[m].FilePath_32Bit == null)
                        {
                            Invoke(new AddLabel(HideLabelToUI));
                            string text = string.Format(StringResources.must_select_inffile,
                                StringResources.thirtytwo_bit1,
                                parameters.printerPropertyNames[m].PrinterName);

                            // Invoke blocks until the user closes the message box, so the result
                            // below is posted only after the message is dismissed.
                            Invoke(new ShowMessageDelegate(ShowMessage), text);
                            arg.AllowProceed = false;
                            // The result is posted only when the parent dialog has a
                            // NextClickExecuted handler. The parent form must be a CreateQueueDlg
                            // for this cast to succeed.
                            if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                    buttonNextClickExecuted;

                                // BeginInvoke queues buttonNextClickExecuted on the UI thread
                                // without waiting, so the worker returns right after.
                                BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                            }
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        // Only 64-bit hosts: the mirror of the case above, checking
                        // FilePath_64Bit.
                        if (parameters.printerPropertyNames[m].FilePath_64Bit == null)
                        {
                            Invoke(new AddLabel(HideLabelToUI));
                            string text = string.Format(StringResources.must_select_inffile,
                                StringResources.sixtyfour_bit1,
                                parameters.printerPropertyNames[m].PrinterName);

                            Invoke(new ShowMessageDelegate(ShowMessage), text);
                            arg.AllowProceed = false;
                            if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                    buttonNextClickExecuted;

                                BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                            }
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit > 0))
                    {
                        // Both kinds: the 64-bit path is checked first, so a printer missing both
                        // files is reported as missing the 64-bit one.
                        if (parameters.printerPropertyNames[m].FilePath_64Bit == null)
                        {
                            Invoke(new AddLabel(HideLabelToUI));
                            string text = string.Format(StringResources.must_select_inffile,
                                StringResources.sixtyfour_bit1,
                                parameters.printerPropertyNames[m].PrinterName);

                            Invoke(new ShowMessageDelegate(ShowMessage), text);
                            arg.AllowProceed = false;
                            if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                    buttonNextClickExecuted;

                                BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                            }
                            return;
                        }
                        else if (parameters.printerPropertyNames[m].FilePath_32Bit == null)
                        {
                            Invoke(new AddLabel(HideLabelToUI));
                            string text = string.Format(StringResources.must_select_inffile,
                                StringResources.thirtytwo_bit1,
                                parameters.printerPropertyNames[m].PrinterName);

                            Invoke(new ShowMessageDelegate(ShowMessage), text);
                            arg.AllowProceed = false;
                            if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                    buttonNextClickExecuted;

                                BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                            }
                            return;
                        }
                        else if ((parameters.printerPropertyNames[m].FilePath_32Bit != "") &&
                                 (parameters.printerPropertyNames[m].FilePath_64Bit != ""))
                        {
                            // Reached only when both paths are set and neither is empty. The two
                            // files must report the same driver category, so a 32-bit and a 64-bit
                            // file of different categories stop the wizard here.
                            if (HostController.HostController.Instance.GetInfDriverCategory(
                                    parameters.printerPropertyNames[m].FilePath_64Bit) !=
                                HostController.HostController.Instance.GetInfDriverCategory(
                                    parameters.printerPropertyNames[m].FilePath_32Bit))
                            {
                                Invoke(new AddLabel(HideLabelToUI));
                                string text = string.Format(StringResources.should_same_catogory,
                                    parameters.printerPropertyNames[m].PrinterName);

                                Invoke(new ShowMessageDelegate(ShowMessage), text);
                                arg.AllowProceed = false;
                                if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                                {
                                    NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                        buttonNextClickExecuted;

                                    BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                                }
                                return;
                            }
                        }
                    }
                    else
                    {
                        // This branch is reached only when neither count is positive, because the
                        // counters only grow from zero or are reset to zero. The test therefore
                        // holds, and any printer stops the wizard with the generic prompt.
                        if (no_64bit == 0 && no_32bit == 0)
                        {
                            Invoke(new AddLabel(HideLabelToUI));
                            Invoke(new ShowMessageDelegate(ShowMessage),
                                StringResources.select_appropriate_inf_file);
                            arg.AllowProceed = false;
                            if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                                    buttonNextClickExecuted;

                                BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                            }
                            return;
                        }
                    }
                }
                // Every printer passed, so arg still carries AllowProceed true.
                Invoke(new AddLabel(HideLabelToUI));
                if (((CreateQueueDlg) ParentForm).NextClickExecuted != null)
                {
                    NextClickExecutedDelegate buttonNextClickExecutedDelegate =
                        buttonNextClickExecuted;
                    BeginInvoke(buttonNextClickExecutedDelegate, this, arg);
                }
            }
            catch (Exception)
            {}
        }

        private delegate void NextClickExecutedDelegate(object sender, NextClickEventArgs args);

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and forwards the validation result to the
        /// parent dialog.
        /// </summary>
        private void buttonNextClickExecuted(object sender, NextClickEventArgs e)
        {
            ((CreateQueueDlg) ParentForm).NextClickExecuted(this, e);
        }

        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {
            // DoEvents lets pending window messages be processed before the worker starts.
            Application.DoEvents();
            // The worker copies both cultures from the UI thread, so StringResources lookups and
            // string.Format on that thread use the same language and formats as the UI.
            new Thread(buttonNextExecute)
            {
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
            }.Start();
        }

        #region Proceed Property

        /// <summary>
        /// The wizard host moves to PrinterSettingsControl after this step and back to
        /// SelectPrinterDevice before it.
        /// </summary>
        public override Type NextStepType
        {
            get { return typeof(PrinterSettingsControl); }
        }

        public override Type PrevStepType
        {
            get { return typeof(SelectPrinterDevice); }
        }

        #endregion

        #endregion

        /// <summary>
        /// In the node of printer x, puts path under the child whose text equals bittype,
        /// replacing that child's first grandchild if there is one. A printer node with a single
        /// child of another kind gets bittype added as its second child, with path beneath it. For
        /// example, a node holding only the 32-bit label, called with the 64-bit label, ends with
        /// both labels and the 64-bit one at index 1. A printer node with no children is left as is.
        /// </summary>
        public void FindNode(int x, string bittype, string path)
        {
            // The bound is re-read on each pass. A child added at index 1 below is therefore
            // visited on the next pass, where it matches bittype and already holds the path, so
            // that visit rewrites the same text.
            for (int m = 0; m < treeView_inf.Nodes[x].Nodes.Count; m++)
            {
                if (bittype == treeView_inf.Nodes[x].Nodes[m].Text)
                {
                    if (treeView_inf.Nodes[x].Nodes[m].Nodes.Count != 0)
                        treeView_inf.Nodes[x].Nodes[m].Nodes[0].Text = path;
                    else
                        treeView_inf.Nodes[x].Nodes[m].Nodes.Add(path);
                }
                else if (treeView_inf.Nodes[x].Nodes.Count == 1)
                {
                    // The new label lands at index 1 because the printer node had exactly one
                    // child, which is why Nodes[1] is used on the next line.
                    treeView_inf.Nodes[x].Nodes.Add(bittype);
                    treeView_inf.Nodes[x].Nodes[1].Nodes.Add(path);
                }
            }
        }

        /// <summary>
        /// Handles the Have Disk button. After the user confirms a file, each printer in turn is
        /// matched against the driver models in that file. The printer's parameters are filled from
        /// the file and its tree node is updated, and a message is shown when the file offers no
        /// usable driver for it.
        /// </summary>
        private void buttonHaveDisk_Click(object sender, EventArgs e)
        {
            var haveDisk = new HaveDiskDlg();
            // The filter uses the display-text|pattern form, limiting the choice to .inf files.
            haveDisk.FileFilter = StringResources.inf_files + "(*.inf)|*.inf";

            if (haveDisk.ShowDialog() == DialogResult.OK)
            {
                // The driver type is read once for the chosen file. The branches below test its
                // text for the 32-bit label, the 64-bit label or none.
                var infType = HostController.HostController.Instance.GetInfDriverType(haveDisk.FilePath);
                for (int m = 0; m < parameters.printerPropertyNames.Count; m++)
                {
                    // These flags record whether this printer was matched as 32-bit, 64-bit or
                    // typeless, and they pick the tree update and the messages below.
                    bool pd32 = false;
                    bool pd64 = false;
                    bool pdnone = false;

                    // The driver names are read from the file again for each printer.
                    var driverNames = pic.getPrinterModels(haveDisk.FilePath);
                    for (int i = 0; i < driverNames.Count; i++)
                    {
                        // A driver matches when its model equals the printer name. Within one
                        // driver the 32-bit test runs before the 64-bit and none tests. The first
                        // matching driver ends the scan with break, so later drivers in the file
                        // are not examined.
                        if (infType.ToString().Contains(StringResources.x_thirtytwo_bit) &&
                            (pic.GetModelFromDriver(driverNames[i].ToString()) ==
                             parameters.printerPropertyNames[m].PrinterName))
                        {
                            // Both driver names get the same value, and DriverCategory follows the file
                            // just chosen, so the last file picked for a printer sets its
                            // category.
                            parameters.printerPropertyNames[m].FilePath_32Bit = haveDisk.Filepath_32bit;
                            parameters.printerPropertyNames[m].DriverName_32Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverName_64Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverCategory =
                                HostController.HostController.Instance.GetInfDriverCategory(haveDisk.Filepath_32bit);
                            var path = parameters.printerPropertyNames[m].FilePath_32Bit;
                            // The version is read only for a non-empty path.
                            if (!string.IsNullOrEmpty(path))
                            {
                                parameters.printerPropertyNames[m].DriverVer_32Bit =
                                    HostController.HostController.Instance.GetInfVersion(path);
                            }
                            pd32 = true;
                            break;
                        }
                        if (infType.ToString().Contains(StringResources.x_sixtyfour_bit) &&
                            (pic.GetModelFromDriver(driverNames[i].ToString()) ==
                             parameters.printerPropertyNames[m].PrinterName))
                        {
                            // This is the 64-bit mirror of the branch above, taking the dialog's
                            // Filepath_64bit.
                            parameters.printerPropertyNames[m].FilePath_64Bit = haveDisk.Filepath_64bit;
                            parameters.printerPropertyNames[m].DriverName_64Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverName_32Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverCategory =
                                HostController.HostController.Instance.GetInfDriverCategory(haveDisk.Filepath_64bit);

                            var path = parameters.printerPropertyNames[m].FilePath_64Bit;
                            if (!string.IsNullOrEmpty(path))
                            {
                                parameters.printerPropertyNames[m].DriverVer_64Bit =
                                    HostController.HostController.Instance.GetInfVersion(path);
                            }
                            pd64 = true;
                            break;
                        }
                        if (infType.ToString().Contains("none") &&
                            (pic.GetModelFromDriver(driverNames[i].ToString()) ==
                             parameters.printerPropertyNames[m].PrinterName))
                        {
                            // A file typed none serves both kinds, so the same FilePath and its
                            // version go into both slots.
                            parameters.printerPropertyNames[m].FilePath_32Bit = haveDisk.FilePath;
                            parameters.printerPropertyNames[m].FilePath_64Bit = haveDisk.FilePath;
                            parameters.printerPropertyNames[m].DriverName_64Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverName_32Bit = driverNames[i].ToString();
                            parameters.printerPropertyNames[m].DriverCategory =
                                HostController.HostController.Instance.GetInfDriverCategory(haveDisk.FilePath);
                            parameters.printerPropertyNames[m].DriverVer_32Bit = parameters.printerPropertyNames[m].DriverVer_64Bit =
                                HostController.HostController.Instance.GetInfVersion(haveDisk.FilePath);
                            pdnone = true;
                            break;
                        }
                    }

                    // Tree update for only-32-bit hosts: a 32-bit or typeless match shows
                    // FilePath_32Bit under the 32-bit label, while a 64-bit match adds nothing to
                    // the tree.
                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if (pd32)
                        {
                            // A printer node with no children gets the label and path built here.
                            // Otherwise FindNode puts the path under the existing label or adds
                            // that label.
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_thirtytwo_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn2);
                            }
                            else
                                FindNode(m, StringResources.x_thirtytwo_bit,
                                    parameters.printerPropertyNames[m].FilePath_32Bit);
                        }
                        if (pdnone)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_thirtytwo_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn2);
                            }
                            else
                                FindNode(m, StringResources.x_thirtytwo_bit,
                                    parameters.printerPropertyNames[m].FilePath_32Bit);
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        // Only-64-bit hosts: the mirror case, showing FilePath_64Bit under the
                        // 64-bit label. A 32-bit match is not shown.
                        if (pd64)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_sixtyfour_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn2);
                            }
                            else
                                FindNode(m, StringResources.x_sixtyfour_bit,
                                    parameters.printerPropertyNames[m].FilePath_64Bit);
                        }

                        if (pdnone)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_sixtyfour_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn2);
                            }
                            else
                                FindNode(m, StringResources.x_sixtyfour_bit,
                                    parameters.printerPropertyNames[m].FilePath_64Bit);
                        }
                    }
                    else
                    {
                        // Both kinds, and also neither: a bare printer node first gets both
                        // labels, 32-bit at index 0 and 64-bit at index 1, and the matched path
                        // goes under its label.
                        if (pd32)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_thirtytwo_bit);
                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 =
                                    new TreeNode(StringResources.x_sixtyfour_bit);
                                treeView_inf.Nodes[m].Nodes.Add(tn2);

                                var tn3 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn3);
                            }
                            else
                                FindNode(m, StringResources.x_thirtytwo_bit,
                                    parameters.printerPropertyNames[m].FilePath_32Bit);
                        }

                        if (pdnone)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_thirtytwo_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 =
                                    new TreeNode(StringResources.x_sixtyfour_bit);
                                treeView_inf.Nodes[m].Nodes.Add(tn2);

                                var tn3 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                                treeView_inf.Nodes[m].Nodes[0].Nodes.Add(tn3);
                                var tn4 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);
                                treeView_inf.Nodes[m].Nodes[1].Nodes.Add(tn4);
                            }
                            else
                            {
                                // With existing children, FindNode places each path by label text,
                                // so this works whatever order the labels were added in at load.
                                FindNode(m, StringResources.x_sixtyfour_bit,
                                    parameters.printerPropertyNames[m].FilePath_64Bit);
                                FindNode(m, StringResources.x_thirtytwo_bit,
                                    parameters.printerPropertyNames[m].FilePath_32Bit);
                            }
                        }

                        if (pd64)
                        {
                            if (treeView_inf.Nodes[m].Nodes.Count == 0)
                            {
                                var tn1 =
                                    new TreeNode(StringResources.x_thirtytwo_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn1);

                                var tn2 =
                                    new TreeNode(StringResources.x_sixtyfour_bit);

                                treeView_inf.Nodes[m].Nodes.Add(tn2);

                                var tn3 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);

                                treeView_inf.Nodes[m].Nodes[1].Nodes.Add(tn3);
                            }
                            else
                                FindNode(m, StringResources.x_sixtyfour_bit,
                                    parameters.printerPropertyNames[m].FilePath_64Bit);
                        }
                    }

                    // A file whose driver type is 64-bit gives a 32-bit-only host mix nothing to
                    // use. Even when a driver matched and FilePath_64Bit was set above, the user
                    // is told the file has no driver for this printer.
                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if (!pd32)
                        {
                            if (infType.ToString().Contains(StringResources.x_sixtyfour_bit))
                            {
                                MessageBox.Show(
                                    string.Format(StringResources.selectedinf_has_no_drivername,
                                        parameters.printerPropertyNames[m].PrinterName),
                                    StringResources.create_queue_msg_title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        // The mirror case: a 32-bit file on 64-bit-only hosts triggers the same
                        // message.
                        if (!pd64)
                        {
                            if (infType.ToString().Contains(StringResources.x_thirtytwo_bit))
                            {
                                MessageBox.Show(
                                    string.Format(StringResources.selectedinf_has_no_drivername,
                                        parameters.printerPropertyNames[m].PrinterName),
                                    StringResources.create_queue_msg_title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                    }

                    // No driver in the file matched this printer's name under any type.
                    if (!pd32 && !pd64 && !pdnone)
                    {
                        MessageBox.Show(
                            string.Format(StringResources.selectedinf_has_no_drivername,
                                parameters.printerPropertyNames[m].PrinterName),
                            StringResources.create_queue_msg_title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
                // Expands every node so that the newly placed paths are visible.
                treeView_inf.ExpandAll();
            }
            // Runs even after a cancelled dialog, re-evaluating the Next button against the
            // current paths.
            checkNext();
        }

        /// <summary>
        /// Counts hosts by Bit_Type, builds the tree and sets the Next button. Entries whose
        /// Bit_Type is neither x86 nor x64 add to neither count.
        /// </summary>
        private void SelectINF_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < parameters.hostproperty.Count; i++)
            {
                if (parameters.hostproperty[i].Bit_Type == DriverType.x86.ToString())
                {
                    no_32bit++;
                }
                if (parameters.hostproperty[i].Bit_Type == DriverType.x64.ToString())
                {
                    no_64bit++;
                }
            }
            // There is one root per printer, in list order, so treeView_inf.Nodes[m] pairs with
            // printerPropertyNames[m]. buttonHaveDisk_Click and FindNode index the tree by that
            // position.
            for (int m = 0; m < parameters.printerPropertyNames.Count; m++)
            {
                var tn0 =
                    new TreeNode(parameters.printerPropertyNames[m].PrinterName);
                treeView_inf.Nodes.Add(tn0);
                // Paths that are already set appear under their label. A null path adds no child,
                // so a printer with nothing chosen appears as a bare name.
                if ((no_32bit > 0) && (no_64bit == 0))
                {
                    if (parameters.printerPropertyNames[m].FilePath_32Bit != null)
                    {
                        var tn =
                            new TreeNode(StringResources.x_thirtytwo_bit);
                        tn0.Nodes.Add(tn);
                        var tn32 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                        tn.Nodes.Add(tn32);
                    }
                }
                else if ((no_64bit > 0) && (no_32bit == 0))
                {
                    if (parameters.printerPropertyNames[m].FilePath_64Bit != null)
                    {
                        var tn =
                            new TreeNode(StringResources.x_sixtyfour_bit);
                        tn0.Nodes.Add(tn);
                        var tn64 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);
                        tn.Nodes.Add(tn64);
                    }
                }
                // With both kinds, whichever paths are set are added in 32-then-64 order. If only
                // the 64-bit path is set, its label sits at index 0.
                if ((no_64bit > 0) && (no_32bit > 0))
                {
                    if (parameters.printerPropertyNames[m].FilePath_32Bit != null)
                    {
                        var tn =
                            new TreeNode(StringResources.x_thirtytwo_bit);
                        tn0.Nodes.Add(tn);
                        var tn32 = new TreeNode(parameters.printerPropertyNames[m].FilePath_32Bit);
                        tn.Nodes.Add(tn32);
                    }

                    if (parameters.printerPropertyNames[m].FilePath_64Bit != null)
                    {
                        var tn =
                            new TreeNode(StringResources.x_sixtyfour_bit);
                        tn0.Nodes.Add(tn);
                        var tn64 = new TreeNode(parameters.printerPropertyNames[m].FilePath_64Bit);
                        tn.Nodes.Add(tn64);
                    }
                }
            }
            checkNext();
        }

        /// <summary>
        /// Enables the parent's Next button only when each printer has what the host mix needs: a
        /// 32-bit path, a 64-bit path, or both with the same driver category. The first failing
        /// printer disables the button and returns. Nothing changes when the control has no parent
        /// form, and an empty printer list enables Next.
        /// </summary>
        private void checkNext()
        {
            if (ParentForm != null)
            {
                // The button is looked up by the name buttonNext among the parent form's controls,
                // and NextButtonEnable is kept equal to its state.
                ctrl = ParentForm.Controls;
                for (int m = 0; m < parameters.printerPropertyNames.Count; m++)
                {
                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if (parameters.printerPropertyNames[m].FilePath_32Bit == null)
                        {
                            ctrl["buttonNext"].Enabled = false;
                            NextButtonEnable = false;
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        if (parameters.printerPropertyNames[m].FilePath_64Bit == null)
                        {
                            ctrl["buttonNext"].Enabled = false;
                            NextButtonEnable = false;
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit > 0))
                    {
                        if (parameters.printerPropertyNames[m].FilePath_64Bit == null)
                        {
                            ctrl["buttonNext"].Enabled = false;
                            NextButtonEnable = false;
                            return;
                        }
                        if (parameters.printerPropertyNames[m].FilePath_32Bit == null)
                        {
                            ctrl["buttonNext"].Enabled = false;
                            NextButtonEnable = false;
                            return;
                        }
                        // The category is compared only when neither path is empty.
                        if ((parameters.printerPropertyNames[m].FilePath_32Bit != "") &&
                            (parameters.printerPropertyNames[m].FilePath_64Bit != ""))
                        {
                            if (HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[m].FilePath_64Bit) !=
                                HostController.HostController.Instance.GetInfDriverCategory(parameters.printerPropertyNames[m].FilePath_32Bit))
                            {
                                ctrl["buttonNext"].Enabled = false;
                                NextButtonEnable = false;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Reached only when neither count is positive, so any printer disables
                        // Next.
                        if (no_64bit == 0 && no_32bit == 0)
                        {
                            ctrl["buttonNext"].Enabled = false;
                            NextButtonEnable = false;
                            return;
                        }
                    }
                }
                // Every printer passed, or there were none.
                ctrl["buttonNext"].Enabled = true;
                NextButtonEnable = true;
            }
        }

        /// <summary>
        /// Disposes the designer components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SelectINF));
            this.buttonHaveDisk = new System.Windows.Forms.Button();
            this.treeView_inf = new System.Windows.Forms.TreeView();
            this.panelBaseCenter.SuspendLayout();
            this.panelBaseTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelBaseTopCaption
            // 
            resources.ApplyResources(this.labelBaseTopCaption, "labelBaseTopCaption");
            // 
            // labelBaseTopDescription
            // 
            resources.ApplyResources(this.labelBaseTopDescription, "labelBaseTopDescription");
            // 
            // panelBaseCenter
            // 
            this.panelBaseCenter.Controls.Add(this.treeView_inf);
            this.panelBaseCenter.Controls.Add(this.buttonHaveDisk);
            this.panelBaseCenter.Controls.SetChildIndex(this.labelBasePanelDescription, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.buttonHaveDisk, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.treeView_inf, 0);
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
            // treeView_inf
            // 
            resources.ApplyResources(this.treeView_inf, "treeView_inf");
            this.treeView_inf.Name = "treeView_inf";
            // 
            // SelectINF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SelectINF";
            this.Load += new System.EventHandler(this.SelectINF_Load);
            this.panelBaseCenter.ResumeLayout(false);
            this.panelBaseTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Used with Invoke so that ShowMessage runs on the UI thread when called from the Next
        /// worker.
        /// </summary>
        private delegate void ShowMessageDelegate(string text);

        /// <summary>
        /// Counts of host entries typed x86 and x64, filled by SelectINF_Load and reset by ClearHB.
        /// Being static, they are shared by every instance of this step and are also read by the
        /// worker thread.
        /// </summary>
        private static int no_32bit = 0;
        private static int no_64bit = 0;
        /// <summary>
        /// The parent form's controls, refreshed by each checkNext call before it sets the Next
        /// button.
        /// </summary>
        private Control.ControlCollection ctrl;
        private IContainer components;
        private Button buttonHaveDisk;
        private TreeView treeView_inf;

        #endregion
    }
}
