using System;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// One host of the inventory, as polled and as stored in the host table.
	/// BitType is "32" or "64"; Status is HostDataConstant.STATUS_CONNECTED or STATUS_NOT_CONNECTED.
	/// </summary>
	public class HostValue
	{
		public string HostName { get; set; } = "";
		public string IpAddress { get; set; } = "";
		public string OsInfo { get; set; } = "";
		public string BitType { get; set; } = "";
		public string MacAddress { get; set; } = "";
		public string Status { get; set; } = "";
		public int Memory { get; set; }

		public bool IsConnected
		{
			get { return Status == HostDataConstant.STATUS_CONNECTED; }
		}
	}
}
