/*
 * Wraps a single PrinterSettingsControl so callers can start an import or export of printer
 * settings by passing their sender straight through to it.
 */
using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    class PrinterSettingsExportImportHelper
    {
        PrinterSettingsControl printersettingInstance;
        public PrinterSettingsExportImportHelper()
        {
            // Created once here and shared by StartReading and StartWriting, so both operate on
            // the same control instance.
            printersettingInstance = new PrinterSettingsControl(); 

        }
        public void StartReading(object sender)
        {
            try
            {
                printersettingInstance.Importfile(sender);
            }
            catch (Exception)
            {
                
            }
        }
        public void StartWriting(object sender)
        {
            try
            {
                printersettingInstance.SaveExportedfile(sender);
            }
            catch (Exception)
            {
                
            }
        }
    }
}
