using System;
using System.Windows.Forms;

using Fenvevo.Account.Applications.AccountInfo;
using Fenvevo.Core.Workbench;

using ICSharpCode.Core;

namespace Fenvevo.Account.Applications.AccountInfoExport
{
    // exports the accounts or accounting devices listed by the current view, with its columns
    public class ExportCurrentViewCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            Export.Instance.ExportCurrentView(false);
        }
    }

    // exports the accounts or accounting devices listed by the current view, with all columns
    public class ExportListCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            Export.Instance.ExportCurrentView(true);
        }
    }

    // exports the accounting information of the listed accounts or devices
    public class ExportAccountingInformationCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            Export.Instance.ExportAccountingInformation(Export.AccountingDataExportType.AccountingInformation);
        }
    }

    // exports the counter information of the listed accounts or devices
    public class ExportCounterInformationCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            Export.Instance.ExportAccountingInformation(Export.AccountingDataExportType.CounterInformation);
        }
    }

    // exports the IDs of the accounts counted for the listed accounts or devices
    public class ExportAccountIDListCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            Export.Instance.ExportAccountIDList();
        }
    }

    // shows the counter summary of the selected quick view: accounts, or accounting devices in
    // the accounting devices view
    public class CounterSummaryCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            AccountManagerView view = WorkbenchForm.Instance.ActiveManagerView as AccountManagerView;
            AccountType type = view != null && view.AccountType == AccountType.Devices ? AccountType.Devices : AccountType.Accounts;
            using (CounterSummary.CounterSummary summary = new CounterSummary.CounterSummary(type))
                summary.ShowDialog(WorkbenchForm.Instance);
        }
    }

    /**
     * Holds when the active view's id starts with the entry's "activeview" attribute and, for an entry
     * with quickview="true", a quick view of it is selected
     */
    public class AccountViewConditionEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            WorkbenchForm workbench = WorkbenchForm.Instance;
            if (workbench == null || workbench.ActiveManagerView == null ||
                !workbench.ActiveManagerView.ViewId.StartsWith(condition.Properties["activeview"]))
                return false;
            return condition.Properties["quickview"] != "true" || workbench.SelectedQuickView != null;
        }
    }
}
