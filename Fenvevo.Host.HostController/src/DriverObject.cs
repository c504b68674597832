using System.Collections.Generic;

namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// A printer driver installed on a host.
	/// </summary>
	public class DriverObject
	{
		public string DriverName { get; set; } = "";
		/// <summary>
		/// The four-part version, e.g. "7.2.1015.0".
		/// </summary>
		public string Version { get; set; } = "";
		public string DisplayVersion { get; set; } = "";
		public HostController.EDriverCategory DriverCategory { get; set; } = HostController.EDriverCategory.UNKNOWN;
		public string Manufacturer { get; set; } = "";
	}

	/// <summary>
	/// An installed driver as the installation wizard checks it, with its manufacturer.
	/// </summary>
	public class PrinterInfoObject : DriverObject
	{
	}

	public class DriverList : List<DriverObject>
	{
	}

	/// <summary>
	/// A print queue of a host. DisplayVersion is the version of its driver.
	/// </summary>
	public class PrinterObject
	{
		public string PrinterName { get; set; } = "";
		public string DriverName { get; set; } = "";
		public string DisplayVersion { get; set; } = "";
		public string PortName { get; set; } = "";
		public string Comment { get; set; } = "";
		public string ShareName { get; set; } = "";
		public bool Default { get; set; }
	}

	public class PrinterList : List<PrinterObject>
	{
	}
}
