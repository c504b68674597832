/*
 * Decides whether a workbench condition holds, and sets how a failing command is shown. It first
 * defers to HostInfoConditionEvaluator. It then requires the active manager view to be a
 * QueueManagerView. Last, it checks each selected queue: the queue's host must exist and be
 * connected, and the queue's driver must not fall in an excluded category. Failures in the first
 * two steps set Disable, later failures set Exclude, and a full pass sets Enable.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.Core;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public sealed class CQSConditionEvaluatorForAddlDriver : IConditionEvaluator
    {
        /// <summary>
        /// Returns false for six categories: UNKNOWN, V2 and V4 DPLIST mini drivers, fax, PC fax
        /// and V3 EMF mini driver. Any other Category value, including values outside the enum,
        /// returns true.
        /// </summary>
        public bool CheckDriverCategory(Fenvevo.Host.Data.HostInfoData.DriverValue value)
        {
            if ((value.Category == (int) HostController.HostController.EDriverCategory.UNKNOWN) || (value.Category == (int) HostController.HostController.EDriverCategory.V2_DPLIST_MINI_DRIVER) || (value.Category == (int) HostController.HostController.EDriverCategory.FAX_DRIVER) || (value.Category == (int) HostController.HostController.EDriverCategory.PC_FAX_DRIVER) || (value.Category == (int) HostController.HostController.EDriverCategory.V4_DPLIST_MINI_DRIVER) || (value.Category == (int) HostController.HostController.EDriverCategory.V3_EMF_MINI_DRIVER))
                return false;
            return true;
        }

        public bool IsValid(object caller, Condition condition)
        {
            // The order of checks decides the action. A failure here or at the view check disables
            // the command, while queue-level failures exclude it.
            if (!new HostInfoConditionEvaluator().IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            if (!(WorkbenchForm.Instance.ActiveManagerView is Fenvevo.Host.Applications.HostInfo.QueueManagerView))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            List<Fenvevo.Host.Data.HostInfoData.QueueValue> queues = Fenvevo.Host.Applications.HostInfo.HostInfoManager.Instance.GetSelectedQueues();
            // Stops at the first failing queue. For example, with two selected queues where the
            // second queue's host is disconnected, the first queue passes and the second iteration
            // returns Exclude.
            foreach (Fenvevo.Host.Data.HostInfoData.QueueValue qv in queues)
            {
                Fenvevo.Host.Data.HostInfoData.HostValue host = Fenvevo.Host.Data.HostInfoData.HostDataManager.Instance.GetHostById(qv.HostName);

                bool hostConnected = (host != null) ? host.IsConnected : false;

                if (host == null || !hostConnected)
                {
                    condition.Action = ConditionFailedAction.Exclude;
                    return false;
                }

                Fenvevo.Host.Data.HostInfoData.DriverValue driverValue = Fenvevo.Host.Data.HostInfoData.HostDataManager.Instance.GetDriverById(qv.DriverName, qv.HostName);

                // A driver that cannot be found is not treated as a failure, so that queue passes.
                if (driverValue != null)
                {
                    if (CheckDriverCategory(driverValue) == false)
                    {
                        condition.Action = ConditionFailedAction.Exclude;
                        return false;
                    }
                }
            }
            // With an empty selection the loop never runs, so this check supplies the Exclude
            // result.
            if (queues.Count == 0)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            condition.Action = ConditionFailedAction.Enable;
            return true;
        }
    }
}
