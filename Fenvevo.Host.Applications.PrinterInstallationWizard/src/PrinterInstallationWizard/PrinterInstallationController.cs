using System;
using System.Collections;
using System.IO;
using System.Xml;
using log4net;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The per-host facade of the wizards and their worker threads: each remote member takes the
    /// host's account from HostInfoManager and calls HostController, and the int members return
    /// the Win32 error code (0 on success; 5 access denied, 1796 unknown port, 1797 unknown
    /// driver, 1801 invalid printer name, 1802 printer exists, 1215 share name in use, 2 driver
    /// file not found). The file members read driver INF files and profile (.kxp) files.
    /// </summary>
    public class PrinterInstallationController
    {
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_UNKNOWN_PRINTER_DRIVER = 1797;
        private const int ERROR_INVALID_ENVIRONMENT = 1805;

        private static ILog logger = LogManager.GetLogger("fenvevo.log");

        private readonly string hostName;

        public PrinterInstallationController()
        {
        }

        /// <summary>
        /// A controller for the workers of one host; the members still take the host.
        /// </summary>
        public PrinterInstallationController(string hostName)
        {
            this.hostName = hostName;
        }

        private static HostController.HostController Controller
        {
            get { return HostController.HostController.Instance; }
        }

        private static HostLoginInfo Login(string host)
        {
            return HostInfoManager.Instance.GetHostLoginInfo(host);
        }

        private static int Code(string call, string host, HostResult result)
        {
            if (result.LastErrorCode != 0)
            {
                logger.Debug("PrinterInstallationController." + call + " on " + host + ": error " + result.LastErrorCode);
            }
            return result.LastErrorCode;
        }

        #region Hosts

        /// <summary>
        /// True when the host's print server answers the remote calls with the host's account.
        /// </summary>
        public bool IsRPCsupported(string host)
        {
            HostLoginInfo login = Login(host);
            return Controller.IsServerSupportRPC(host, login.UserName, login.Password, login.Domain).Status;
        }

        /// <summary>
        /// True when the host's account administers the host.
        /// </summary>
        public bool IsHostAuthorized(string host)
        {
            HostLoginInfo login = Login(host);
            return Controller.IsAuthorized(host, login.UserName, login.Password, login.Domain).Status;
        }

        public bool isHost32bit(string host)
        {
            HostLoginInfo login = Login(host);
            OSINFO info = new OSINFO();
            Controller.GetSystemInfo(host, login.UserName, login.Password, login.Domain, info);
            return info.sOsType.Contains("86");
        }

        #endregion

        #region Lists

        /// <summary>
        /// The host's drivers of the bit type ("x86" or "x64"); empty when the host cannot be read.
        /// </summary>
        public DriverList DriverList(string host, string bitType)
        {
            HostLoginInfo login = Login(host);
            DriverList drivers = new DriverList();
            Code("DriverList", host, Controller.EnumDrivers(host, login.UserName, login.Password, login.Domain, Environment(bitType), ref drivers));
            return drivers;
        }

        /// <summary>
        /// The host's queues; empty when the host cannot be read.
        /// </summary>
        public PrinterList PrinterList(string host)
        {
            HostLoginInfo login = Login(host);
            PrinterList printers = new PrinterList();
            Code("PrinterList", host, Controller.EnumPrinters(host, login.UserName, login.Password, login.Domain, ref printers));
            return printers;
        }

        /// <summary>
        /// The queue's driver, port, share name and comment; empty fields when it cannot be read.
        /// </summary>
        public PrinterObject GetPrinterInfo(string printerName, string host)
        {
            HostLoginInfo login = Login(host);
            PrinterObject printer = new PrinterObject();
            Code("GetPrinterInfo", host, Controller.GetPrinterInfo(host, login.UserName, login.Password, login.Domain, printerName, ref printer));
            return printer;
        }

        /// <summary>
        /// The installed driver of the name, 32-bit or 64-bit; null when the host has none.
        /// </summary>
        public PrinterInfoObject IsDriverInstalled(string host, string driverName, string infPath, bool is32Bit)
        {
            foreach (DriverObject driver in DriverList(host, is32Bit ? DriverType.x86.ToString() : DriverType.x64.ToString()))
            {
                if (string.Equals(driver.DriverName, driverName, StringComparison.OrdinalIgnoreCase))
                {
                    PrinterInfoObject installed = new PrinterInfoObject();
                    installed.DriverName = driver.DriverName;
                    installed.Version = driver.Version;
                    installed.DisplayVersion = driver.DisplayVersion;
                    installed.DriverCategory = driver.DriverCategory;
                    installed.Manufacturer = driver.Manufacturer;
                    return installed;
                }
            }
            return null;
        }

        #endregion

        #region INF and profile files

        /// <summary>
        /// The models (driver names) of the INF file.
        /// </summary>
        public ArrayList getPrinterModels(string infPath)
        {
            ArrayList models = new ArrayList();
            Controller.GetInfModels(infPath, ref models);
            return models;
        }

        /// <summary>
        /// The model of a driver name "brand model kind" (e.g. "Jalrovik P-4020 KX" gives "P-4020"):
        /// the words between the first and the last; the words after the first of a two-word name.
        /// </summary>
        public string GetModelFromDriver(string driverName)
        {
            string[] words = (driverName ?? "").Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                return string.Join(" ", words);
            }
            int count = words.Length == 2 ? 1 : words.Length - 2;
            return string.Join(" ", words, 1, count);
        }

        /// <summary>
        /// The driver version of the INF file (its DriverVer).
        /// </summary>
        public string GetInfVersion(string infPath, string host)
        {
            return Controller.GetInfVersion(infPath);
        }

        public bool IsVersionUP(string version, string basicVersion)
        {
            return PrinterInstallParameter.Default.IsVersionUP(version, basicVersion);
        }

        /// <summary>
        /// True when the INF serves both environments ("none") and a selected host runs a system
        /// older than Windows Vista, which cannot use such a generic driver.
        /// </summary>
        public bool CheckForOSSupport(PrinterInstallParameter parameters, string environment)
        {
            if (!environment.Contains(HostController.HostController.EEnvironment.none.ToString()))
            {
                return false;
            }
            foreach (HostParam host in parameters.hostproperty)
            {
                if (host.OS_Type == OSType.XP.ToString() || host.OS_Type == OSType.w2003.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The names of the profiles of a profile (.kxp) file for the driver: its Profile elements
        /// whose Driver is empty or the driver (every profile for an empty driver). Empty when the
        /// file cannot be read.
        /// </summary>
        public ArrayList getDefaultList(string driverName, string profilePath)
        {
            ArrayList profiles = new ArrayList();
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(profilePath);
                foreach (XmlElement profile in document.DocumentElement.GetElementsByTagName("Profile"))
                {
                    string driver = profile.GetAttribute("Driver");
                    if (string.IsNullOrEmpty(driverName) || driver.Length == 0 || string.Equals(driver, driverName, StringComparison.OrdinalIgnoreCase))
                    {
                        profiles.Add(profile.GetAttribute("Name"));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Debug("PrinterInstallationController.getDefaultList: " + profilePath, e);
            }
            return profiles;
        }

        #endregion

        #region Install and remove

        /// <summary>
        /// Installs the driver of the INF file on the host. isHost64: the host is 64-bit;
        /// isMainDriver: the driver of the host's own environment, else the additional driver of
        /// the other one.
        /// </summary>
        public int driverInstallation(bool isHost64, string driverName, string host, string infPath, bool isMainDriver)
        {
            HostController.HostController.EEnvironment environment = isHost64 == isMainDriver ? HostController.HostController.EEnvironment.x64 : HostController.HostController.EEnvironment.x86;
            if (string.IsNullOrEmpty(infPath) || !File.Exists(infPath))
            {
                return ERROR_FILE_NOT_FOUND;
            }
            HostController.HostController.EEnvironment infEnvironment = Controller.GetInfDriverType(infPath);
            if (infEnvironment == HostController.HostController.EEnvironment.Unknown)
            {
                return ERROR_FILE_NOT_FOUND;
            }
            if (infEnvironment != HostController.HostController.EEnvironment.none && infEnvironment != environment)
            {
                return ERROR_INVALID_ENVIRONMENT;
            }
            if (!getPrinterModels(infPath).Contains(driverName))
            {
                return ERROR_UNKNOWN_PRINTER_DRIVER;
            }
            HostLoginInfo login = Login(host);
            return Code("driverInstallation", host, Controller.AddPrinterDriver(host, login.UserName, login.Password, login.Domain, driverName, environment,
                Controller.GetInfVersion(infPath), Controller.GetInfDriverCategory(infPath), Controller.GetManufacturer(infPath)));
        }

        /// <summary>
        /// Removes the additional driver of the name: the one of the environment other than the
        /// host's bit type ("x86" or "x64"). 1797 when the host has no such driver.
        /// </summary>
        public int driverUnInstallation(string driverName, string host, string bitType)
        {
            HostLoginInfo login = Login(host);
            HostController.HostController.EEnvironment environment = bitType == DriverType.x86.ToString() ? HostController.HostController.EEnvironment.x64 : HostController.HostController.EEnvironment.x86;
            return Code("driverUnInstallation", host, Controller.DeletePrinterDriver(host, login.UserName, login.Password, login.Domain, driverName, environment));
        }

        /// <summary>
        /// Installs a queue of the driver on the port; the driver is first installed from the INF
        /// file when the host does not have it. The queue is then shared and given a comment when
        /// asked.
        /// </summary>
        public int PrinterInstallation(string host, string printerName, string infPath, string driverName, string portName, bool shared, string shareName, bool hasComment, string comment)
        {
            bool is32Bit = isHost32bit(host);
            if (IsDriverInstalled(host, driverName, infPath, is32Bit) == null)
            {
                int driverError = driverInstallation(!is32Bit, driverName, host, infPath, true);
                if (driverError != 0)
                {
                    return driverError;
                }
            }
            HostLoginInfo login = Login(host);
            int error = Code("PrinterInstallation", host, Controller.AddPrinter(host, login.UserName, login.Password, login.Domain, printerName, driverName, portName));
            if (error == 0 && shared)
            {
                error = setSharedName(printerName, host, shareName);
            }
            if (error == 0 && hasComment)
            {
                error = setComment(printerName, host, comment);
            }
            return error;
        }

        public int printerUnInstallation(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            return Code("printerUnInstallation", host, Controller.DeletePrinter(host, login.UserName, login.Password, login.Domain, printerName));
        }

        /// <summary>
        /// The name of the standard TCP/IP port to the address.
        /// </summary>
        public string CreatePortName(string host, string address)
        {
            return "IP_" + address;
        }

        /// <summary>
        /// Adds a standard TCP/IP port to the address; 183 when the host has the port already.
        /// </summary>
        public int CreatePort(string host, string portName, string address)
        {
            HostLoginInfo login = Login(host);
            return Code("CreatePort", host, Controller.AddPort(host, login.UserName, login.Password, login.Domain, portName, address));
        }

        public int CreateLocalPort(string host, string portName)
        {
            return CreatePort(host, portName, "");
        }

        #endregion

        #region Queue settings

        public int SetPrinterName(string host, string printerName, string newName)
        {
            HostLoginInfo login = Login(host);
            return Code("SetPrinterName", host, Controller.SetPrinterName(host, login.UserName, login.Password, login.Domain, printerName, newName));
        }

        public int setPrinterPort(string printerName, string host, string portName)
        {
            HostLoginInfo login = Login(host);
            return Code("setPrinterPort", host, Controller.SetPrinterPort(host, login.UserName, login.Password, login.Domain, printerName, portName));
        }

        /// <summary>
        /// Shares the queue under the name (an empty one stops sharing); 1215 when another queue
        /// of the host has the name.
        /// </summary>
        public int setSharedName(string printerName, string host, string shareName)
        {
            HostLoginInfo login = Login(host);
            return Code("setSharedName", host, Controller.SetPrinterShareName(host, login.UserName, login.Password, login.Domain, printerName, shareName));
        }

        public int setComment(string printerName, string host, string comment)
        {
            HostLoginInfo login = Login(host);
            return Code("setComment", host, Controller.SetPrinterComment(host, login.UserName, login.Password, login.Domain, printerName, comment));
        }

        public int setDefaultPrinter(string printerName, string host)
        {
            HostLoginInfo login = Login(host);
            return Code("setDefaultPrinter", host, Controller.SetDefaultPrinter(host, login.UserName, login.Password, login.Domain, printerName));
        }

        /// <summary>
        /// Makes the profile of the profile file the queue's default profile; 2 when the file has
        /// no such profile for the queue's driver.
        /// </summary>
        public int setDefaultProfile(string host, string printerName, string profilePath, string profile)
        {
            if (!getDefaultList(GetPrinterInfo(printerName, host).DriverName, profilePath).Contains(profile))
            {
                return ERROR_FILE_NOT_FOUND;
            }
            return SetValue("setDefaultProfile", host, printerName, "DefaultProfile", profile);
        }

        public void GetQuickPrintTabSettings(string host, string printerName, ref ShowQuickPrintParams showQuickPrintParams)
        {
            showQuickPrintParams = ReadDeviceSettings(host, printerName).AdministratorSettingsObject.ShowQuickPrintParams;
        }

        public void ShowQuickTab(string host, string printerName, bool showQuickPrintTab, bool hideOtherTabs, bool setAsDefault)
        {
            DeviceSettingsObject settings = ReadDeviceSettings(host, printerName);
            settings.AdministratorSettingsObject.ShowQuickPrintParams.ShowQuickPrintTab = showQuickPrintTab;
            settings.AdministratorSettingsObject.ShowQuickPrintParams.HideOtherTabs = hideOtherTabs;
            settings.AdministratorSettingsObject.ShowQuickPrintParams.SetQuickTabAsDefault = setAsDefault;
            WriteDeviceSettings(host, printerName, settings);
        }

        /// <summary>
        /// Stores the wizard's device settings of the queue.
        /// </summary>
        public void SetDeviceSettings(string host, HostPrinterProperty printerProperty)
        {
            DeviceSettingsObject settings = printerProperty.DeviceSettings.Settings;
            if (printerProperty.AdministrationSettings.IsLoaded)
            {
                // the quick print tab is the user settings' choice, which ShowQuickTab has stored
                settings.AdministratorSettingsObject.ShowQuickPrintParams.ShowQuickPrintTab = printerProperty.AdministrationSettings.ShowPrintTab;
                settings.AdministratorSettingsObject.ShowQuickPrintParams.HideOtherTabs = printerProperty.AdministrationSettings.HideOtherTab;
                settings.AdministratorSettingsObject.ShowQuickPrintParams.SetQuickTabAsDefault = printerProperty.AdministrationSettings.PrintAsDefault;
            }
            WriteDeviceSettings(host, printerProperty.User_PrinterName, settings);
        }

        public void EnableStatus(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            Code("EnableStatus", host, Controller.SetStatusMonitor(host, login.UserName, login.Password, login.Domain, printerName, true));
        }

        public void DisableStatusMonitor(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            Code("DisableStatusMonitor", host, Controller.SetStatusMonitor(host, login.UserName, login.Password, login.Domain, printerName, false));
        }

        public void EnableColorPageCount(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            Code("EnableColorPageCount", host, Controller.SetColorPageCount(host, login.UserName, login.Password, login.Domain, printerName, true));
        }

        public void DisableColorPageCount(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            Code("DisableColorPageCount", host, Controller.SetColorPageCount(host, login.UserName, login.Password, login.Domain, printerName, false));
        }

        public void EnableOutputPlugin(string printerName, string host)
        {
            SetPlugIn(host, printerName, HostController.HostController.EPLUGIN.OutputPDFPlugin, true);
        }

        public void DisableOutputPlugin(string printerName, string host)
        {
            SetPlugIn(host, printerName, HostController.HostController.EPLUGIN.OutputPDFPlugin, false);
        }

        public void EnableColorPlugin(string printerName, string host)
        {
            SetPlugIn(host, printerName, HostController.HostController.EPLUGIN.ColorOptimizerPlugin, true);
        }

        public void DisableColorPlugin(string printerName, string host)
        {
            SetPlugIn(host, printerName, HostController.HostController.EPLUGIN.ColorOptimizerPlugin, false);
        }

        public void EnableKnpmPlugin(string printerName, string host)
        {
            SetValue("EnableKnpmPlugin", host, printerName, "Plugin.Knpm", "1");
        }

        public void DisableKnpmPlugin(string printerName, string host)
        {
            SetValue("DisableKnpmPlugin", host, printerName, "Plugin.Knpm", "0");
        }

        public void EnableSecurityWMPlugin(string printerName, string host)
        {
            SetValue("EnableSecurityWMPlugin", host, printerName, "Plugin.SecurityWatermark", "1");
        }

        public void DisableSecurityWMPlugin(string printerName, string host)
        {
            SetValue("DisableSecurityWMPlugin", host, printerName, "Plugin.SecurityWatermark", "0");
        }

        private void SetPlugIn(string host, string printerName, HostController.HostController.EPLUGIN plugin, bool on)
        {
            HostLoginInfo login = Login(host);
            Code("SetPlugIn " + plugin, host, Controller.SetPlugIn(host, login.UserName, login.Password, login.Domain, printerName, plugin, on));
        }

        private int SetValue(string call, string host, string printerName, string valueName, string value)
        {
            HostLoginInfo login = Login(host);
            return Code(call, host, Controller.SetPrinterData(host, login.UserName, login.Password, login.Domain, printerName, valueName, value));
        }

        private DeviceSettingsObject ReadDeviceSettings(string host, string printerName)
        {
            HostLoginInfo login = Login(host);
            DeviceSettingsObject settings;
            Code("GetDeviceSettings", host, Controller.GetDeviceSettings(host, login.UserName, login.Password, login.Domain, printerName, out settings));
            return settings;
        }

        private void WriteDeviceSettings(string host, string printerName, DeviceSettingsObject settings)
        {
            HostLoginInfo login = Login(host);
            Code("SetDeviceSettings", host, Controller.SetDeviceSettings(host, login.UserName, login.Password, login.Domain, printerName, settings));
        }

        private static HostController.HostController.EEnvironment Environment(string bitType)
        {
            return bitType == DriverType.x86.ToString() ? HostController.HostController.EEnvironment.x86 : HostController.HostController.EEnvironment.x64;
        }

        #endregion
    }
}
