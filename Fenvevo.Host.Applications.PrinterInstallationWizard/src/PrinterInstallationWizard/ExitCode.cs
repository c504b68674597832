namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// How the host check of the driver selection page ended.
    /// </summary>
    public enum ExitCode
    {
        AbortInstall,
        HostNotSupportConfig,
        HostNotAuthorizedToAll,
        DontHaveAccessToSomePrinterNames,
        PassHostAuthentication
    }
}
