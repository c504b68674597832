namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// How the host check of the device list page ended.
    /// </summary>
    public enum ClosingType
    {
        Ok,
        Cancel,
        print_provider_failed,
        acess_denied,
        access_denied_for_all_hosts
    }
}
