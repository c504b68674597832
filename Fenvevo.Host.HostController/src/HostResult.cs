namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// The answer of a remote call: Status tells whether it succeeded (for the Is... calls, whether
	/// the thing asked about is so), LastErrorCode is the Win32 error code (0 on success).
	/// </summary>
	public class HostResult
	{
		public bool Status { get; set; }
		public int LastErrorCode { get; set; }
	}

	/// <summary>
	/// A host's system information, filled in place by GetSystemInfo. ipAddress goes in with the
	/// address polled before and comes back with the host's address. sOsType is the system type
	/// ("x64-based PC", "X86-based PC"); memory is in MB.
	/// </summary>
	public class OSINFO
	{
		public string sHostName = "";
		public string ipAddress = "";
		public string osInfo = "";
		public string osServicePack = "";
		public string macAddress = "";
		public string sOsType = "";
		public ulong memory;
	}
}
