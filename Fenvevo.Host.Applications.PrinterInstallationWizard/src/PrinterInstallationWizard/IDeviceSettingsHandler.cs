/*
 * Declares a handler that edits, loads, imports, exports and converts to text the device settings
 * kept in a HostPrinterProperty, and adds its own nodes to a wizard tree. Most members take an
 * isAfterInstallation flag, and two also take a driver category string. The enums below list
 * source, port and view choices.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Core.Services.Configuration;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public interface IDeviceSettingsHandler
    {
        

        /// <summary>
        /// dialogOwner is passed as the owner window for any dialog the implementation opens.
        /// </summary>
        void EditDeviceSettings(IWin32Window dialogOwner, string deviceSettingsName, HostPrinterProperty editedProperties, bool isAfterInstallation, string driverCategory);
			
        void AddDeviceSettingsNodesToWizardTree(List<BaseItem> wizardTree, BaseItem parent, bool isAfterInstallation, string driverCategory);

        bool IsDeviceSettingsNodeSelected(string deviceSettingsName);

        string ConvertDeviceSettingsToString(HostPrinterProperty settings, bool isAfterInstallation);

        void LoadSettings(HostPrinterProperty editedProperties, bool isAfterInstallation);
        void ImportSettings(HostPrinterProperty editedProperties, PropertyXml source);
        void ExportSettings(HostPrinterProperty editedProperties, PropertyXml destination);
    }

    public enum SourceType
    {
        Device = 0,
        NoDevice,
    }

    public enum PortType
    {
        TCPIP = 0,
        Localport
    }

    public enum ViewType
    {
        DeviceView = 0,
        HostView,
        CreateNewQueue,
    }


}
