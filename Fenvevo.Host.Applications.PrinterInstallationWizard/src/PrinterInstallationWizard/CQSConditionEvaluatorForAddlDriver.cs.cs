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
        /// Returns false for categories 1 through 5 and 10; every other category value counts as
        /// suitable.
        /// </summary>
        public bool CheckDriverCategory(Fenvevo.Host.Data.HostInfoData.DriverValue value)
        {
            if ((value.Category == 10) || (value.Category == 1) || (value.Category == 4) || (value.Category == 5) || (value.Category == 3) || (value.Category == 2))
                return false;
            return true;
        }

        public bool IsValid(object caller, Condition condition)
        {
            // Failing the host-level checks disables the command, whereas failures further down
            // exclude it.
            if (!new HostInfoConditionEvaluator().IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            // The command is only available while the queue manager view is active.
            if (!(WorkbenchForm.Instance.ActiveManagerView is Fenvevo.Host.Applications.HostInfo.QueueManagerView))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            List<Fenvevo.Host.Data.HostInfoData.QueueValue> _queueList = Fenvevo.Host.Applications.HostInfo.HostInfoManager.Instance.GetSelectedQueues();
            // A single queue on a missing or disconnected host excludes the command for the whole
            // selection.
            foreach (Fenvevo.Host.Data.HostInfoData.QueueValue qv in _queueList)
            {
                Fenvevo.Host.Data.HostInfoData.HostValue _HostValue = Fenvevo.Host.Data.HostInfoData.HostDataManager.Instance.GetHostById(qv.HostName);

                bool _hostStatus = (_HostValue != null) ? _HostValue.IsConnected : false;

                if (_HostValue == null || !_hostStatus)
                {
                    condition.Action = ConditionFailedAction.Exclude;
                    return false;
                }

                Fenvevo.Host.Data.HostInfoData.DriverValue driverValue = Fenvevo.Host.Data.HostInfoData.HostDataManager.Instance.GetDriverById(qv.DriverName, qv.HostName);

                // If the driver is not found on the host, the queue passes; only a known driver
                // with a listed category excludes it.
                if (driverValue != null)
                {
                    if (CheckDriverCategory(driverValue) == false)
                    {
                        condition.Action = ConditionFailedAction.Exclude;
                        return false;
                    }
                }
            }
            // This runs after the loop, so an empty selection still ends up excluded.
            if (_queueList.Count == 0)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            condition.Action = ConditionFailedAction.Enable;
            return true;
        }
    }
}
