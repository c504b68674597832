using System;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// One printer driver installed on a host. Category is the driver's EDriverCategory as an int.
	/// </summary>
	public class DriverValue
	{
		public string HostName { get; set; } = "";
		public string DriverName { get; set; } = "";
		public string DriverVersion { get; set; } = "";
		public int Category { get; set; }
	}
}
