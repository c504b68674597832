// Stand-in for the name service (DNS) of the remote hosts' network: a host of the data file resolves
// to its name and address, both ways; any other name or address is asked of System.Net.Dns.
using System.Net;

namespace RemoteHosts
{
	public static class NameService
	{
		public static IPHostEntry GetHostEntry(string hostNameOrAddress)
		{
			RemoteHost host = RemoteHostNetwork.Instance.FindHost(hostNameOrAddress);
			return host == null ? Dns.GetHostEntry(hostNameOrAddress) : Entry(host);
		}

		public static IPHostEntry GetHostEntry(IPAddress address)
		{
			RemoteHost host = RemoteHostNetwork.Instance.FindHost(address.ToString());
			return host == null ? Dns.GetHostEntry(address) : Entry(host);
		}

		public static IPHostEntry GetHostByAddress(IPAddress address)
		{
			return GetHostEntry(address);
		}

		private static IPHostEntry Entry(RemoteHost host)
		{
			IPHostEntry entry = new IPHostEntry();
			entry.HostName = host.Name;
			entry.Aliases = new string[0];
			entry.AddressList = new IPAddress[] { IPAddress.Parse(host.IpAddress) };
			return entry;
		}
	}
}
