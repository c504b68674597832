/*
 * Enumerations for operating system targets, driver bitness and driver categories, each numbered
 * from zero upward in declaration order.
 */
namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public enum OSType
    {
        XP = 0,
        Vista,
        R2,
        Windows7,
        w2003
    }

    public enum DriverType
    {
        x86 = 0,
        x64
    }


    public enum DriverCategory
    {
        KX = 0,
        XPS,
        MINIXPS,
        MINIKPDL,
        MINIPCL,
        GX,
        FAX,
        OTHER
    }
}
