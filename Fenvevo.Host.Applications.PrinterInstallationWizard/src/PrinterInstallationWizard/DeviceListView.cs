using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The device list of the device page: a list view drawn double-buffered, so that it does not
    /// flicker while its items are checked and sorted.
    /// </summary>
    internal class DeviceListView : ListView
    {
        public DeviceListView()
        {
            DoubleBuffered = true;
        }
    }
}
