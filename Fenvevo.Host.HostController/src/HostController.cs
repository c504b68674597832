using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using RemoteHosts;

namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// The program's access to the hosts: the remote members reach a host's print spooler and system
	/// information with the given account (host, user, password, domain) and answer with a HostResult
	/// whose LastErrorCode is the Win32 error code; the file members read driver INF files and model
	/// description (MDX) files.
	/// </summary>
	public partial class HostController
	{
		/// <summary>
		/// The kind of a printer driver. The numbers are stored with the drivers (DriverValue.Category)
		/// and compared by the commands: KX is 0, the mini and fax drivers 1 to 5, UNKNOWN 10.
		/// </summary>
		public enum EDriverCategory
		{
			KX = 0,
			V2_DPLIST_MINI_DRIVER = 1,
			V3_EMF_MINI_DRIVER = 2,
			V4_DPLIST_MINI_DRIVER = 3,
			FAX_DRIVER = 4,
			PC_FAX_DRIVER = 5,
			ALL = 6,
			BRK = 7,
			DOPA = 8,
			UNKNOWN = 10,
		}

		/// <summary>
		/// The processor environment of a driver. The names are matched by the wizards against the
		/// "x86" and "x64" texts and "none". For an INF file, none means one file for both; Unknown
		/// means no driver INF. For a host, Unknown means the host's own environment.
		/// </summary>
		public enum EEnvironment
		{
			Unknown = 0,
			x86,
			x64,
			none,
		}

		/// <summary>
		/// The plug-ins of a KX driver's queue. PLUGIN_OUTPUT is the output (PDF) plug-in.
		/// </summary>
		public enum EPLUGIN
		{
			OutputPDFPlugin = 0,
			ViewerPlugin = 1,
			ColorOptimizerPlugin = 2,
			PLUGIN_OUTPUT = OutputPDFPlugin,
		}

		/// <summary>
		/// The name of the queue's value that holds its device settings as XML.
		/// </summary>
		private const string DEVICE_SETTINGS_VALUE = "DeviceSettings";

		private static readonly HostController instance = new HostController();

		private ILog logger = LogManager.GetLogger("fenvevo.log");

		public static HostController Instance
		{
			get { return instance; }
		}

		private HostController()
		{
		}

		#region Remote members

		private static RemoteHostNetwork Network
		{
			get { return RemoteHostNetwork.Instance; }
		}

		private HostResult Result(string call, string host, int errorCode)
		{
			if (errorCode != Win32Error.SUCCESS && logger.IsDebugEnabled)
			{
				logger.Debug("HostController: " + call + " on " + host + " failed with error " + errorCode);
			}
			HostResult result = new HostResult();
			result.Status = errorCode == Win32Error.SUCCESS;
			result.LastErrorCode = errorCode;
			return result;
		}

		/// <summary>
		/// Status is true when the host's print server answers and takes the account; a wrong account
		/// gives ERROR_ACCESS_DENIED, a host that does not answer RPC_S_SERVER_UNAVAILABLE.
		/// </summary>
		public HostResult IsServerSupportRPC(string host, string user, string password, string domain)
		{
			return Result("IsServerSupportRPC", host, Network.OpenServer(host, user, password, domain));
		}

		/// <summary>
		/// Status is true when the account administers the host.
		/// </summary>
		public HostResult IsAuthorized(string host, string user, string password, string domain)
		{
			return Result("IsAuthorized", host, Network.CheckAdministrator(host, user, password, domain));
		}

		/// <summary>
		/// Fills info with the host's name, address, system, MAC address and memory (MB).
		/// </summary>
		public HostResult GetSystemInfo(string host, string user, string password, string domain, OSINFO info)
		{
			RemoteHost system;
			int error = Network.GetSystemInfo(host, user, password, domain, out system);
			if (error == Win32Error.SUCCESS)
			{
				info.sHostName = system.Name;
				info.ipAddress = system.IpAddress;
				info.osInfo = system.OsName;
				info.osServicePack = system.ServicePack;
				info.macAddress = system.MacAddress;
				info.sOsType = system.SystemType;
				info.memory = (ulong) system.MemoryMB;
			}
			return Result("GetSystemInfo", host, error);
		}

		/// <summary>
		/// Adds the host's drivers of the environment to the list (Unknown: the host's own, none:
		/// every environment).
		/// </summary>
		public HostResult EnumDrivers(string host, string user, string password, string domain, EEnvironment environment, ref DriverList driverList)
		{
			if (driverList == null)
			{
				driverList = new DriverList();
			}
			List<RemoteDriver> drivers;
			int error = Network.EnumDrivers(host, user, password, domain, EnvironmentName(environment), out drivers);
			foreach (RemoteDriver driver in drivers)
			{
				DriverObject driverObject = new DriverObject();
				driverObject.DriverName = driver.Name;
				driverObject.Version = driver.Version;
				driverObject.DisplayVersion = driver.Version;
				driverObject.DriverCategory = ParseCategory(driver.Category);
				driverObject.Manufacturer = driver.Manufacturer;
				driverList.Add(driverObject);
			}
			return Result("EnumDrivers", host, error);
		}

		/// <summary>
		/// Adds the host's queues to the list.
		/// </summary>
		public HostResult EnumPrinters(string host, string user, string password, string domain, ref PrinterList printerList)
		{
			if (printerList == null)
			{
				printerList = new PrinterList();
			}
			List<RemotePrinter> printers;
			int error = Network.EnumPrinters(host, user, password, domain, out printers);
			if (error == Win32Error.SUCCESS)
			{
				List<RemoteDriver> drivers;
				Network.EnumDrivers(host, user, password, domain, null, out drivers);
				foreach (RemotePrinter printer in printers)
				{
					PrinterObject printerObject = new PrinterObject();
					Fill(printerObject, printer, drivers);
					printerList.Add(printerObject);
				}
			}
			return Result("EnumPrinters", host, error);
		}

		/// <summary>
		/// Fills printerObject with the queue's driver, port, share name, comment and default flag;
		/// ERROR_INVALID_PRINTER_NAME when the host has no such queue.
		/// </summary>
		public HostResult GetPrinterInfo(string host, string user, string password, string domain, string printerName, ref PrinterObject printerObject)
		{
			if (printerObject == null)
			{
				printerObject = new PrinterObject();
			}
			RemotePrinter printer;
			int error = Network.GetPrinter(host, user, password, domain, printerName, out printer);
			if (error == Win32Error.SUCCESS)
			{
				List<RemoteDriver> drivers;
				Network.EnumDrivers(host, user, password, domain, null, out drivers);
				Fill(printerObject, printer, drivers);
			}
			return Result("GetPrinterInfo", host, error);
		}

		public HostResult IsPlugInOn(string host, string user, string password, string domain, string printerName, EPLUGIN plugin)
		{
			string valueName;
			switch (plugin)
			{
				case EPLUGIN.ViewerPlugin:
					valueName = "Plugin.Viewer";
					break;
				case EPLUGIN.ColorOptimizerPlugin:
					valueName = "Plugin.ColorOptimizer";
					break;
				default:
					valueName = "Plugin.OutputPDF";
					break;
			}
			return IsValueOn("IsPlugInOn", host, user, password, domain, printerName, valueName);
		}

		public HostResult IsStatusMonitorEnabled(string host, string user, string password, string domain, string printerName)
		{
			return IsValueOn("IsStatusMonitorEnabled", host, user, password, domain, printerName, "StatusMonitor");
		}

		public HostResult IsColorPageCountEnabled(string host, string user, string password, string domain, string printerName)
		{
			return IsValueOn("IsColorPageCountEnabled", host, user, password, domain, printerName, "ColorPageCount");
		}

		/// <summary>
		/// The device settings the queue's driver keeps; a queue that never had any gets the driver's
		/// defaults.
		/// </summary>
		public HostResult GetDeviceSettings(string host, string user, string password, string domain, string printerName, out DeviceSettingsObject deviceSettings)
		{
			deviceSettings = new DeviceSettingsObject();
			string value;
			int error = Network.GetPrinterData(host, user, password, domain, printerName, DEVICE_SETTINGS_VALUE, out value);
			if (error == Win32Error.SUCCESS)
			{
				deviceSettings = (DeviceSettingsObject) new XmlSerializer(typeof(DeviceSettingsObject)).Deserialize(new StringReader(value));
			}
			else if (error == Win32Error.FILE_NOT_FOUND)
			{
				error = Win32Error.SUCCESS;
			}
			return Result("GetDeviceSettings", host, error);
		}

		/// <summary>
		/// Status is true when the password is the administrator password of the queue's device
		/// settings (any password when none is set).
		/// </summary>
		public HostResult CheckDeviceSettingsAdministratorPassword(string host, string user, string password, string domain, string printerName, string administratorPassword)
		{
			return CheckPassword("CheckDeviceSettingsAdministratorPassword", host, user, password, domain, printerName, "AdministratorPassword", administratorPassword);
		}

		/// <summary>
		/// Status is true when the password is the lock-settings password of the queue's device
		/// settings (any password when none is set).
		/// </summary>
		public HostResult CheckDeviceSettingsAdministratorLockSettingsPassword(string host, string user, string password, string domain, string printerName, string lockSettingsPassword)
		{
			return CheckPassword("CheckDeviceSettingsAdministratorLockSettingsPassword", host, user, password, domain, printerName, "LockSettingsPassword", lockSettingsPassword);
		}

		private HostResult CheckPassword(string call, string host, string user, string password, string domain, string printerName, string valueName, string given)
		{
			string stored;
			int error = Network.GetPrinterData(host, user, password, domain, printerName, valueName, out stored);
			if (error == Win32Error.FILE_NOT_FOUND || (error == Win32Error.SUCCESS && (stored == "" || stored == given)))
			{
				error = Win32Error.SUCCESS;
			}
			else if (error == Win32Error.SUCCESS)
			{
				// ERROR_INVALID_PASSWORD
				error = 86;
			}
			return Result(call, host, error);
		}

		private HostResult IsValueOn(string call, string host, string user, string password, string domain, string printerName, string valueName)
		{
			string value;
			int error = Network.GetPrinterData(host, user, password, domain, printerName, valueName, out value);
			// A value the queue never had is off, and no error.
			if (error == Win32Error.FILE_NOT_FOUND)
			{
				error = Win32Error.SUCCESS;
			}
			HostResult result = Result(call, host, error);
			result.Status = error == Win32Error.SUCCESS && value == "1";
			return result;
		}

		private static void Fill(PrinterObject printerObject, RemotePrinter printer, List<RemoteDriver> drivers)
		{
			printerObject.PrinterName = printer.Name;
			printerObject.DriverName = printer.DriverName;
			printerObject.PortName = printer.PortName;
			printerObject.ShareName = printer.ShareName;
			printerObject.Comment = printer.Comment;
			printerObject.Default = printer.Default;
			RemoteDriver driver = drivers.Find(delegate(RemoteDriver d) { return string.Equals(d.Name, printer.DriverName, StringComparison.OrdinalIgnoreCase); });
			printerObject.DisplayVersion = driver == null ? "" : driver.Version;
		}

		private static string EnvironmentName(EEnvironment environment)
		{
			switch (environment)
			{
				case EEnvironment.x86:
					return RemoteHost.ENV_X86;
				case EEnvironment.x64:
					return RemoteHost.ENV_X64;
				case EEnvironment.none:
					return RemoteHost.ENV_ALL;
				default:
					return null;
			}
		}

		private static EDriverCategory ParseCategory(string category)
		{
			if (!string.IsNullOrEmpty(category) && Enum.IsDefined(typeof(EDriverCategory), category))
			{
				return (EDriverCategory) Enum.Parse(typeof(EDriverCategory), category);
			}
			return EDriverCategory.UNKNOWN;
		}

		#endregion

		#region INF and MDX files

		/// <summary>
		/// The environment of the driver INF, from the decorations of its [Manufacturer] models
		/// (NTx86 or none: x86, NTamd64: x64, both: none); Unknown when the file is no driver INF.
		/// </summary>
		public EEnvironment GetInfDriverType(string infPath)
		{
			InfFile inf = ReadDriverInf(infPath);
			if (inf == null)
			{
				return EEnvironment.Unknown;
			}
			bool x86 = false;
			bool x64 = false;
			foreach (KeyValuePair<string, string> manufacturer in inf.Section("Manufacturer"))
			{
				List<string> fields = InfFile.Fields(manufacturer.Value);
				if (fields.Count == 1)
				{
					x86 = true;
				}
				for (int i = 1; i < fields.Count; i++)
				{
					if (fields[i].StartsWith("NTamd64", StringComparison.OrdinalIgnoreCase))
					{
						x64 = true;
					}
					else if (fields[i].StartsWith("NTx86", StringComparison.OrdinalIgnoreCase) || fields[i].Equals("NT", StringComparison.OrdinalIgnoreCase) || fields[i].StartsWith("NT.", StringComparison.OrdinalIgnoreCase))
					{
						x86 = true;
					}
				}
			}
			if (x86 && x64)
			{
				return EEnvironment.none;
			}
			return x64 ? EEnvironment.x64 : (x86 ? EEnvironment.x86 : EEnvironment.Unknown);
		}

		/// <summary>
		/// The DriverCategory of the INF's [Version] section; UNKNOWN when it names none or the file
		/// is no driver INF.
		/// </summary>
		public EDriverCategory GetInfDriverCategory(string infPath)
		{
			InfFile inf = ReadDriverInf(infPath);
			return inf == null ? EDriverCategory.UNKNOWN : ParseCategory(InfFile.Unquote(inf.Value("Version", "DriverCategory") ?? ""));
		}

		/// <summary>
		/// The version of the INF's DriverVer (date,version), e.g. "7.2.1015.0"; empty when the file is
		/// no driver INF or has no version.
		/// </summary>
		public string GetInfVersion(string infPath)
		{
			InfFile inf = ReadDriverInf(infPath);
			string driverVer = inf == null ? null : inf.Value("Version", "DriverVer");
			if (driverVer == null)
			{
				return "";
			}
			List<string> fields = InfFile.Fields(driverVer);
			return fields.Count > 1 ? fields[1] : "";
		}

		/// <summary>
		/// Adds each model (driver name) of the INF once to the list; none when the file is no driver
		/// INF.
		/// </summary>
		public void GetInfModels(string infPath, ref ArrayList models)
		{
			if (models == null)
			{
				models = new ArrayList();
			}
			InfFile inf = ReadDriverInf(infPath);
			if (inf == null)
			{
				return;
			}
			foreach (KeyValuePair<string, string> model in ModelLines(inf))
			{
				string name = InfFile.Unquote(model.Key);
				if (name.Length > 0 && !models.Contains(name))
				{
					models.Add(name);
				}
			}
		}

		/// <summary>
		/// The first manufacturer the INF names; empty when the file is no driver INF.
		/// </summary>
		public string GetManufacturer(string infPath)
		{
			InfFile inf = ReadDriverInf(infPath);
			if (inf == null)
			{
				return "";
			}
			List<KeyValuePair<string, string>> manufacturers = inf.Section("Manufacturer");
			return manufacturers.Count == 0 ? "" : InfFile.Unquote(manufacturers[0].Key);
		}

		/// <summary>
		/// True for the name of a universal printer driver (a name with the word UPD or Universal).
		/// </summary>
		public bool IsUPD(string driverName)
		{
			if (driverName == null)
			{
				return false;
			}
			foreach (string word in driverName.Split(' ', '-', '_', '(', ')'))
			{
				if (word.Equals("UPD", StringComparison.OrdinalIgnoreCase) || word.Equals("Universal", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public int GetKxModelPdfVersion(string infPath, string model)
		{
			return ModelNumber(infPath, model, "PdfVersion");
		}

		public bool IsKxModelSnmpSupport(string infPath, string model)
		{
			return ModelNumber(infPath, model, "Snmp") == 1;
		}

		public bool IsKxModelJapanese(string infPath, string model)
		{
			return ModelNumber(infPath, model, "Japanese") == 1;
		}

		public bool IsKxModelColor(string infPath, string model)
		{
			return ModelNumber(infPath, model, "Color") == 1;
		}

		public bool IsModelSupportUserLogin(string infPath, string model)
		{
			return ModelNumber(infPath, model, "UserLogin") == 1;
		}

		public bool IsModelSupportJobAccountAndPanel(string infPath, string model)
		{
			return ModelNumber(infPath, model, "JobAccountAndPanel") == 1;
		}

		public bool IsModelGrayCheckCass1(string infPath, string model)
		{
			return ModelNumber(infPath, model, "GrayCheckCass1") == 1;
		}

		public bool IsModelDisableReverseOrder(string infPath, string model)
		{
			return ModelNumber(infPath, model, "DisableReverseOrder") == 1;
		}

		public bool IsModelFrontPanel(string infPath, string model)
		{
			return ModelNumber(infPath, model, "FrontPanel") == 1;
		}

		public bool IsModelJobEmailNotification(string infPath, string model)
		{
			return ModelNumber(infPath, model, "JobEmailNotification") == 1;
		}

		public int GetModelUserLoginIDLength(string infPath, string model)
		{
			return ModelNumber(infPath, model, "UserLoginIDLength");
		}

		public int GetModelExtUserLogin(string infPath, string model)
		{
			return ModelNumber(infPath, model, "ExtUserLogin");
		}

		public int GetModelMaxUserName(string infPath, string model)
		{
			return ModelNumber(infPath, model, "MaxUserName");
		}

		/// <summary>
		/// The options the model can have installed: the lines of the section that the model's
		/// install section names under DeviceOptions (ID = name, the requirement and the conflict
		/// bit masks, bit 0 for the section's first line); none when the INF, the model or the
		/// section is not there.
		/// </summary>
		public List<DeviceOption> GetModelDeviceOptions(string infPath, string model)
		{
			List<DeviceOption> options = new List<DeviceOption>();
			InfFile inf = ReadDriverInf(infPath);
			string section = inf == null ? null : ModelValue(inf, model, "DeviceOptions");
			if (section == null)
			{
				return options;
			}
			foreach (KeyValuePair<string, string> line in inf.Section(InfFile.Unquote(section)))
			{
				List<string> fields = InfFile.Fields(line.Value);
				DeviceOption option = new DeviceOption();
				option.ID = line.Key;
				option.Name = fields[0];
				option.Requirement = fields.Count > 1 ? ToNumber(fields[1]) : 0;
				option.Confliction = fields.Count > 2 ? ToNumber(fields[2]) : 0;
				options.Add(option);
			}
			return options;
		}

		public int GetMdxPdfVersion(string mdxPath)
		{
			return MdxNumber(mdxPath, "PdfVersion");
		}

		public bool IsMdxSnmpSupport(string mdxPath)
		{
			return MdxNumber(mdxPath, "Snmp") == 1;
		}

		public bool IsMdxJapanese(string mdxPath)
		{
			return MdxNumber(mdxPath, "Japanese") == 1;
		}

		public bool IsMdxColor(string mdxPath)
		{
			return MdxNumber(mdxPath, "Color") == 1;
		}

		public bool IsMdxSupportUserLogin(string mdxPath)
		{
			return MdxNumber(mdxPath, "UserLogin") == 1;
		}

		public bool IsMdxSupportJobAccountAndPanel(string mdxPath)
		{
			return MdxNumber(mdxPath, "JobAccountAndPanel") == 1;
		}

		public bool IsMdxGrayCheckCass1(string mdxPath)
		{
			return MdxNumber(mdxPath, "GrayCheckCass1") == 1;
		}

		public bool IsMdxDisableReverseOrder(string mdxPath)
		{
			return MdxNumber(mdxPath, "DisableReverseOrder") == 1;
		}

		public bool IsMdxFrontPanel(string mdxPath)
		{
			return MdxNumber(mdxPath, "FrontPanel") == 1;
		}

		public bool IsMdxJobEmailNotification(string mdxPath)
		{
			return MdxNumber(mdxPath, "JobEmailNotification") == 1;
		}

		public int GetMdxUserLoginIDLength(string mdxPath)
		{
			return MdxNumber(mdxPath, "UserLoginIDLength");
		}

		public int GetMdxExtUserLogin(string mdxPath)
		{
			return MdxNumber(mdxPath, "ExtUserLogin");
		}

		public int GetMdxMaxUserName(string mdxPath)
		{
			return MdxNumber(mdxPath, "MaxUserName");
		}

		private InfFile ReadDriverInf(string infPath)
		{
			InfFile inf = string.IsNullOrEmpty(infPath) ? null : InfFile.Read(infPath);
			if (inf == null || !inf.IsPrinterDriverInf)
			{
				logger.Debug("HostController: not a printer driver INF: " + infPath);
				return null;
			}
			return inf;
		}

		/// <summary>
		/// The lines of every models section the [Manufacturer] section names, with its decorations.
		/// </summary>
		private static List<KeyValuePair<string, string>> ModelLines(InfFile inf)
		{
			List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> manufacturer in inf.Section("Manufacturer"))
			{
				List<string> fields = InfFile.Fields(manufacturer.Value);
				if (fields.Count == 1)
				{
					lines.AddRange(inf.Section(fields[0]));
				}
				for (int i = 1; i < fields.Count; i++)
				{
					lines.AddRange(inf.Section(fields[0] + "." + fields[i]));
				}
			}
			return lines;
		}

		/// <summary>
		/// A number of the model's install section (a flag is 1 when set); 0 when the INF or the model
		/// or the key is not there.
		/// </summary>
		private int ModelNumber(string infPath, string model, string key)
		{
			InfFile inf = ReadDriverInf(infPath);
			return inf == null ? 0 : ToNumber(ModelValue(inf, model, key));
		}

		/// <summary>
		/// A value of the model's install section; null when the model or the key is not there.
		/// </summary>
		private static string ModelValue(InfFile inf, string model, string key)
		{
			foreach (KeyValuePair<string, string> line in ModelLines(inf))
			{
				if (string.Equals(InfFile.Unquote(line.Key), model, StringComparison.OrdinalIgnoreCase))
				{
					return inf.Value(InfFile.Fields(line.Value)[0], key);
				}
			}
			return null;
		}

		/// <summary>
		/// A number of the MDX file's Model element (a flag is 1 when set); 0 when the file or the
		/// attribute is not there.
		/// </summary>
		private int MdxNumber(string mdxPath, string key)
		{
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(mdxPath);
				return document.DocumentElement.Name == "Model" ? ToNumber(document.DocumentElement.GetAttribute(key)) : 0;
			}
			catch (Exception e)
			{
				logger.Debug("HostController: not a model description file: " + mdxPath, e);
				return 0;
			}
		}

		private static int ToNumber(string value)
		{
			int number;
			return value != null && int.TryParse(InfFile.Unquote(value), out number) ? number : 0;
		}

		#endregion
	}
}
