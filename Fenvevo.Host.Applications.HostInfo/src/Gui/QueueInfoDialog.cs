/*
 * Dialog that shows one host's details and print queues, obtained by starting a refresh poll and
 * waiting for the matching polling response. Both constructors subscribe HandlePollingResponse to
 * the global polling response event and poll when the form loads. The response is marshalled to
 * the UI thread with Invoke before ShowData fills the read-only text box. Refresh disables itself
 * and shows a message until the next response arrives, closing unsubscribes the handler, and a
 * dialog opened with a window key removes itself from WindowManager when closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ICSharpCode.Core;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Core.Workbench;
using log4net;

using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.Services.HostPolling;
using System.Resources;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// Description of QueueInfoDialog.
	/// </summary>
	public partial class QueueInfoDialog : Form
	{
		private ILog logger = LogManager.GetLogger("fenvevo.log");
		/// <summary>
		/// hostName stays null when the parameterless constructor finds no selected host, and
		/// HandlePollingResponse then shows nothing.
		/// </summary>
		private string hostName;
		/// <summary>
		/// windowKey is set only by the two-argument constructor and decides whether closing
		/// unregisters the window from WindowManager.
		/// </summary>
		private string windowKey;
		/// <summary>
		/// The handler instance is kept so the same delegate can be removed in FormClosing.
		/// </summary>
		private GlobalEventHandler pollingResponseHandler;

		public QueueInfoDialog()
		{
			InitializeComponent();
			
			// Set Form's Icon
			WindowManager.SetFormIcon(this);
			
// Binding Events
			pollingResponseHandler = new GlobalEventHandler(HandlePollingResponse);
			// The subscription is made before the first poll is sent on Load, so the response to
			// it cannot be missed.
			EventManagerFactory.GetEventManager().AddHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, pollingResponseHandler);

			List<HostValue> selectedHostList = HostInfoManager.Instance.GetSelectedHosts();
			// Only the first selected host is used when several are selected.
			if(selectedHostList.Count > 0)
				hostName = selectedHostList[0].HostName;
			// Polled once the window exists, so that the response can be shown through Invoke.
			Load += delegate { RefreshHost(); };
		}
		
		public QueueInfoDialog(string hostName, string windowKey)
		{
			InitializeComponent();
			
			// Set Form's Icon
			WindowManager.SetFormIcon(this);
			
// Binding Events
			pollingResponseHandler = new GlobalEventHandler(HandlePollingResponse);
			EventManagerFactory.GetEventManager().AddHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, pollingResponseHandler);			

			this.hostName = hostName;
			this.windowKey = windowKey;
			// Polled once the window exists, so that the response can be shown through Invoke.
			Load += delegate { RefreshHost(); };
		}

		public void RefreshHost()
		{
			// Without stored login info for the host no poll is started, so the dialog keeps its
			// current content.
			HostLoginInfo loginInfo = HostInfoManager.Instance.GetHostLoginInfo(hostName, false);

			logger.DebugFormat("QueueInfoDialog.RefreshHost(): hostLogin check: {0}, hostName: \"{1}\"",  (loginInfo == null),  hostName);
			if(loginInfo != null)
			{
				PollingParam pollingParams = new PollingParam();
				
				pollingParams.HostNameOrIP = hostName;
				pollingParams.PollingType = PollingParam.POLLING_TYPE_REFRESH_EXTRA;
				pollingParams.UserName = loginInfo.UserName;
				pollingParams.Password = loginInfo.Password;
				pollingParams.Domain = loginInfo.Domain;
				// Each refresh opens a new polling session.
				pollingParams.Session = PollingManager.Instance.StartPollingSession();
				
				// The host's last known IP address is passed along as the previous address; the
				// host must exist in HostDataManager under this name.
				HostValue host = HostDataManager.Instance.GetHostById(hostName);
				pollingParams.PreviousIPaddress = host.IpAddress;
				
				PollingManager.Instance.StartPolling(pollingParams);
			}
		}
		
		/// <summary>
		/// HOST_POLLING_RESPONSE is raised for every polled host, so responses are filtered by
		/// name, ignoring case; with no host (no selection) none is shown.
		/// </summary>
		public void HandlePollingResponse(object sender, GlobalEventArgs args)
		{			
			HostValue hostValue = args["host"] as HostValue;
			logger.DebugFormat("QueueInfoDialog.HandlePollingResponse(): hostValue.HostName: \"{0}\", hostName: \"{1}\"", hostValue.HostName, hostName);
			
			if(hostName != null && hostValue.HostName.ToUpper().Equals(hostName.ToUpper()))
			{
				List<QueueValue> queueList = args["queue-list"] as List<QueueValue>;
				
				UpdateQueueDetailDelegate showDataDelegate = new UpdateQueueDetailDelegate(ShowData);
				// Invoke runs ShowData on the thread that owns the form and waits for it to
				// finish, so this handler can be raised from any thread.
				this.Invoke(showDataDelegate, new object[] {hostValue, queueList});
			}
		}
        
		/// <summary>
		/// delegate to update detail information
		/// </summary>
		public delegate void UpdateQueueDetailDelegate(HostValue host, List<QueueValue> queueList);
		
		private void ShowData(HostValue host, List<QueueValue> queueList)
		{
			// A null host leaves the dialog unchanged, including a disabled Refresh button and a
			// visible waiting message.
			if(host == null)
			{
				logger.Debug("QueueInfoDialog.ShowData(): host == null");
				return;
			}
			
			// The text lists host name, IP address, OS and bit type, then a print queue heading
			// and one block per queue, each followed by a blank line.
			StringBuilder sb = new StringBuilder();

			sb.Append(string.Format(ICSharpCode.Core.ResourceService.GetString("host_name_msg"), host.HostName)).Append(Environment.NewLine)
					.Append(string.Format(ICSharpCode.Core.ResourceService.GetString("ip_address_msg"), host.IpAddress)).Append(Environment.NewLine)
					.Append(string.Format(ICSharpCode.Core.ResourceService.GetString("os_info_msg"), host.OsInfo)).Append(Environment.NewLine)
					.Append(string.Format(ICSharpCode.Core.ResourceService.GetString("bit_type_msg"), host.BitType)).Append(Environment.NewLine)
		  			.Append(Environment.NewLine).Append(ICSharpCode.Core.ResourceService.GetString("print_queues")).Append(":").Append(Environment.NewLine);

			foreach(QueueValue queue in queueList)
			{
				sb.Append(string.Format(ICSharpCode.Core.ResourceService.GetString("queue_name_msg"), queue.QueueName)).Append(Environment.NewLine)
				  .Append(string.Format(ICSharpCode.Core.ResourceService.GetString("driver_name_msg"), queue.DriverName)).Append(Environment.NewLine)
				  .Append(string.Format(ICSharpCode.Core.ResourceService.GetString("share_name_msg"), queue.ShareName)).Append(Environment.NewLine)
				  .Append(string.Format(ICSharpCode.Core.ResourceService.GetString("port_name_msg"), queue.PortName)).Append(Environment.NewLine)
				  .Append(string.Format(ICSharpCode.Core.ResourceService.GetString("comments_msg"), queue.Comments)).Append(Environment.NewLine)
				  .Append(Environment.NewLine);
			}
			
			// Showing data ends a pending refresh: the waiting message is hidden and Refresh is
			// enabled again.
			txbDetail.Text = sb.ToString();
			lblMsg.Visible = false;
			btnRefresh.Enabled = true;
		}
		
		void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshHost();
			
			// Without stored login info no poll is sent, so no response would enable Refresh again.
			if(HostInfoManager.Instance.GetHostLoginInfo(hostName, false) != null)
			{
				lblMsg.Visible = true;
				btnRefresh.Enabled = false;
			}
		}
		
		void QueueInfoDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			logger.Debug("QueueInfoDialog.QueueInfoDialog_FormClosing(): hostName: " + hostName);
			
			// Stop listening for polling responses
			EventManagerFactory.GetEventManager().RemoveHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, pollingResponseHandler);
		}
		
		void QueueInfoDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			string helpFilePath = WorkbenchForm.Instance.HelpFilePath;
			// F1 opens a fixed topic in the workbench help file.
			Help.ShowHelp(this, helpFilePath, HelpNavigator.Topic, "76315.html");
		}
		
		void QueueInfoDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(windowKey != null)
			{
				WindowManager.Instance().RemoveDialogWindow(windowKey);
			}
		}
	}
}
