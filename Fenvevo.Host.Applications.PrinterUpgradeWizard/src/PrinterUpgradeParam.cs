using System;
using System.Collections.Generic;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// What an upgrade dialog hands to its process form: one entry per host, each with the drivers
    /// to upgrade (and the queues that use them) and the additional drivers to install.
    /// </summary>
    public class PrinterUpgradeParam
    {
        private List<HostUpgradeProperty> hostPropertyList = new List<HostUpgradeProperty>();

        public List<HostUpgradeProperty> HostPropertyList
        {
            get { return hostPropertyList; }
            set { hostPropertyList = value; }
        }

        /// <summary>
        /// The host's entry, added when the host has none yet.
        /// </summary>
        public HostUpgradeProperty GetHost(string hostName, bool is64Bit)
        {
            HostUpgradeProperty host = hostPropertyList.Find(delegate(HostUpgradeProperty h) { return h.HostName == hostName; });
            if (host == null)
            {
                host = new HostUpgradeProperty();
                host.HostName = hostName;
                host.Is64Bit = is64Bit;
                hostPropertyList.Add(host);
            }
            return host;
        }
    }

    public class HostUpgradeProperty
    {
        public string HostName = "";
        /// <summary>
        /// The host runs 64-bit Windows: its own drivers are x64, its additional ones x86.
        /// </summary>
        public bool Is64Bit;
        public List<DriverUpgradeParam> Printer_DriverParam = new List<DriverUpgradeParam>();
        public List<AddlDriverUpgradeParam> AddlDriverParam = new List<AddlDriverUpgradeParam>();
    }

    /// <summary>
    /// A driver of the host's own environment to upgrade from the INF file.
    /// </summary>
    public class DriverUpgradeParam
    {
        public string DriverName = "";
        /// <summary>
        /// The installed version, before the upgrade.
        /// </summary>
        public string Driver_Version = "";
        /// <summary>
        /// The host's queues that use the driver.
        /// </summary>
        public List<string> QueueList = new List<string>();
        public string InfPath = "";
    }

    /// <summary>
    /// A driver of the other environment (x86 on a 64-bit host, x64 on a 32-bit one) to install
    /// from the INF file, so that clients of the host's shared queues with that bitness can use it.
    /// </summary>
    public class AddlDriverUpgradeParam
    {
        public string AddlDriverName = "";
        public string InfPath = "";
    }
}
