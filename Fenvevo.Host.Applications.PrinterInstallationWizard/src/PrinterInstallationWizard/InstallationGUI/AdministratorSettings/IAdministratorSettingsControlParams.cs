namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings
{
    /// <summary>
    /// What the administrator settings step knows of one printer on one host: the model's
    /// abilities and the limits of its input fields.
    /// </summary>
    public interface IAdministratorSettingsControlParams
    {
        string HostName { get; set; }
        string PrinterName { get; set; }
        string DriverVersion { get; set; }
        string Caption { get; set; }
        bool Is32BitDriver { get; set; }
        bool IsSecurityWatermarkenabled { get; set; }
        bool IsSnmpEnabled { get; set; }
        bool IsModelSupportUserLogin { get; set; }
        bool IsModelFrontPanel { get; set; }
        bool IsModelJobEmailNotification { get; set; }
        bool IsModelSupportJobAccountAndPanel { get; set; }
        string DriverCategory { get; set; }
        int UserLoginIdLength { get; set; }
        string ParentFormCaption { get; set; }
        int ExtUserLogin { get; set; }
        int PolicyUserTxtlength { get; set; }
        int MaxUserName { get; set; }
        DeviceSettingsHelper.DriverManufacturer Manufacturer { get; set; }
    }
}
