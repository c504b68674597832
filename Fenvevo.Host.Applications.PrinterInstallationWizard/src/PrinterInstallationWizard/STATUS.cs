namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// How the host check of the new-queue host list ended.
    /// </summary>
    public enum STATUS
    {
        SUCCESS,
        DENIED,
        ALLDENIED,
        RPCERROR
    }
}
