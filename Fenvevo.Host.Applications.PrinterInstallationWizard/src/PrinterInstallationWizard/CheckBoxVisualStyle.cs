namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// How a device option's check box looks: normal, greyed out (a required option is off), with
    /// a red cross (a conflicting option is on), or greyed out and checked (always fitted).
    /// </summary>
    public enum CheckBoxVisualStyle
    {
        Normal,
        Grey,
        Red,
        GreyCheck
    }
}
