/*
 * Carries one host poll request from the caller through PollingManager.StartPolling to the pool
 * callback and PollHost: the target, credentials, poll type, session id and the host's previously
 * known IP.
 */
namespace Fenvevo.Host.Services.HostPolling
{
	public class PollingParam
	{
		/// <summary>
		/// Types 1, 2 and 4 are counted toward session completion; any other type, such as 3,
		/// closes its session after one poll.
		/// </summary>
		public const int POLLING_TYPE_DISCOVERY = 1;
		public const int POLLING_TYPE_REFRESH = 2;
		public const int POLLING_TYPE_REFRESH_EXTRA = 3;
		public const int POLLING_TYPE_REFRESH_EXPORT = 4;
		
		private string hostNameOrIP;
		private string userName;
		private string password;
		private string domain;
		private int pollingType;
		private string session;
		private string previousIPaddress;

		public PollingParam ()
		{
		}
		
		public string HostNameOrIP {
			get { return hostNameOrIP; }
			set { hostNameOrIP = value; }
		}

		public string UserName {
			get { return userName; }
			set { userName = value; }
		}
		
		public string Password {
			get { return password; }
			set { password = value; }
		}
		
		public string Domain {
			get { return domain; }
			set { domain = value; }
		}
		
		public int PollingType {
			get { return pollingType; }
			set { pollingType = value; }
		}
		
		public string Session {
			get { return session; }
			set { session = value; }
		}
		
		/// <summary>
		/// Seeds GetSystemInfo, and is preferred as the host IP while DNS still lists it.
		/// </summary>
		public string PreviousIPaddress {
			get { return previousIPaddress; }
			set { previousIPaddress = value; }
		}
	}
}
