// Stand-in for the device's SOAP controller: a session on a device (login, logout) and the
// workflow requests, served by the device's workflow store (SoapDevice).
using System;
using System.Collections.Generic;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Controller.SoapController
{
	public interface ISoapContoller
	{
		void InitProc();
		void Logout();
		List<WorkflowSettingsValue> GetWorkflows();
		int AddWorkflow(WorkflowSettingsValue settings);
		void UpdateWorkflow(WorkflowSettingsValue settings);
	}

	/// <summary>
	/// A session with the SOAP interface of one device, opened by InitProc with the login of the
	/// device settings and closed by Logout.
	/// </summary>
	public class SESoapController : ISoapContoller
	{
		private readonly DeviceSettingsValue settings;
		private readonly int port;
		private SoapDevice device;

		public SESoapController(DeviceSettingsValue settings, int port)
		{
			this.settings = settings;
			this.port = port;
		}

		/// <summary>
		/// Connects to the device and logs in; a device that does not answer on the address and port
		/// gives CONNECTION_ERROR, a refused login the device's result code.
		/// </summary>
		public void InitProc()
		{
			SoapDevice found = SoapDevice.Find(settings.IPAddress);
			if (found == null || found.Port != port)
				throw new SoapControllerException(SoapControllerException.CONNECTION_ERROR);
			found.Login(settings.UserName, settings.Password);
			device = found;
		}

		public void Logout()
		{
			device = null;
		}

		public List<WorkflowSettingsValue> GetWorkflows()
		{
			return Session.Workflows;
		}

		/// <summary>
		/// Adds the workflow; returns the number the device gave it.
		/// </summary>
		public int AddWorkflow(WorkflowSettingsValue settings)
		{
			return Session.AddWorkflow(settings);
		}

		/// <summary>
		/// Replaces the workflow of the same number.
		/// </summary>
		public void UpdateWorkflow(WorkflowSettingsValue settings)
		{
			Session.UpdateWorkflow(settings);
		}

		private SoapDevice Session
		{
			get
			{
				if (device == null)
					throw new SoapControllerException(SoapControllerException.NOT_LOGGED_IN_ERROR);
				return device;
			}
		}
	}
}

namespace SELLELOR.Controller.SoapController.Exceptions
{
	/// <summary>
	/// A request the device refused or could not answer; ResultCode names the reason.
	/// </summary>
	public class SoapControllerException : Exception
	{
		public const string CONNECTION_ERROR = "CONNECTION_ERROR";
		public const string INVALID_USERID_ERROR = "INVALID_USERID_ERROR";
		public const string INVALID_PASSWORD_ERROR = "INVALID_PASSWORD_ERROR";
		public const string ACCOUNT_LOCKOUT_ERROR = "ACCOUNT_LOCKOUT_ERROR";
		public const string NOT_LOGGED_IN_ERROR = "NOT_LOGGED_IN_ERROR";
		public const string WORKFLOW_NOT_FOUND_ERROR = "WORKFLOW_NOT_FOUND_ERROR";

		public SoapControllerException(string resultCode)
			: base("The device returned " + resultCode + ".")
		{
			ResultCode = resultCode;
		}

		public string ResultCode { get; private set; }
	}
}
