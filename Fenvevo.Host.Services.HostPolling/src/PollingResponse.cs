/*
 * Holds one host's poll result. The constructor creates an empty HostValue and empty lists so
 * PollHost can fill them directly, and HandleThreadPoolCallback copies all three into the response
 * event.
 */
using System.Collections.Generic;

using Fenvevo.Core.Services.Messaging;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Services.HostPolling
{
	public class PollingResponse
	{
		private HostValue hostValue;
		private List<DriverValue> driverList;
		private List<QueueValue> queueList;
		
		public PollingResponse()
		{
			hostValue = new HostValue();
			driverList = new List<DriverValue>();
			queueList = new List<QueueValue>();
		}
		
		public HostValue HostValue {
			get { return hostValue; }
			set { hostValue = value; }
		}
		
		public List<DriverValue> DriverList {
			get { return driverList; }
			set { driverList = value; }
		}
		
		public List<QueueValue> QueueList {
			get { return queueList; }
			set { queueList = value; }
		}
	}
}
