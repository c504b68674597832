using System;
using System.IO;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings
{
    /// <summary>
    /// The worker that applies the changed settings of one host's queues. Placeholder: it applies
    /// nothing yet and only reports that it has finished.
    /// </summary>
    internal class QVConfigureThreadClass
    {
        public event EventHandler CheckThread;

        public QVConfigureThreadClass(int hostPropertyIndex, PrinterInstallParameter parameters, ProgressBar progressBar, TreeNodeCollection rootNodes, StreamWriter logWriter)
        {
        }

        public object PrinterInstall(object state)
        {
            if (CheckThread != null)
            {
                CheckThread(this, EventArgs.Empty);
            }
            return null;
        }
    }
}
