/*
 * Polls remote hosts on a thread pool and reports each host's state, drivers and print queues as
 * events. A caller opens a session with StartPollingSession, queues one PollingParam per host
 * through StartPolling, and listens for HOST_POLLING_RESPONSE for each host and
 * HOST_POLLING_FINISHED once the session's counted tasks drain. The shared ongoingTasks table maps
 * session ids to pending counts. StartPolling increments a count, the worker callback decrements
 * it, and StopPollingSession removes the entry, after which queued tasks for that session are
 * skipped. PollHost uses RPC support, authorization and DNS to decide whether a host is reported
 * as connected, reported as not connected, or dropped by returning null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Core.Common.ErrorHandle;
using Fenvevo.Core.Security.Protection;
using Amib.Threading;
using Fenvevo.Core.Common.Util;
using Dns = RemoteHosts.NameService;

namespace Fenvevo.Host.Services.HostPolling
{
	public class PollingManager
	{
		/// <summary>
		/// Raised once per successful poll, with the keys host, driver-list, queue-list and
		/// session.
		/// </summary>
		public const string EVENT_HOST_POLLING_RESPONSE = "HOST_POLLING_RESPONSE";
		/// <summary>
		/// Raised with the key session when a session's counted tasks reach zero.
		/// </summary>
		public const string EVENT_HOST_POLLING_FINISHED = "HOST_POLLING_FINISHED";

		private static PollingManager instance;
		
		/// <summary>
		/// Creates the shared instance on first access; the public constructor still allows
		/// separate instances, each with its own pool and table.
		/// </summary>
		public static PollingManager Instance {
			get {
				if (instance == null) {
					instance = new PollingManager();
				}
				
				return instance;
			}
		}
		
		private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");
		/// <summary>
		/// Maps a session id string to a boxed int count of counted tasks still queued or running;
		/// updates lock on the table itself.
		/// </summary>
		private System.Collections.Hashtable ongoingTasks = new System.Collections.Hashtable();
		
		private SmartThreadPool smartThreadPool = null;
		
		public PollingManager()
		{
			// SmartThreadPool arguments: an idle timeout of 60,000 ms, at most 30 worker threads
			// and at least 5.
			smartThreadPool = new SmartThreadPool(60 * 1000, 30, 5);
		}

		/// <summary>
		/// Only bumps an existing entry, so a task queued for an unknown or stopped session is not
		/// counted.
		/// </summary>
		private void IncreasePollingCount(PollingParam param)
		{
			lock (ongoingTasks) {
				if (ongoingTasks.ContainsKey(param.Session)) {
					ongoingTasks[param.Session] = (int) ongoingTasks[param.Session] + 1;
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling " + param.Session + " increase count to " + ongoingTasks[param.Session]);
					}
				}
			}
		}
		
		/// <summary>
		/// When the count falls below 1, the FINISHED event is raised while the lock is still held.
		/// For example, three counted tasks take the count 3→2→1→0, and the third completion raises
		/// it.
		/// </summary>
		private void DecreasePollingCount(PollingParam param)
		{
			lock (ongoingTasks) {
				if (ongoingTasks.ContainsKey(param.Session)) {
					ongoingTasks[param.Session] = (int) ongoingTasks[param.Session] - 1;
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling " + param.Session + " decrease count to " + ongoingTasks[param.Session]);
					}
					if ((int) ongoingTasks[param.Session] < 1) {
						GlobalEventArgs args = new GlobalEventArgs(EVENT_HOST_POLLING_FINISHED);
						args["session"] = param.Session;
						EventManagerFactory.GetEventManager().FireAsynchronizedEvent(EVENT_HOST_POLLING_FINISHED, this, args);
					}
				}
			}
		}

		/// <summary>
		/// False both for unknown sessions and for sessions whose counted tasks have all completed.
		/// </summary>
		public bool HasOngoingPolling(string session)
		{
			lock (ongoingTasks) {
				if (ongoingTasks.ContainsKey(session)) {
					int count = (int) ongoingTasks[session];
					return count > 0;
				}
			}
			return false;
		}
		public string StartPollingSession()
		{
			// The current tick count becomes the session key. Setting the entry to 0 lets later
			// increments and the callback's existence check find it, and any entry already under
			// that key is reset.
			string session = DateTime.Now.Ticks.ToString();
			
			lock (ongoingTasks) {
				ongoingTasks[session] = 0;
			}

			if (logger.IsDebugEnabled) {
				logger.Debug("HostPolling " + session + " started");
			}
			
			return session;
		}
		
		/// <summary>
		/// Removing the entry makes queued tasks for this session return without polling and turns
		/// their count updates into no-ops; no FINISHED event is raised.
		/// </summary>
		public void StopPollingSession(string session)
		{
			lock (ongoingTasks) {
				if (ongoingTasks.ContainsKey(session)) {
					ongoingTasks.Remove(session);
				}
				if (logger.IsDebugEnabled) {
					logger.Debug("HostPolling " + session + " stop");
				}
			}
		}
		
		public void StartPolling(PollingParam param)
		{
			// Only discovery, refresh and refresh-export polls are counted. Other types, such as
			// refresh-extra, instead close their whole session after one poll.
			if (param.PollingType == PollingParam.POLLING_TYPE_DISCOVERY || param.PollingType == PollingParam.POLLING_TYPE_REFRESH_EXPORT || param.PollingType == PollingParam.POLLING_TYPE_REFRESH) {
				IncreasePollingCount(param);
			}

			// The param object is handed to the pool as the work item state and read back in
			// HandleThreadPoolCallback.
			smartThreadPool.QueueWorkItem(new WorkItemCallback(this.HandleThreadPoolCallback), param);
		}
		
		/// <summary>
		/// Runs on a pool thread for one queued PollingParam. Returns "0" after raising a RESPONSE
		/// event, and "-1" when the state is not a PollingParam, the session was stopped, or
		/// PollHost produced nothing.
		/// </summary>
		public object HandleThreadPoolCallback(object state)
		{
			PollingParam param = state as PollingParam;
			if (param == null) {
				return "-1";
			}
			// A stopped session returns here before touching the count, since its entry is already
			// gone.
			if (!ongoingTasks.ContainsKey(param.Session)) {
				if (logger.IsDebugEnabled) {
					logger.Debug("HostPolling " + param.Session + " not exist, will not start");
				}
				return "-1";
			}

			PollingResponse response = null;
			// Exceptions from PollHost are logged and treated like a null response, so the count
			// below is still decremented.
			try {
				response = PollHost(param);
			} catch (Exception e) {
				logger.Warn("HostPolling fails to poll host... ", e);
			}
			
			// The decrement happens before the RESPONSE event is raised, so for the last task
			// FINISHED is raised first.
			if (param.PollingType == PollingParam.POLLING_TYPE_DISCOVERY || param.PollingType == PollingParam.POLLING_TYPE_REFRESH_EXPORT || param.PollingType == PollingParam.POLLING_TYPE_REFRESH) {
				DecreasePollingCount(param);
			} else {
				// Uncounted poll types close their session here, which also makes any other tasks
				// still queued for it skip polling.
				StopPollingSession(param.Session);
			}

			if (response == null) {
				logger.DebugFormat("PollingManager: HandleThreadPoolCallback: response == null. param.HostNameOrIP: \"{0}\"", param.HostNameOrIP);
				return "-1";
			}
			
			GlobalEventArgs args = new GlobalEventArgs(EVENT_HOST_POLLING_RESPONSE);
			args["host"] = response.HostValue;
			args["driver-list"] = response.DriverList;
			args["queue-list"] = response.QueueList;
			args["session"] = param.Session;
			EventManagerFactory.GetEventManager().FireAsynchronizedEvent(EVENT_HOST_POLLING_RESPONSE, this, args);
			return "0";
		}
		
		/// <summary>
		/// Returns a filled response, or null when the host should not be reported. There are four
		/// branches: access denied on the RPC check, RPC not supported, RPC supported and
		/// authorized, and RPC supported but not authorized. Only the authorized branch with
		/// working system info yields STATUS_CONNECTED and driver and queue lists.
		/// </summary>
		public PollingResponse PollHost(PollingParam param)
		{
			HostController.HostController ctrl = HostController.HostController.Instance;
			PollingResponse response = new PollingResponse();

			// The message contains the password and goes through LogProtector.Protect before being
			// logged.
			logger.Debug(LogProtector.Protect(string.Format("PollingManager: PollHost: param.HostNameOrIP \"{0}\", param.UserName \"{1}\", param.Password \"{2}\", param.Domain \"{3}\"", param.HostNameOrIP, param.UserName, param.Password, param.Domain)));

			HostResult rpcResult = ctrl.IsServerSupportRPC(param.HostNameOrIP, param.UserName, param.Password, param.Domain);
			
			// On access denied the host is still reported, named via DNS, unless it is excluded or
			// cannot be resolved.
			if (rpcResult.LastErrorCode == (int)ERROR_ERRORS.ERROR_ACCESS_DENIED && !rpcResult.Status) {
				logger.DebugFormat("PollingManager: PollHost: rpcResult.LastErrorCode == 5 && !rpcResult.Status. param.HostNameOrIP: \"{0}\"", param.HostNameOrIP);
				if (HostDataManager.Instance.IsHostExcluded(param.HostNameOrIP))
				{
					return null;
				}
				
				IPHostEntry hostEntry = GetHostEntry(param);
				if (hostEntry == null)
				{
					return null;
				}
				
				// The DNS name is cut to its first label, and the IP comes from GetIpAddress.
				response.HostValue.HostName = TrimHostName(hostEntry.HostName);
				response.HostValue.IpAddress = GetIpAddress(hostEntry, param);
				response.HostValue.Status = HostDataConstant.STATUS_NOT_CONNECTED;
				
				logger.DebugFormat("PollingManager: PollHost: hostname: \"{0}\"; ip: \"{1}\"", response.HostValue.HostName, response.HostValue.IpAddress);

			} else {
				if (rpcResult.Status == false) {
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling check RPC not support for " + param.HostNameOrIP);
					}
					
					// Discovery drops hosts without RPC; other types still report them under the
					// given name as not connected, with no IP set.
					if (param.PollingType == PollingParam.POLLING_TYPE_DISCOVERY) {
						return null;
					}
					
					response.HostValue.HostName = param.HostNameOrIP;
					response.HostValue.Status = HostDataConstant.STATUS_NOT_CONNECTED;
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling " + param.HostNameOrIP + " status to not connected");
					}
				} else {
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling check RPC OK for " + param.HostNameOrIP);
					}
					
					HostResult hostResult = ctrl.IsAuthorized(param.HostNameOrIP, param.UserName, param.Password, param.Domain);
					if (logger.IsDebugEnabled) {
						logger.Debug("HostPolling checked authorized for " + param.HostNameOrIP);
					}
					
					if (hostResult.Status) {
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling check authorized OK for " + param.HostNameOrIP);
						}
						
						// info.ipAddress is seeded with the previous address before GetSystemInfo
						// fills info; the host IP used later is whatever info holds after that
						// call.
						OSINFO info = new OSINFO();
						info.ipAddress = param.PreviousIPaddress;
		
						HostResult result = ctrl.GetSystemInfo(param.HostNameOrIP, param.UserName, param.Password, param.Domain, info);
						
						// When system info fails, an IP input or an excluded host is dropped, and
						// a name input is returned as not connected without drivers or queues.
						if (!result.Status) {
							logger.DebugFormat("PollingManager: PollHost: GetSystemInfo failed. param.HostNameOrIP \"{0}\"", param.HostNameOrIP);
							IPAddress temp;
							if (System.Net.IPAddress.TryParse(param.HostNameOrIP, out temp))
							{
								return null;
							}
							if (HostDataManager.Instance.IsHostExcluded(param.HostNameOrIP))
							{
								return null;
							}
							
							response.HostValue.HostName = param.HostNameOrIP;
							response.HostValue.Status = HostDataConstant.STATUS_NOT_CONNECTED;
							
							logger.DebugFormat("PollingManager: PollHost: Ends. param.HostNameOrIP: \"{0}\"", param.HostNameOrIP);
							
							return response;
						}
						
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling finished getting system info for " + param.HostNameOrIP);
						}
						
						// This exclusion check uses the name the host reported, not the input.
						if (HostDataManager.Instance.IsHostExcluded(info.sHostName))
						{
							return null;
						}
						
						response.HostValue.HostName = info.sHostName;
						response.HostValue.IpAddress = info.ipAddress;
						response.HostValue.OsInfo = info.osInfo + " " + info.osServicePack;
						response.HostValue.MacAddress = info.macAddress;
						response.HostValue.Memory = (int) info.memory;
						// ConvertBitType maps an OS type containing "86" to "32" and anything else
						// to "64".
						response.HostValue.BitType = ConvertBitType(info.sOsType);
						response.HostValue.Status = HostDataConstant.STATUS_CONNECTED;
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling got host value " + response.HostValue.HostName + " " + response.HostValue.IpAddress + " " + response.HostValue.OsInfo + " " + response.HostValue.MacAddress + " " + response.HostValue.Memory + " " + response.HostValue.BitType);
						}
						
						// A host with neither a name nor an IP is dropped.
						if (String.IsNullOrEmpty(response.HostValue.HostName) && String.IsNullOrEmpty(response.HostValue.IpAddress))
						{
							return null;
						}
						
						// polling host driver
						DriverList driverList = new DriverList();
						// A 32-bit host enumerates drivers with EEnvironment.Unknown; any other
						// host uses x64.
						if (Is32Bit(response.HostValue.BitType)) {
							ctrl.EnumDrivers(param.HostNameOrIP, param.UserName, param.Password, param.Domain, HostController.HostController.EEnvironment.Unknown, ref driverList);
						} else {
							ctrl.EnumDrivers(param.HostNameOrIP, param.UserName, param.Password, param.Domain, HostController.HostController.EEnvironment.x64, ref driverList);
						}
						
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling getting driver list... ");
						}
						
						// Holds driver names already added to response.DriverList, keeping one
						// entry per name across both the driver loop and the queue loop.
						List<string> driversHandled = new List<string>();
						
						// The first entry for a name wins, and later duplicates are skipped.
						for (int i = 0; i < driverList.Count; i++) {
							if (!driversHandled.Contains(driverList[i].DriverName)) {
								DriverValue driverValue = new DriverValue();
								driverValue.DriverName = driverList[i].DriverName;
								driverValue.DriverVersion = driverList[i].DisplayVersion;
								driverValue.HostName = info.sHostName;
								driverValue.Category = (int) driverList[i].DriverCategory;
								response.DriverList.Add(driverValue);
								driversHandled.Add(driverList[i].DriverName);
								if (logger.IsDebugEnabled) {
									logger.Debug("HostPolling got driver ... " + driverValue.DriverName + " " + driverValue.DriverVersion + " " + driverValue.HostName + " " + driverValue.Category);
								}
							}
						}
						
						// polling host queue
						PrinterList printerList = new PrinterList();
						ctrl.EnumPrinters(param.HostNameOrIP, param.UserName, param.Password, param.Domain, ref printerList);
						
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling getting queue list... ");
						}
						
						// Each printer becomes a queue, and GetPrinterInfo is called once per
						// printer to fill the port, comment, default flag and share name.
						for (int i = 0; i < printerList.Count; i++) {
							QueueValue queueValue = new QueueValue();
							queueValue.DriverName = printerList[i].DriverName;
							queueValue.HostName = info.sHostName;
							queueValue.QueueName = printerList[i].PrinterName;
							PrinterObject printerObject = new PrinterObject();
							ctrl.GetPrinterInfo(param.HostNameOrIP, param.UserName, param.Password, param.Domain, printerList[i].PrinterName, ref printerObject);
							queueValue.PortName = printerObject.PortName;
							queueValue.Comments = printerObject.Comment;
							queueValue.Default = printerObject.Default;
							queueValue.ShareName = printerObject.ShareName;
							
							// A printer whose driver was not listed by EnumDrivers adds a driver
							// entry without setting a category.
							if (!driversHandled.Contains(printerList[i].DriverName)) {
								DriverValue driverValue = new DriverValue();
								driverValue.DriverName = printerList[i].DriverName;
								driverValue.DriverVersion = printerList[i].DisplayVersion;
								driverValue.HostName = info.sHostName;
								response.DriverList.Add(driverValue);
								driversHandled.Add(printerList[i].DriverName);
							}
							
							// Plugin checks run only when the queue's driver is in
							// response.DriverList with the KX category. Three separate IsPlugInOn
							// calls set OutputPdf, SecurityPack and ColorOptimizer.
							if (IsKxDriver(response.DriverList, printerList[i].DriverName)) {
								if (ctrl.IsPlugInOn(param.HostNameOrIP, param.UserName, param.Password, param.Domain, printerList[i].PrinterName, HostController.HostController.EPLUGIN.OutputPDFPlugin).Status) {
									if (logger.IsDebugEnabled) {
										logger.Debug("HostPolling got plugin output_pdf true for " + queueValue.HostName);
									}
									queueValue.OutputPdf = true;
								}
								
								if (ctrl.IsPlugInOn(param.HostNameOrIP, param.UserName, param.Password, param.Domain, printerList[i].PrinterName, HostController.HostController.EPLUGIN.ViewerPlugin).Status) {
									if (logger.IsDebugEnabled) {
										logger.Debug("HostPolling got plugin security_package true for " + queueValue.HostName);
									}
									queueValue.SecurityPack = true;
								}
								
								if (ctrl.IsPlugInOn(param.HostNameOrIP, param.UserName, param.Password, param.Domain, printerList[i].PrinterName, HostController.HostController.EPLUGIN.ColorOptimizerPlugin).Status) {
									if (logger.IsDebugEnabled) {
										logger.Debug("HostPolling got plugin color_optimizer true for " + queueValue.HostName);
									}
									queueValue.ColorOptimizer = true;
								}
							}
							
							response.QueueList.Add(queueValue);
							
							if (logger.IsDebugEnabled) {
								logger.Debug("HostPolling got queue ... " + queueValue.QueueName + " " + queueValue.HostName + " " + queueValue.DriverName + " " + queueValue.ShareName + " " + queueValue.PortName + " " + queueValue.Comments + " " + queueValue.Default + " " + queueValue.OutputPdf + " " + queueValue.SecurityPack + " " + queueValue.ColorOptimizer);
							}
						}
					} else {
						if (logger.IsDebugEnabled) {
							logger.Debug("HostPolling check authorized false for " + param.HostNameOrIP);
						}
						
						// Not authorized: name and IP come from DNS, and the host is reported as
						// Disconnected. A name that cannot be resolved leaves hostEntry null.
						IPHostEntry hostEntry = null;
						try {
							hostEntry = Dns.GetHostEntry(param.HostNameOrIP);
						} catch (System.Net.Sockets.SocketException) {
						}
						logger.DebugFormat("PollingManager: PollHost: hostEntry.HostName: \"{0}\"", (hostEntry == null ? "hostEntry == null" : hostEntry.HostName));
						
						if (hostEntry != null) {
							IPAddress temp;
							// If DNS returned an address instead of a name, an IP input gets a
							// reverse lookup and the host is dropped if that also yields only an
							// address, while a name input replaces the resolved name.
							if (IPAddress.TryParse(hostEntry.HostName, out temp)) {
								// the name got by dns is an IP address
								if (IPAddress.TryParse(param.HostNameOrIP, out temp)) {
									// the input is an IP address, maybe it is an issue to get the name, maybe not because it is offline right now, try using the dns to resolve name again.
									hostEntry = Dns.GetHostEntry(temp);
									logger.DebugFormat("PollingManager: PollHost: hostEntry.HostName by IP address: \"{0}\"", (hostEntry == null ? "hostEntry == null" : hostEntry.HostName));
									if (hostEntry != null && IPAddress.TryParse(hostEntry.HostName, out temp)) {
										return null;
									}
								} else {
									// this is a real no hostname machine, just handle the ip
									hostEntry.HostName = param.HostNameOrIP;
								}
							}
							
				            // Only the first label of the name is kept, for example
				            // "srv01.corp.local" becomes "srv01".
				            response.HostValue.HostName = TrimHostName(hostEntry.HostName);
						} else {
							// cannot find, maybe not available
							if (param.PollingType == PollingParam.POLLING_TYPE_REFRESH) {
								response.HostValue.HostName = param.HostNameOrIP;
							} else {
								// for auto discover, just ignore it.
								return null;
							}
						}

						// An IP input is used as is. Otherwise the previous IP is kept if DNS
						// still lists it, else the first resolved address is used, and an
						// unresolved host leaves IpAddress unset.
						if (NetUtil.ValidateIpAddress(param.HostNameOrIP)) {
							response.HostValue.IpAddress = param.HostNameOrIP;
						} else {
							if (hostEntry != null) {
								bool sameIpAddress = false;
								IPAddress oldIpAddress;
								if (!string.IsNullOrEmpty(param.PreviousIPaddress) && System.Net.IPAddress.TryParse(param.PreviousIPaddress, out oldIpAddress)) {
									foreach (IPAddress ipAddress in hostEntry.AddressList) {
										if (ipAddress.Equals(oldIpAddress)) {
											response.HostValue.IpAddress = param.PreviousIPaddress;
											sameIpAddress = true;
											break;
										}
									}
								}
								if (hostEntry.AddressList.Length > 0 && !sameIpAddress) {
									response.HostValue.IpAddress = hostEntry.AddressList[0].ToString();
								}
							}
						}
						
						response.HostValue.Status = HostDataConstant.STATUS_NOT_CONNECTED;

					}
				}
			}

			logger.DebugFormat("PollingManager: PollHost: Ends. param.HostNameOrIP: \"{0}\"", param.HostNameOrIP);
			return response;
		}

		/// <summary>
		/// True when some listed driver has this exact, case-sensitive name and the KX category.
		/// </summary>
		private bool IsKxDriver(List<DriverValue> drivers, string checkedDriverName) {
			foreach (DriverValue driver in drivers) {
				if (driver.DriverName == checkedDriverName && driver.Category == (int) HostController.HostController.EDriverCategory.KX) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// An input that passes NetUtil.ValidateIpAddress is returned without checking DNS.
		/// Otherwise, a previous A with resolved [B, A] returns A, a previous C with resolved [B,
		/// A] returns B, and no addresses gives an empty string.
		/// </summary>
		private string GetIpAddress(IPHostEntry hostEntry, PollingParam param)
		{
			IPAddress ipAddress;
			if (NetUtil.ValidateIpAddress(param.HostNameOrIP)) {
				return param.HostNameOrIP;
			}
			if (hostEntry != null) {
				if (!string.IsNullOrEmpty(param.PreviousIPaddress) && System.Net.IPAddress.TryParse(param.PreviousIPaddress, out ipAddress)) {
					foreach (IPAddress addr in hostEntry.AddressList) {
						if (addr.Equals(ipAddress)) {
							return param.PreviousIPaddress;
						}
					}
				}
				if (hostEntry.AddressList.Length > 0) {
					return hostEntry.AddressList[0].ToString();
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Resolves the input through the Dns alias without catching exceptions. If the resolved
		/// name is itself an address, an IP input gets one reverse lookup and returns null if that
		/// also yields an address, while a name input has its own text put in as HostName.
		/// </summary>
		private IPHostEntry GetHostEntry(PollingParam param)
		{
			IPHostEntry hostEntry = Dns.GetHostEntry(param.HostNameOrIP);
			logger.DebugFormat("PollingManager: GetHostEntry: hostEntry.HostName: \"{0}\"", (hostEntry == null ? "hostEntry == null" : hostEntry.HostName));
			
			if (hostEntry != null) {
				IPAddress ipAddrTemp;
				if (IPAddress.TryParse(hostEntry.HostName, out ipAddrTemp)) {
					// the name got by dns is an IP address
					if (IPAddress.TryParse(param.HostNameOrIP, out ipAddrTemp)) {
						// the input is an IP address, maybe it is an issue to get the name, maybe not because it is offline right now, try using the dns to resolve name again.
						hostEntry = Dns.GetHostByAddress(ipAddrTemp);
						logger.DebugFormat("PollingManager: GetHostEntry: hostEntry.HostName by IP address: \"{0}\"", (hostEntry == null ? "hostEntry == null" : hostEntry.HostName));
						if (hostEntry != null && IPAddress.TryParse(hostEntry.HostName, out ipAddrTemp)) {
							return null;
						}
					} else {
						// this is a real no hostname machine, just handle the ip
						hostEntry.HostName = param.HostNameOrIP;
					}
				}
			}
			
			return hostEntry;
		}
		
		/// <summary>
		/// For example, "x86" gives "32" and "AMD64" gives "64".
		/// </summary>
		private string ConvertBitType(string s) {
			if (s.Contains("86")) return "32";
			return "64";
		}
		
		/// <summary>
		/// Exact, case-sensitive match against the string that ConvertBitType produces.
		/// </summary>
		private bool Is32Bit(string s) {
			return s.Equals("32");
		}
		
		/// <summary>
		/// Keeps the text before the first dot; a name without dots is returned whole.
		/// </summary>
		private string TrimHostName(string s)
		{
			int dotPos = s.IndexOf('.');
			if (dotPos > -1) {
				return s.Substring(0, dotPos);
			} else {
				return s;
			}
		}
		
		/// <summary>
		/// Stops the pool that serves all sessions of this instance.
		/// </summary>
		public void Shutdown() {
			smartThreadPool.Shutdown();
		}
	}
}
