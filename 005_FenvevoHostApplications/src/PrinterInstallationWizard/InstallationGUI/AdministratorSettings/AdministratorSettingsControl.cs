using System;
using System.Windows.Forms;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings
{
    /// <summary>
    /// The device administrator settings editor of the administrator settings dialog.
    /// Placeholder: it shows nothing yet and its OK keeps the settings as they are.
    /// </summary>
    public class AdministratorSettingsControl : UserControl
    {
        /// <summary>
        /// Whether the PDF PDL is selected for the printer being edited.
        /// </summary>
        public static bool isPdfSelected;

        public AdministratorSettingsControl(AdministrationSettingsObject settings, IAdministratorSettingsControlParams controlParams, PolicyManagerObject policyManager, PlugInSettingParam plugInSettings)
        {
        }

        /// <summary>
        /// True when the dialog may close.
        /// </summary>
        public bool ButtonOkClick(object sender, EventArgs e)
        {
            return true;
        }
    }
}
