// Stand-in for the remote Windows hosts that HostController reaches over the network: each PC's print
// spooler (drivers, ports, queues and their settings), its system information and its accounts. The
// hosts come from an XML data file and the calls change them in memory, for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RemoteHosts
{
	/// <summary>
	/// The Win32 error codes the hosts answer with.
	/// </summary>
	public static class Win32Error
	{
		public const int SUCCESS = 0;
		public const int FILE_NOT_FOUND = 2;
		public const int ACCESS_DENIED = 5;
		public const int ALREADY_EXISTS = 183;
		public const int INVALID_SHARENAME = 1215;
		public const int RPC_S_SERVER_UNAVAILABLE = 1722;
		public const int UNKNOWN_PORT = 1796;
		public const int UNKNOWN_PRINTER_DRIVER = 1797;
		public const int INVALID_PRINTER_NAME = 1801;
		public const int PRINTER_ALREADY_EXISTS = 1802;
		public const int INVALID_ENVIRONMENT = 1805;
		public const int PRINTER_DRIVER_IN_USE = 3001;
	}

	/// <summary>
	/// The fields of a queue that SetPrinter changes.
	/// </summary>
	public enum PrinterField
	{
		Name,
		Port,
		Share,
		Comment,
		Default
	}

	public class RemoteDriver
	{
		public string Name { get; internal set; }
		public string Version { get; internal set; }
		/// <summary>
		/// "Windows NT x86" or "Windows x64".
		/// </summary>
		public string Environment { get; internal set; }
		/// <summary>
		/// The driver's category name, as the driver's own files state it.
		/// </summary>
		public string Category { get; internal set; }
		public string Manufacturer { get; internal set; }
	}

	public class RemotePrinter
	{
		internal Dictionary<string, string> data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public string Name { get; internal set; }
		public string DriverName { get; internal set; }
		public string PortName { get; internal set; }
		public string ShareName { get; internal set; }
		public string Comment { get; internal set; }
		public bool Default { get; internal set; }

		internal RemotePrinter Copy()
		{
			return (RemotePrinter) MemberwiseClone();
		}
	}

	public class RemoteHost
	{
		public const string ENV_X86 = "Windows NT x86";
		public const string ENV_X64 = "Windows x64";
		/// <summary>
		/// Asks EnumDrivers for the drivers of every environment.
		/// </summary>
		public const string ENV_ALL = "all";

		internal List<string[]> accounts = new List<string[]>();
		internal Dictionary<string, string> ports = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		internal List<RemoteDriver> drivers = new List<RemoteDriver>();
		internal List<RemotePrinter> printers = new List<RemotePrinter>();

		public string Name { get; internal set; }
		public string IpAddress { get; internal set; }
		public string OsName { get; internal set; }
		public string ServicePack { get; internal set; }
		/// <summary>
		/// The system type as Windows reports it, "x64-based PC" or "X86-based PC".
		/// </summary>
		public string SystemType { get; internal set; }
		public int MemoryMB { get; internal set; }
		public string MacAddress { get; internal set; }
		public bool RemoteAccess { get; internal set; }

		/// <summary>
		/// The host's own driver environment, what a call without one means.
		/// </summary>
		public string Environment
		{
			get { return SystemType.Contains("64") ? ENV_X64 : ENV_X86; }
		}

		internal RemotePrinter FindPrinter(string name)
		{
			return printers.Find(delegate(RemotePrinter p) { return string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase); });
		}

		internal RemoteDriver FindDriver(string name, string environment)
		{
			return drivers.Find(delegate(RemoteDriver d) { return string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase) && d.Environment == environment; });
		}
	}

	/// <summary>
	/// The hosts of the data file that FENVEVO_REMOTE_HOSTS names (by default RemoteHosts.xml beside
	/// this assembly). Every call takes the host (name or IP address) and the account (user, password,
	/// domain) and returns a Win32 error code. An unknown host, or one whose remote access is off,
	/// does not answer (RPC_S_SERVER_UNAVAILABLE); a wrong account is denied (ACCESS_DENIED); reading
	/// needs a valid account, system information and every change need an administrator.
	/// </summary>
	public class RemoteHostNetwork
	{
		public const string DataFileSetting = "FENVEVO_REMOTE_HOSTS";

		private static RemoteHostNetwork instance;
		private static readonly object instanceLock = new object();

		private readonly string dataFile;
		private readonly List<RemoteHost> hosts = new List<RemoteHost>();

		public static string DataFile
		{
			get
			{
				string file = System.Environment.GetEnvironmentVariable(DataFileSetting);
				if (string.IsNullOrEmpty(file))
				{
					file = Path.Combine(Path.GetDirectoryName(typeof(RemoteHostNetwork).Assembly.Location), "RemoteHosts.xml");
				}
				return Path.GetFullPath(file);
			}
		}

		/// <summary>
		/// The network of the data file the setting names; it is read again when the setting names
		/// another file.
		/// </summary>
		public static RemoteHostNetwork Instance
		{
			get
			{
				string file = DataFile;
				lock (instanceLock)
				{
					if (instance == null || instance.dataFile != file)
					{
						instance = new RemoteHostNetwork(file);
					}
					return instance;
				}
			}
		}

		private RemoteHostNetwork(string file)
		{
			dataFile = file;
			if (!File.Exists(file))
			{
				return;
			}
			XmlDocument document = new XmlDocument();
			document.Load(file);
			foreach (XmlElement e in document.DocumentElement.SelectNodes("Host"))
			{
				RemoteHost host = new RemoteHost();
				host.Name = e.GetAttribute("name");
				host.IpAddress = e.GetAttribute("ip");
				if (!host.IpAddress.StartsWith("127."))
				{
					throw new InvalidDataException("Host addresses must be on 127.0.0.0/8: " + host.IpAddress);
				}
				host.OsName = e.GetAttribute("os");
				host.ServicePack = e.GetAttribute("servicePack");
				host.SystemType = e.GetAttribute("systemType");
				host.MemoryMB = int.Parse(e.GetAttribute("memoryMB"));
				host.MacAddress = e.GetAttribute("mac");
				host.RemoteAccess = e.GetAttribute("remoteAccess") != "false";
				// Every Windows host has its local ports.
				host.ports["LPT1:"] = "";
				host.ports["COM1:"] = "";
				host.ports["FILE:"] = "";
				foreach (XmlElement a in e.SelectNodes("Account"))
				{
					host.accounts.Add(new string[] { a.GetAttribute("user"), a.GetAttribute("password"), a.GetAttribute("domain"), a.GetAttribute("admin") });
				}
				foreach (XmlElement p in e.SelectNodes("Port"))
				{
					host.ports[p.GetAttribute("name")] = p.GetAttribute("address");
				}
				foreach (XmlElement d in e.SelectNodes("Driver"))
				{
					RemoteDriver driver = new RemoteDriver();
					driver.Name = d.GetAttribute("name");
					driver.Version = d.GetAttribute("version");
					driver.Environment = d.HasAttribute("environment") ? d.GetAttribute("environment") : host.Environment;
					driver.Category = d.GetAttribute("category");
					driver.Manufacturer = d.GetAttribute("manufacturer");
					host.drivers.Add(driver);
				}
				foreach (XmlElement q in e.SelectNodes("Queue"))
				{
					RemotePrinter printer = new RemotePrinter();
					printer.Name = q.GetAttribute("name");
					printer.DriverName = q.GetAttribute("driver");
					printer.PortName = q.GetAttribute("port");
					printer.ShareName = q.GetAttribute("share");
					printer.Comment = q.GetAttribute("comment");
					printer.Default = q.GetAttribute("default") == "true";
					foreach (XmlElement s in q.SelectNodes("Setting"))
					{
						printer.data[s.GetAttribute("name")] = s.GetAttribute("value");
					}
					host.printers.Add(printer);
				}
				hosts.Add(host);
			}
		}

		/// <summary>
		/// The host with this name (any case) or IP address; null when the data has none.
		/// </summary>
		public RemoteHost FindHost(string nameOrAddress)
		{
			lock (hosts)
			{
				return hosts.Find(delegate(RemoteHost h) { return string.Equals(h.Name, nameOrAddress, StringComparison.OrdinalIgnoreCase) || h.IpAddress == nameOrAddress; });
			}
		}

		private int Open(string hostName, string user, string password, string domain, bool administer, out RemoteHost host)
		{
			host = FindHost(hostName);
			if (host == null || !host.RemoteAccess)
			{
				host = null;
				return Win32Error.RPC_S_SERVER_UNAVAILABLE;
			}
			foreach (string[] account in host.accounts)
			{
				if (string.Equals(account[0], user, StringComparison.OrdinalIgnoreCase) && account[1] == (password ?? "") && string.Equals(account[2], domain ?? "", StringComparison.OrdinalIgnoreCase))
				{
					if (administer && account[3] != "true")
					{
						break;
					}
					return Win32Error.SUCCESS;
				}
			}
			host = null;
			return Win32Error.ACCESS_DENIED;
		}

		/// <summary>
		/// Opens the host's print server with the account, as a remote spooler call does first.
		/// </summary>
		public int OpenServer(string host, string user, string password, string domain)
		{
			RemoteHost h;
			return Open(host, user, password, domain, false, out h);
		}

		/// <summary>
		/// SUCCESS when the account is an administrator of the host.
		/// </summary>
		public int CheckAdministrator(string host, string user, string password, string domain)
		{
			RemoteHost h;
			return Open(host, user, password, domain, true, out h);
		}

		public int GetSystemInfo(string host, string user, string password, string domain, out RemoteHost info)
		{
			return Open(host, user, password, domain, true, out info);
		}

		/// <summary>
		/// The drivers of one environment; null means the host's own, ENV_ALL every one.
		/// </summary>
		public int EnumDrivers(string host, string user, string password, string domain, string environment, out List<RemoteDriver> drivers)
		{
			drivers = new List<RemoteDriver>();
			RemoteHost h;
			int result = Open(host, user, password, domain, false, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			environment = environment ?? h.Environment;
			if (environment != RemoteHost.ENV_ALL && environment != RemoteHost.ENV_X86 && environment != RemoteHost.ENV_X64)
			{
				return Win32Error.INVALID_ENVIRONMENT;
			}
			lock (h)
			{
				foreach (RemoteDriver driver in h.drivers)
				{
					if (environment == RemoteHost.ENV_ALL || driver.Environment == environment)
					{
						drivers.Add(driver);
					}
				}
			}
			return Win32Error.SUCCESS;
		}

		public int EnumPrinters(string host, string user, string password, string domain, out List<RemotePrinter> printers)
		{
			printers = new List<RemotePrinter>();
			RemoteHost h;
			int result = Open(host, user, password, domain, false, out h);
			if (result == Win32Error.SUCCESS)
			{
				lock (h)
				{
					foreach (RemotePrinter printer in h.printers)
					{
						printers.Add(printer.Copy());
					}
				}
			}
			return result;
		}

		public int GetPrinter(string host, string user, string password, string domain, string printerName, out RemotePrinter printer)
		{
			printer = null;
			RemoteHost h;
			int result = Open(host, user, password, domain, false, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				RemotePrinter found = h.FindPrinter(printerName);
				if (found == null)
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				printer = found.Copy();
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// A value the queue's driver keeps (plug-ins, status monitor, device settings...);
		/// FILE_NOT_FOUND when the queue has no such value.
		/// </summary>
		public int GetPrinterData(string host, string user, string password, string domain, string printerName, string valueName, out string value)
		{
			value = null;
			RemoteHost h;
			int result = Open(host, user, password, domain, false, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				RemotePrinter printer = h.FindPrinter(printerName);
				if (printer == null)
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				return printer.data.TryGetValue(valueName, out value) ? Win32Error.SUCCESS : Win32Error.FILE_NOT_FOUND;
			}
		}

		public int SetPrinterData(string host, string user, string password, string domain, string printerName, string valueName, string value)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				RemotePrinter printer = h.FindPrinter(printerName);
				if (printer == null)
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				printer.data[valueName] = value;
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// Installs a driver for an environment (null: the host's own); one already installed under
		/// the name is replaced, as an upgrade.
		/// </summary>
		public int AddDriver(string host, string user, string password, string domain, string driverName, string environment, string version, string category, string manufacturer)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			environment = environment ?? h.Environment;
			if (environment != RemoteHost.ENV_X86 && environment != RemoteHost.ENV_X64)
			{
				return Win32Error.INVALID_ENVIRONMENT;
			}
			lock (h)
			{
				RemoteDriver driver = h.FindDriver(driverName, environment);
				if (driver == null)
				{
					driver = new RemoteDriver();
					driver.Name = driverName;
					driver.Environment = environment;
					h.drivers.Add(driver);
				}
				driver.Version = version;
				driver.Category = category;
				driver.Manufacturer = manufacturer;
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// Removes a driver of an environment (null: the host's own); a driver of the host's own
		/// environment that a queue uses stays.
		/// </summary>
		public int DeleteDriver(string host, string user, string password, string domain, string driverName, string environment)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			environment = environment ?? h.Environment;
			lock (h)
			{
				RemoteDriver driver = h.FindDriver(driverName, environment);
				if (driver == null)
				{
					return Win32Error.UNKNOWN_PRINTER_DRIVER;
				}
				if (environment == h.Environment && h.printers.Exists(delegate(RemotePrinter p) { return string.Equals(p.DriverName, driverName, StringComparison.OrdinalIgnoreCase); }))
				{
					return Win32Error.PRINTER_DRIVER_IN_USE;
				}
				h.drivers.Remove(driver);
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// Adds a port: a standard TCP/IP port to the address, or a local port when it is empty.
		/// </summary>
		public int AddPort(string host, string user, string password, string domain, string portName, string address)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				if (h.ports.ContainsKey(portName))
				{
					return Win32Error.ALREADY_EXISTS;
				}
				h.ports[portName] = address ?? "";
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// Adds a queue with a driver of the host's own environment on an existing port.
		/// </summary>
		public int AddPrinter(string host, string user, string password, string domain, string printerName, string driverName, string portName)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				if (!IsValidPrinterName(printerName))
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				if (h.FindPrinter(printerName) != null)
				{
					return Win32Error.PRINTER_ALREADY_EXISTS;
				}
				if (h.FindDriver(driverName, h.Environment) == null)
				{
					return Win32Error.UNKNOWN_PRINTER_DRIVER;
				}
				if (portName == null || !h.ports.ContainsKey(portName))
				{
					return Win32Error.UNKNOWN_PORT;
				}
				RemotePrinter printer = new RemotePrinter();
				printer.Name = printerName;
				printer.DriverName = h.FindDriver(driverName, h.Environment).Name;
				printer.PortName = portName;
				printer.ShareName = "";
				printer.Comment = "";
				h.printers.Add(printer);
				return Win32Error.SUCCESS;
			}
		}

		/// <summary>
		/// Changes one field of a queue: its name, port, share name (empty: not shared), comment, or
		/// makes it the default queue (the value is not used).
		/// </summary>
		public int SetPrinter(string host, string user, string password, string domain, string printerName, PrinterField field, string value)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				RemotePrinter printer = h.FindPrinter(printerName);
				if (printer == null)
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				value = value ?? "";
				switch (field)
				{
					case PrinterField.Name:
						if (!IsValidPrinterName(value))
						{
							return Win32Error.INVALID_PRINTER_NAME;
						}
						RemotePrinter other = h.FindPrinter(value);
						if (other != null && other != printer)
						{
							return Win32Error.PRINTER_ALREADY_EXISTS;
						}
						printer.Name = value;
						break;
					case PrinterField.Port:
						if (!h.ports.ContainsKey(value))
						{
							return Win32Error.UNKNOWN_PORT;
						}
						printer.PortName = value;
						break;
					case PrinterField.Share:
						if (value.Length > 80 || value.IndexOfAny(new char[] { '\\', '/', ',' }) >= 0 || (value.Length > 0 && h.printers.Exists(delegate(RemotePrinter p) { return p != printer && string.Equals(p.ShareName, value, StringComparison.OrdinalIgnoreCase); })))
						{
							return Win32Error.INVALID_SHARENAME;
						}
						printer.ShareName = value;
						break;
					case PrinterField.Comment:
						printer.Comment = value;
						break;
					case PrinterField.Default:
						foreach (RemotePrinter p in h.printers)
						{
							p.Default = p == printer;
						}
						break;
				}
				return Win32Error.SUCCESS;
			}
		}

		public int DeletePrinter(string host, string user, string password, string domain, string printerName)
		{
			RemoteHost h;
			int result = Open(host, user, password, domain, true, out h);
			if (result != Win32Error.SUCCESS)
			{
				return result;
			}
			lock (h)
			{
				RemotePrinter printer = h.FindPrinter(printerName);
				if (printer == null)
				{
					return Win32Error.INVALID_PRINTER_NAME;
				}
				h.printers.Remove(printer);
				return Win32Error.SUCCESS;
			}
		}

		private static bool IsValidPrinterName(string name)
		{
			return !string.IsNullOrEmpty(name) && name.Length <= 220 && name.IndexOfAny(new char[] { '\\', ',', '!' }) < 0;
		}
	}
}
