// Stand-in for the devices behind the SOAP interface: each keeps its login accounts and its
// scan-to-folder workflow templates in memory for the run.
using System;
using System.Collections.Generic;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Controller.SoapController
{
	/// <summary>
	/// A device reached by SESoapController at its address and SOAP port.
	/// </summary>
	public class SoapDevice
	{
		/// <summary>
		/// Wrong passwords in a row after which the account is locked.
		/// </summary>
		public const int LockoutThreshold = 3;

		private static readonly Dictionary<string, SoapDevice> devices = new Dictionary<string, SoapDevice>();

		private readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
		private readonly Dictionary<string, int> failures = new Dictionary<string, int>();
		private readonly List<WorkflowSettingsValue> workflows = new List<WorkflowSettingsValue>();

		private SoapDevice(string ipAddress, int port)
		{
			IPAddress = ipAddress;
			Port = port;
		}

		public string IPAddress { get; private set; }
		public int Port { get; private set; }

		/// <summary>
		/// Puts a device with one login account on the address, in place of any device there.
		/// </summary>
		public static SoapDevice Add(string ipAddress, int port, string userName, string password)
		{
			SoapDevice device = new SoapDevice(ipAddress, port);
			device.accounts[userName] = password;
			lock (devices)
			{
				devices[ipAddress] = device;
			}
			return device;
		}

		public static SoapDevice Find(string ipAddress)
		{
			SoapDevice device;
			lock (devices)
			{
				devices.TryGetValue(ipAddress ?? "", out device);
			}
			return device;
		}

		/// <summary>
		/// Copies of the workflows the device keeps, by number.
		/// </summary>
		public List<WorkflowSettingsValue> Workflows
		{
			get
			{
				lock (this)
				{
					return workflows.ConvertAll(w => w.Clone());
				}
			}
		}

		internal void Login(string userName, string password)
		{
			lock (this)
			{
				string expected;
				if (userName == null || !accounts.TryGetValue(userName, out expected))
					throw new SoapControllerException(SoapControllerException.INVALID_USERID_ERROR);
				int failed;
				failures.TryGetValue(userName, out failed);
				if (failed >= LockoutThreshold)
					throw new SoapControllerException(SoapControllerException.ACCOUNT_LOCKOUT_ERROR);
				if (password != expected)
				{
					failures[userName] = failed + 1;
					throw new SoapControllerException(SoapControllerException.INVALID_PASSWORD_ERROR);
				}
				failures.Remove(userName);
			}
		}

		internal int AddWorkflow(WorkflowSettingsValue settings)
		{
			lock (this)
			{
				WorkflowSettingsValue workflow = settings.Clone();
				workflow.WorkflowNumber = workflows.Count == 0 ? 1 : workflows[workflows.Count - 1].WorkflowNumber + 1;
				workflows.Add(workflow);
				return workflow.WorkflowNumber;
			}
		}

		internal void UpdateWorkflow(WorkflowSettingsValue settings)
		{
			lock (this)
			{
				int index = workflows.FindIndex(w => w.WorkflowNumber == settings.WorkflowNumber);
				if (index < 0)
					throw new SoapControllerException(SoapControllerException.WORKFLOW_NOT_FOUND_ERROR);
				workflows[index] = settings.Clone();
			}
		}
	}
}
