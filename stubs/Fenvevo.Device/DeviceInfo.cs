// Stand-in for the workbench's device information service (Fenvevo.Device.Applications.DeviceInfo):
// the properties of a discovered device, read from the device cache by column name.
using Fenvevo.Device.Data.DeviceInfoData;

namespace Fenvevo.Device.Applications.DeviceInfo
{
	public class DeviceInfo
	{
		private static readonly DeviceInfo instance = new DeviceInfo();

		public static DeviceInfo Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The device's value of a cache column (IP_ADDRESS, MODEL_NAME...) as text; null for an
		/// unknown device or column.
		/// </summary>
		public string GetDevicePropertyByDeviceId(string deviceId, string property)
		{
			object value = DeviceInfoMemoryDB.GetPropertyByColumnName(deviceId, property);
			return value == null ? null : value.ToString();
		}
	}
}
