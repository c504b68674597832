using System.Collections.Generic;

namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard
{
    /// <summary>
    /// What the uninstallation removes: the selected drivers, grouped by their host. The process
    /// wizard runs one job per entry of HostPropertyList.
    /// </summary>
    public class UnInstallationParam
    {
        private List<UnInstallHostProperty> hostPropertyList = new List<UnInstallHostProperty>();

        public List<UnInstallHostProperty> HostPropertyList
        {
            get { return hostPropertyList; }
        }
    }

    /// <summary>
    /// One host and the drivers to remove from it.
    /// </summary>
    public class UnInstallHostProperty
    {
        private List<UnInstallDriverProperty> printerDriverProperties = new List<UnInstallDriverProperty>();

        public string HostName { get; set; }

        public List<UnInstallDriverProperty> PrinterDriverProperties
        {
            get { return printerDriverProperties; }
        }
    }

    /// <summary>
    /// One driver to remove, by its name.
    /// </summary>
    public class UnInstallDriverProperty
    {
        public string DriverName { get; set; }
    }
}
