// Stand-in for the device-side value objects: the login settings of a device and one scan-to-folder
// workflow template as the device keeps it.
using System;

namespace SELLELOR.Data.DeviceInfoData.ValueObject
{
	/// <summary>
	/// The device to reach and the account to log in with.
	/// </summary>
	public class DeviceSettingsValue
	{
		public DeviceSettingsValue(string ipAddress, string userName, string password)
		{
			IPAddress = ipAddress;
			UserName = userName;
			Password = password;
		}

		public string IPAddress { get; private set; }
		public string UserName { get; private set; }
		public string Password { get; private set; }

		/// <summary>
		/// True when the device asks every user to log in (user authentication is on).
		/// </summary>
		public bool AuthenticationMode { get; set; }
	}

	/// <summary>
	/// One workflow template: where the scan goes (a shared folder) and how it is scanned.
	/// </summary>
	public class WorkflowSettingsValue
	{
		public int WorkflowNumber { get; set; }
		public string WorkflowName { get; set; }
		public string OwnerName { get; set; }
		/// <summary>FREE or PASSWORD.</summary>
		public string AccessSetting { get; set; }
		public string Password { get; set; }
		public string IPAddress { get; set; }
		public string ShareFolder { get; set; }
		public string LoginUserName { get; set; }
		public string LoginPassword { get; set; }
		public int Resolution { get; set; }
		public string FileName { get; set; }
		public bool OutputByPage { get; set; }
		public bool ContinuousScan { get; set; }
		public int FileTypeBW { get; set; }
		public int OriginalQualityBW { get; set; }
		public int FileTypeColor { get; set; }
		public int QualityColor { get; set; }

		public WorkflowSettingsValue Clone()
		{
			return (WorkflowSettingsValue)MemberwiseClone();
		}
	}
}
