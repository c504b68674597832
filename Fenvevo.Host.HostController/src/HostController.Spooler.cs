using System;
using System.IO;
using System.Xml.Serialization;
using RemoteHosts;

namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// The remote members that change a host's print spooler: drivers, ports, queues and the values
	/// a queue's driver keeps. Each takes the account (host, user, password, domain) and answers
	/// with the Win32 error code in HostResult.LastErrorCode.
	/// </summary>
	public partial class HostController
	{
		/// <summary>
		/// Installs (or, when the host has it, upgrades) a driver for an environment: x86 or x64,
		/// Unknown for the host's own.
		/// </summary>
		public HostResult AddPrinterDriver(string host, string user, string password, string domain, string driverName, EEnvironment environment, string version, EDriverCategory category, string manufacturer)
		{
			return Result("AddPrinterDriver", host, Network.AddDriver(host, user, password, domain, driverName, EnvironmentName(environment), version, category.ToString(), manufacturer));
		}

		/// <summary>
		/// Removes a driver of an environment (Unknown: the host's own); ERROR_UNKNOWN_PRINTER_DRIVER
		/// when the host has no such driver.
		/// </summary>
		public HostResult DeletePrinterDriver(string host, string user, string password, string domain, string driverName, EEnvironment environment)
		{
			return Result("DeletePrinterDriver", host, Network.DeleteDriver(host, user, password, domain, driverName, EnvironmentName(environment)));
		}

		/// <summary>
		/// Adds a standard TCP/IP port to the address, or a local port when the address is empty.
		/// </summary>
		public HostResult AddPort(string host, string user, string password, string domain, string portName, string address)
		{
			return Result("AddPort", host, Network.AddPort(host, user, password, domain, portName, address));
		}

		/// <summary>
		/// Adds a queue with an installed driver on an existing port.
		/// </summary>
		public HostResult AddPrinter(string host, string user, string password, string domain, string printerName, string driverName, string portName)
		{
			return Result("AddPrinter", host, Network.AddPrinter(host, user, password, domain, printerName, driverName, portName));
		}

		public HostResult DeletePrinter(string host, string user, string password, string domain, string printerName)
		{
			return Result("DeletePrinter", host, Network.DeletePrinter(host, user, password, domain, printerName));
		}

		public HostResult SetPrinterName(string host, string user, string password, string domain, string printerName, string newName)
		{
			return Result("SetPrinterName", host, Network.SetPrinter(host, user, password, domain, printerName, PrinterField.Name, newName));
		}

		public HostResult SetPrinterPort(string host, string user, string password, string domain, string printerName, string portName)
		{
			return Result("SetPrinterPort", host, Network.SetPrinter(host, user, password, domain, printerName, PrinterField.Port, portName));
		}

		/// <summary>
		/// Shares the queue under the name, or stops sharing it for an empty one;
		/// ERROR_INVALID_SHARENAME when another queue has the name.
		/// </summary>
		public HostResult SetPrinterShareName(string host, string user, string password, string domain, string printerName, string shareName)
		{
			return Result("SetPrinterShareName", host, Network.SetPrinter(host, user, password, domain, printerName, PrinterField.Share, shareName));
		}

		public HostResult SetPrinterComment(string host, string user, string password, string domain, string printerName, string comment)
		{
			return Result("SetPrinterComment", host, Network.SetPrinter(host, user, password, domain, printerName, PrinterField.Comment, comment));
		}

		public HostResult SetDefaultPrinter(string host, string user, string password, string domain, string printerName)
		{
			return Result("SetDefaultPrinter", host, Network.SetPrinter(host, user, password, domain, printerName, PrinterField.Default, null));
		}

		/// <summary>
		/// Sets a value the queue's driver keeps ("1" for a switch that is on).
		/// </summary>
		public HostResult SetPrinterData(string host, string user, string password, string domain, string printerName, string valueName, string value)
		{
			return Result("SetPrinterData", host, Network.SetPrinterData(host, user, password, domain, printerName, valueName, value));
		}

		/// <summary>
		/// Reads a value the queue's driver keeps; ERROR_FILE_NOT_FOUND when it has none.
		/// </summary>
		public HostResult GetPrinterData(string host, string user, string password, string domain, string printerName, string valueName, out string value)
		{
			return Result("GetPrinterData", host, Network.GetPrinterData(host, user, password, domain, printerName, valueName, out value));
		}

		/// <summary>
		/// Switches a plug-in of the queue on or off, as IsPlugInOn reads it.
		/// </summary>
		public HostResult SetPlugIn(string host, string user, string password, string domain, string printerName, EPLUGIN plugin, bool on)
		{
			string valueName = plugin == EPLUGIN.ViewerPlugin ? "Plugin.Viewer" : (plugin == EPLUGIN.ColorOptimizerPlugin ? "Plugin.ColorOptimizer" : "Plugin.OutputPDF");
			return SetPrinterData(host, user, password, domain, printerName, valueName, on ? "1" : "0");
		}

		public HostResult SetStatusMonitor(string host, string user, string password, string domain, string printerName, bool on)
		{
			return SetPrinterData(host, user, password, domain, printerName, "StatusMonitor", on ? "1" : "0");
		}

		public HostResult SetColorPageCount(string host, string user, string password, string domain, string printerName, bool on)
		{
			return SetPrinterData(host, user, password, domain, printerName, "ColorPageCount", on ? "1" : "0");
		}

		/// <summary>
		/// Stores the queue's device settings, as GetDeviceSettings reads them.
		/// </summary>
		public HostResult SetDeviceSettings(string host, string user, string password, string domain, string printerName, DeviceSettingsObject deviceSettings)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(DeviceSettingsObject)).Serialize(writer, deviceSettings);
			return SetPrinterData(host, user, password, domain, printerName, DEVICE_SETTINGS_VALUE, writer.ToString());
		}
	}
}
