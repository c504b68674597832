using System.Reflection;
[assembly: AssemblyVersion("6.14.1030.0")]
[assembly: AssemblyTitle("PWIAssembly")]
[assembly: AssemblyCompany("Sample Office Systems")]
[assembly: AssemblyProduct("FENVEVO Host Utility")]
[assembly: AssemblyDescription("FENVEVO Host Utility")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Fenvevo.Host.Applications.PrinterUnInstallationWizard")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Fenvevo.Host.Applications.PrinterUpgradeWizard")]
