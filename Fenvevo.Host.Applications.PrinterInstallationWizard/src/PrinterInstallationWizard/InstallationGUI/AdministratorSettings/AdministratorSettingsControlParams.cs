/*
 * Holds host, printer, driver and model-capability values for the administrator settings control,
 * exposed through IAdministratorSettingsControlParams. It has no logic: each property is a plain
 * auto-property that stays false, zero or null until a caller sets it.
 */
namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings
{
	public class AdministratorSettingsControlParams : IAdministratorSettingsControlParams
	{
		public string HostName {get; set;}
		public string PrinterName {get; set;}
		public string DriverVersion {get; set;}
		public string Caption {get; set;}
		public bool Is32BitDriver {get; set;}
		public bool IsSecurityWatermarkenabled {get; set;}
		public bool IsSnmpEnabled {get; set;}
		public bool IsModelSupportUserLogin {get; set;}
		public bool IsModelFrontPanel {get; set;}
		public bool IsModelJobEmailNotification {get; set;}
		public bool IsModelSupportJobAccountAndPanel {get; set;}
		public string DriverCategory {get; set;}
		public int UserLoginIdLength {get; set;}
		public string ParentFormCaption {get; set;}
		public int ExtUserLogin {get; set;}
		public int PolicyUserTxtlength {get; set;}
		public int MaxUserName {get; set;}
		public DeviceSettingsHelper.DriverManufacturer Manufacturer {get; set;}
	}
}
