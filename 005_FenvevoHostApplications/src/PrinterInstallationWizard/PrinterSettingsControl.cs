using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The last page of the installation wizards: the settings of each printer on each host.
    /// Placeholder page: it has no step after it, so the wizard's Next is Finish.
    /// </summary>
    internal class PrinterSettingsControl : BaseHostViewControl
    {
        public override Type NextStepType
        {
            get { return null; }
        }

        /// <summary>
        /// Reads printer settings from an export file. Not written yet.
        /// </summary>
        public void Importfile(object sender)
        {
            throw new NotImplementedException("PrinterSettingsControl.Importfile");
        }

        /// <summary>
        /// Writes the printer settings to an export file. Not written yet.
        /// </summary>
        public void SaveExportedfile(object sender)
        {
            throw new NotImplementedException("PrinterSettingsControl.SaveExportedfile");
        }
    }
}
