using System;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// One print queue of a host, with the plug-ins found on it.
	/// </summary>
	public class QueueValue
	{
		public string HostName { get; set; } = "";
		public string QueueName { get; set; } = "";
		public string DriverName { get; set; } = "";
		public string ShareName { get; set; } = "";
		public string PortName { get; set; } = "";
		public string Comments { get; set; } = "";
		public bool Default { get; set; }
		public bool OutputPdf { get; set; }
		public bool SecurityPack { get; set; }
		public bool ColorOptimizer { get; set; }
	}
}
