using System;

using Fenvevo.Account.Data.AccountInfoData;
using Fenvevo.Device.Data.DeviceInfoData;

namespace Fenvevo.Account.Applications.AccountInfo.AddRemove
{
    // properties of an accounting device, from the device cache
    public static class DeviceContent
    {
        /**
         * Value of a device property (a column of the device cache); an empty string when the
         * device or the property is unknown
         */
        public static object GetDeviceProperty(string deviceId, string property)
        {
            if (property == "IP_ADDRESS_FOR_SORTING")
                return AccountInfoDBConstant.GetIpAddressForSorting(
                    Convert.ToString(DeviceInfoMemoryDB.GetPropertyByColumnName(deviceId, "IP_ADDRESS")));
            object value = DeviceInfoMemoryDB.GetPropertyByColumnName(deviceId, property);
            return value ?? string.Empty;
        }
    }
}
