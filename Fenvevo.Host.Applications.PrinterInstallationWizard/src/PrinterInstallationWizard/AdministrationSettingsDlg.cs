using System;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Administration settings dialog
    /// </summary>
    public partial class AdministrationSettingsDlg : Form
    {
        private string minimumDriverVersion;
        private bool isAfterInstallation;
        private AdministrationSettings settings;

        /// <summary>
        /// Administration settings dialog with given <see cref="PrinterInstallation.MinimumDriverVersion"/>.
        /// </summary>
        /// <param name="minimumDriverVersion">minimum driver version of device</param>
        /// <param name="isAfterInstallation">Context sensitive click status</param>
        public AdministrationSettingsDlg(string minimumDriverVersion, bool isAfterInstallation)
        {
            InitializeComponent();
            this.minimumDriverVersion = minimumDriverVersion;
            this.isAfterInstallation = isAfterInstallation;
        }

        /// <summary>
        /// Administration settings
        /// </summary>
        public AdministrationSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        /// <summary>
        /// Button OK clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form only after this handler returns, so the
            // settings below are still copied.
            DialogResult = DialogResult.OK;

            // With the quick-print tab off, both dependent options are stored as false whatever
            // their boxes show.
            if (chkShowsQuickPrintTab.Checked == true)
            {
                settings.ShowPrintTab = true;
                settings.HideOtherTab = chkHideOtherTab.Checked;
                settings.PrintAsDefault = chkSetQuickPrintAsDefault.Checked;
            }
            else
            {
                settings.ShowPrintTab = false;
                settings.HideOtherTab = false;
                settings.PrintAsDefault = false;
            }

            settings.EnableStatusMonitor = chkEnableStatusMonitor.Checked;
            settings.ColorPageCount = chkColorPageCount.Checked;
        }

        /// <summary>
        /// Button Cancel clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Get printer checkboxes' status
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        void AdministrationSettingsDlg_Load(object sender, EventArgs e)
        {
            // Settings must be assigned before the dialog loads, because it is read here without a
            // check. The quick-print box is checked first because the hide-tab handler only
            // re-enables the default box while the quick-print box is checked.
            if (settings.ShowPrintTab == true)
            {
                chkShowsQuickPrintTab.Checked = true;
                chkHideOtherTab.Checked = settings.HideOtherTab;

                // When other tabs are hidden, the hide-tab handler has already checked and locked
                // the default box, so the stored default is not applied.
                if (chkHideOtherTab.Checked == false)
                {
                    chkSetQuickPrintAsDefault.Checked = settings.PrintAsDefault;
                }
            }

            chkEnableStatusMonitor.Checked = settings.EnableStatusMonitor;
        }

        void chkShowsQuickPrintTab_CheckedChanged(object sender, EventArgs e)
        {
            // check state
            if (chkShowsQuickPrintTab.Checked == true)
            {
                chkHideOtherTab.Enabled = true;
                chkSetQuickPrintAsDefault.Enabled = true;
            }
            else
            {
                chkHideOtherTab.Enabled = false;
                chkSetQuickPrintAsDefault.Enabled = false;

                // This fires the hide-tab handler, which does nothing here because the quick-print
                // box is already unchecked, so the default box stays disabled and cleared.
                chkHideOtherTab.Checked = false;
                chkSetQuickPrintAsDefault.Checked = false;
            }
        }

        void chkHideOtherTab_CheckedChanged(object sender, EventArgs e)
        {
            // check state
            if (chkHideOtherTab.Checked == true)
            {
                // Hiding the other tabs forces quick print to be the default and locks that
                // choice.
                chkSetQuickPrintAsDefault.Checked = true;
                chkSetQuickPrintAsDefault.Enabled = false;
            }
            else
            {
                if (chkShowsQuickPrintTab.Checked == true)
                {
                    // The default box is cleared, not restored to its earlier value.
                    chkSetQuickPrintAsDefault.Checked = false;
                    chkSetQuickPrintAsDefault.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Dialog was shown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        void AdministrationSettingsDlg_Shown(object sender, EventArgs e)
        {
            if (isAfterInstallation)
            {
                chkEnableStatusMonitor.Enabled = false;
            }

            // The box shows the stored ColorPageCount for every version, so OK writes it back
            // unchanged. This is an exact string match: only "5.0" enables colour page counting.
            chkColorPageCount.Checked = settings.ColorPageCount;
            if (minimumDriverVersion == "5.0")
            {
                chkColorPageCount.Enabled = true;
            }

            if (isAfterInstallation)
            {
                // For "5.1" after installation the status monitor box is hidden as well as
                // disabled.
                if (minimumDriverVersion == "5.1")
                {
                    chkEnableStatusMonitor.Visible = false;
                }
            }
        }
    }
}
