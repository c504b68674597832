/*
 * Enums naming driver architectures (x86, x64) and two source views.
 */
namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard
{
    public enum DriverType
    {
        x86,
        x64
    }

    public enum SourceType
    {
        HostView,
        DeviceView
    }
}
