/*
 * Keeps one process-wide inventory of hosts, drivers and queues, plus a stored account for each
 * host, and starts host polling. Discovery and refresh build polling parameters for the polling
 * manager. Each response returns through the polling event and is stored under a lock, on the
 * workbench's thread when that exists. It is then saved to the workspace data file and pushed into
 * the view tables. A discovery session maps to the account it started with, so each host found
 * keeps that account. Accounts are rewritten whole to the login file on every change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using log4net;

using Fenvevo.Core.Services.Configuration;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Core.Security.Protection;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.Services.HostPolling;

namespace Fenvevo.Host.Applications.HostInfo
{
	/// <summary>
	/// The account that administers a host.
	/// </summary>
	public class HostLoginInfo
	{
		/// <summary>
		/// The fields start empty and become null only when a caller assigns null.
		/// </summary>
		private string userName = "";
		private string password = "";
		private string domain = "";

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
	}

	/// <summary>
	/// The inventory of hosts, drivers and queues: fed by the polling responses, kept in the
	/// workspace folder, shown by the host, driver and queue views. It also keeps the account of
	/// each host, protected in the workspace folder.
	/// </summary>
	public class HostInfoManager
	{
		public const string LOGIN_FILE_NAME = "HostLogin";

		/// <summary>
		/// Created on first access to Instance. Construction loads the data and the accounts and
		/// subscribes to polling responses.
		/// </summary>
		private static HostInfoManager instance;

		public static HostInfoManager Instance {
			get {
				if (instance == null) {
					instance = new HostInfoManager();
				}
				return instance;
			}
		}

		private ILog logger = LogManager.GetLogger("fenvevo.log");
		private HostInfoDataSet hostDataSet;
		private HostInfoDataSource dataSource;
		/// <summary>
		/// Host names compare case-insensitively, so "PC1" and "pc1" share one account.
		/// </summary>
		private Dictionary<string, HostLoginInfo> hostLogins = new Dictionary<string, HostLoginInfo>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Maps a discovery session id to the account used to start it. It is read when a response
		/// arrives, so the found host gets that account.
		/// </summary>
		private Dictionary<string, HostLoginInfo> sessionLogins = new Dictionary<string, HostLoginInfo>();
		/// <summary>
		/// The last search given to RefreshHostData. It is reapplied after each stored response so
		/// the host view keeps its filter.
		/// </summary>
		private string hostSearchCriteria;

		private HostInfoManager()
		{
			// The dataset is handed to HostDataManager before anything is read, so both work with
			// one dataset.
			hostDataSet = new HostInfoDataSet();
			dataSource = new HostInfoDataSource(hostDataSet);
			HostDataManager.Instance.DataSet = hostDataSet;
			// A null search lists every host.
			dataSource.RefreshHostData(null);
			LoadLogins();

			// Subscribed last, so no response is handled before the tables and accounts are in
			// place.
			EventManagerFactory.GetEventManager().AddHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, new GlobalEventHandler(HandlePollingResponse));
		}

		public HostManagerView HostView { get; set; }
		public QueueManagerView QueueView { get; set; }
		public DriverManagerView DriverView { get; set; }

		/// <summary>
		/// Raised on the workbench's thread after a response has been stored.
		/// </summary>
		public event EventHandler InventoryChanged;

		public DataTable GetHostViewData()
		{
			return dataSource.GetHostViewData();
		}

		public DataTable GetQueueViewData()
		{
			return dataSource.GetQueueViewData();
		}

		public DataTable GetDriverViewData()
		{
			return dataSource.GetDriverViewData();
		}

		/// <summary>
		/// Lists the hosts that match the search (all hosts for an empty one).
		/// </summary>
		public void RefreshHostData(string searchCriteria)
		{
			hostSearchCriteria = searchCriteria;
			dataSource.RefreshHostData(searchCriteria);
		}

		#region Hosts, drivers and queues

		public List<HostValue> GetAllHosts()
		{
			return ToHosts(ColumnValues(hostDataSet.HostTable, HostDataConstant.COL_HOST_NAME));
		}

		public List<DriverValue> GetAllDrivers()
		{
			List<DriverValue> drivers = new List<DriverValue>();
			foreach (DataRow row in hostDataSet.DriverTable.Select())
				drivers.Add(HostDataManager.Instance.GetDriverById((string) row[HostDataConstant.COL_DRIVER_NAME], (string) row[HostDataConstant.COL_HOST_NAME]));
			return drivers;
		}

		public List<QueueValue> GetAllQueues()
		{
			List<QueueValue> queues = new List<QueueValue>();
			foreach (DataRow row in hostDataSet.QueueTable.Select())
				queues.Add(ToQueue(row));
			return queues;
		}

		/// <summary>
		/// The hosts selected in the host view.
		/// </summary>
		public List<HostValue> GetSelectedHosts()
		{
			return ToHosts(SelectedIds(HostView));
		}

		/// <summary>
		/// The drivers selected in the driver view.
		/// </summary>
		public List<DriverValue> GetSelectedDrivers()
		{
			List<DriverValue> drivers = new List<DriverValue>();
			foreach (string id in SelectedIds(DriverView)) {
				// An id is split on the key separator into driver and host name. Drivers no longer
				// known are skipped.
				string[] key = id.Split(HostDataConstant.CHAR_KEY_SEPARATOR);
				DriverValue driver = HostDataManager.Instance.GetDriverById(key[0], key[1]);
				if (driver != null)
					drivers.Add(driver);
			}
			return drivers;
		}

		/// <summary>
		/// The queues selected in the queue view.
		/// </summary>
		public List<QueueValue> GetSelectedQueues()
		{
			List<QueueValue> queues = new List<QueueValue>();
			foreach (string id in SelectedIds(QueueView)) {
				string[] key = id.Split(HostDataConstant.CHAR_KEY_SEPARATOR);
				// Quotes are doubled so a name with an apostrophe stays inside the filter literal.
				// Only the first matching row is used.
				DataRow[] rows = hostDataSet.QueueTable.Select(string.Format("QUEUE_NAME = '{0}' AND HOST_NAME = '{1}'", key[0].Replace("'", "''"), key[1].Replace("'", "''")));
				if (rows.Length > 0)
					queues.Add(ToQueue(rows[0]));
			}
			return queues;
		}

		private List<string> SelectedIds(DefaultHostManagerView view)
		{
			// With no view registered yet, the selection is empty rather than an error.
			return view == null ? new List<string>() : view.SelectedItemIds;
		}

		private List<HostValue> ToHosts(List<string> hostNames)
		{
			List<HostValue> hosts = new List<HostValue>();
			foreach (string hostName in hostNames) {
				// Names that the inventory no longer knows are dropped.
				HostValue host = HostDataManager.Instance.GetHostById(hostName);
				if (host != null)
					hosts.Add(host);
			}
			return hosts;
		}

		private List<string> ColumnValues(DataTable table, string column)
		{
			List<string> values = new List<string>();
			foreach (DataRow row in table.Select())
				values.Add((string) row[column]);
			return values;
		}

		private QueueValue ToQueue(DataRow row)
		{
			QueueValue queue = new QueueValue();
			queue.QueueName = Text(row, HostDataConstant.COL_QUEUE_NAME);
			queue.HostName = Text(row, HostDataConstant.COL_HOST_NAME);
			queue.DriverName = Text(row, HostDataConstant.COL_DRIVER_NAME);
			queue.ShareName = Text(row, HostDataConstant.COL_SHARE_NAME);
			queue.PortName = Text(row, HostDataConstant.COL_PORT_NAME);
			queue.Comments = Text(row, HostDataConstant.COL_COMMENTS);
			// A null flag column reads as false.
			queue.Default = !row.IsNull(HostDataConstant.COL_DEFAULT) && (bool) row[HostDataConstant.COL_DEFAULT];
			queue.OutputPdf = !row.IsNull(HostDataConstant.COL_OUTPUT_PDF) && (bool) row[HostDataConstant.COL_OUTPUT_PDF];
			queue.SecurityPack = !row.IsNull(HostDataConstant.COL_SECURITY_PACK) && (bool) row[HostDataConstant.COL_SECURITY_PACK];
			queue.ColorOptimizer = !row.IsNull(HostDataConstant.COL_COLOR_OPTIMIZER) && (bool) row[HostDataConstant.COL_COLOR_OPTIMIZER];
			return queue;
		}

		private static string Text(DataRow row, string column)
		{
			// Null columns become "", so queue text fields are never null.
			return row.IsNull(column) ? "" : row[column].ToString();
		}

		#endregion

		#region Logins

		/// <summary>
		/// The stored account of the host; an empty one when none is stored.
		/// </summary>
		public HostLoginInfo GetHostLoginInfo(string hostName)
		{
			HostLoginInfo login = GetHostLoginInfo(hostName, false);
			// The empty account is new each time and is not stored. A stored account is returned
			// as the same object, so changing it changes the map entry.
			return login ?? new HostLoginInfo();
		}

		/// <summary>
		/// The stored account of the host; null when none is stored and createIfMissing is false.
		/// </summary>
		public HostLoginInfo GetHostLoginInfo(string hostName, bool createIfMissing)
		{
			HostLoginInfo login;
			lock (hostLogins) {
				// A null name returns no account instead of reaching the dictionary lookup.
				if (hostName != null && hostLogins.TryGetValue(hostName, out login))
					return login;
			}
			return createIfMissing ? new HostLoginInfo() : null;
		}

		public void SetHostLoginInfo(string hostName, HostLoginInfo login)
		{
			lock (hostLogins) {
				// Replaces any earlier account for the name. The whole login file is then
				// rewritten after this lock is released, and SaveLogins takes the lock again.
				hostLogins[hostName] = login;
			}
			SaveLogins();
		}

		private void LoadLogins()
		{
			try {
				PropertyXml store = new PropertyXml();
				store.Initialize(Configuration.WorkspaceDirectory, LOGIN_FILE_NAME);
				store.Load();
				// Keys are copied before looping. Each host has three keys, "name.user",
				// "name.domain" and "name.password", and only ".user" keys start an entry, so
				// "pc1.user" gives host "pc1".
				foreach (string key in new List<string>(store.Properties.Keys)) {
					if (!key.EndsWith(".user"))
						continue;
					string hostName = key.Substring(0, key.Length - 5);
					HostLoginInfo login = new HostLoginInfo();
					login.UserName = store.Get<string>(hostName + ".user", "");
					login.Domain = store.Get<string>(hostName + ".domain", "");
					// The password is kept protected in the file and unprotected in memory;
					// SaveLogins protects it again.
					login.Password = ProtectionService.Instance.PasswordProtector.Unprotect(store.Get<string>(hostName + ".password", ""));
					hostLogins[hostName] = login;
				}
			} catch (Exception ex) {
				logger.Debug("HostInfoManager.LoadLogins", ex);
			}
		}

		private void SaveLogins()
		{
			// The store is not loaded first, so the written file holds exactly the accounts in the
			// map.
			PropertyXml store = new PropertyXml();
			store.Initialize(Configuration.WorkspaceDirectory, LOGIN_FILE_NAME);
			lock (hostLogins) {
				foreach (KeyValuePair<string, HostLoginInfo> pair in hostLogins) {
					store.Set<string>(pair.Key + ".user", pair.Value.UserName);
					store.Set<string>(pair.Key + ".domain", pair.Value.Domain);
					store.Set<string>(pair.Key + ".password", ProtectionService.Instance.PasswordProtector.Protect(pair.Value.Password));
				}
			}
			store.Save();
		}

		#endregion

		#region Polling

		/// <summary>
		/// Polls the hosts as a discovery session with the account; each host found keeps the
		/// account. Returns the session.
		/// </summary>
		public string DiscoverHosts(List<string> hostNamesOrIPs, HostLoginInfo login)
		{
			string session = PollingManager.Instance.StartPollingSession();
			// Registered before any polling starts, so even the first response finds the account.
			lock (sessionLogins) {
				sessionLogins[session] = login;
			}
			foreach (string host in hostNamesOrIPs)
				StartPolling(host, login, PollingParam.POLLING_TYPE_DISCOVERY, session);
			return session;
		}

		/// <summary>
		/// Polls the host again with its stored account.
		/// </summary>
		public void RefreshHost(string hostName)
		{
			RefreshHostsWithoutProgress(new List<string>(new string[] { hostName }));
		}

		public void RefreshHostsWithoutProgress(List<string> hostNames)
		{
			string session = PollingManager.Instance.StartPollingSession();
			foreach (string hostName in hostNames)
				StartPolling(hostName, GetHostLoginInfo(hostName), PollingParam.POLLING_TYPE_REFRESH, session);
		}

		private void StartPolling(string host, HostLoginInfo login, int pollingType, string session)
		{
			PollingParam param = new PollingParam();
			param.HostNameOrIP = host;
			param.UserName = login.UserName;
			param.Password = login.Password;
			param.Domain = login.Domain;
			param.PollingType = pollingType;
			param.Session = session;
			// The previous address comes from the inventory entry under the given name or address.
			// It is null for a host not yet known.
			HostValue known = HostDataManager.Instance.GetHostById(host);
			param.PreviousIPaddress = known == null ? null : known.IpAddress;
			PollingManager.Instance.StartPolling(param);
		}

		/// <summary>
		/// Stores the polled host with its drivers and queues, on the workbench's thread while it
		/// shows the views, and saves the inventory.
		/// </summary>
		public void HandlePollingResponse(object sender, GlobalEventArgs args)
		{
			WorkbenchForm form = WorkbenchForm.Instance;
			// Invoke blocks the polling thread until the workbench's thread has stored the
			// response. Without a live workbench window, the response is stored on the calling
			// thread.
			if (form != null && form.IsHandleCreated && !form.IsDisposed)
				form.Invoke(new GlobalEventHandler(StoreResponse), sender, args);
			else
				StoreResponse(sender, args);
		}

		private void StoreResponse(object sender, GlobalEventArgs args)
		{
			// Locking on this keeps two responses from being stored at once. InventoryChanged is
			// raised after the lock is released.
			lock (this) {
				StoreHost(args);
			}
			if (InventoryChanged != null)
				InventoryChanged(this, EventArgs.Empty);
		}

		private void StoreHost(GlobalEventArgs args)
		{
			HostValue host = args["host"] as HostValue;
			if (host == null || string.IsNullOrEmpty(host.HostName))
				return;
			HostLoginInfo login;
			lock (sessionLogins) {
				// An account is found only for discovery sessions; a refresh response leaves login
				// null.
				sessionLogins.TryGetValue(Convert.ToString(args["session"]), out login);
			}
			if (login != null)
				SetHostLoginInfo(host.HostName, login);

			HostDataManager.Instance.UpdateHost(host, args["driver-list"] as List<DriverValue>, args["queue-list"] as List<QueueValue>);
			Save();
			dataSource.RefreshDriverData();
			dataSource.RefreshQueueData();
			// Drivers and queues are refreshed first, then hosts with the last search.
			dataSource.RefreshHostData(hostSearchCriteria);
		}

		#endregion

		/// <summary>
		/// Writes the inventory to the workspace folder.
		/// </summary>
		public void Save()
		{
			dataSource.WriteXml(HostInfoDataSet.DATA_FILE_NAME);
		}

		public void Stop()
		{
			// The inventory is written before polling shuts down.
			Save();
			PollingManager.Instance.Shutdown();
		}
	}
}
