/*
 * Two driver variants, Kx61 with value zero and Kx62 with value one.
 */
namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public enum PdlKx61AndAboveDriverType
    {
        Kx61 = 0,
        Kx62         
    }
}
