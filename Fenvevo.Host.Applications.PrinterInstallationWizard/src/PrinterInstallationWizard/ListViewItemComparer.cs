using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The sorter of the wizard pages' lists: ListViewItemComparerDV of the host list page.
    /// </summary>
    internal class ListViewItemComparer : ListViewItemComparerDV
    {
        public ListViewItemComparer(int column, SortOrder order)
            : base(column, order)
        {
        }
    }
}
