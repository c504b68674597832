/*
 * Workbench menu and toolbar commands that each open a modal printer or host dialog, plus
 * condition evaluators that decide whether those commands are shown, greyed out or hidden. Most
 * evaluators first defer to a broader evaluator, such as the host-info or workspace one. They then
 * inspect WorkbenchForm.Instance.ActiveManagerView and the current selection from HostInfoManager,
 * and write their verdict into condition.Action before returning. Every true result comes with
 * Action Nothing. Exclude is mostly used when the base check or the active view rules a command
 * out, and Disable when the view fits but the selection or host connection state does not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView;
using Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.HVChangeSettings;
using ICSharpCode.Core;
using Fenvevo.Device.Data.DeviceInfoData;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// This class provides all the Commands for the print server components: installation, host view change settings, 
    ///         driver view change settings, queue view change settings.
    /// </summary>
    
    #region Printer Installation

    public class InstallPrinterCommand : AbstractKMMenuCommand   
    {
        /// <summary>
        /// ShowDialog blocks until the user closes the wizard, and its DialogResult is not read, so
        /// Run reports nothing about whether an installation happened.
        /// </summary>
        public override void Run()
        {
            BaseHostViewDlg dlg = new BaseHostViewDlg();
            dlg.ShowDialog();
        }
    }

    #endregion


    #region Host view - Install printer from device

    /// <summary>
    /// Opens the install-from-device wizard modally, the same way as the other commands here.
    /// </summary>
    public class InstallPrinterFromDeviceViewCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            BaseInstallFromDVdlg dlg = new BaseInstallFromDVdlg();
            dlg.ShowDialog();
        }
    }

    #endregion


    #region Configure print name

    /// <summary>
    /// Opens the queue-name editor as a modal dialog; the dialog result is discarded.
    /// </summary>
    public class ConfigurePrinterNameCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            EditQueueName dlg = new EditQueueName();
            dlg.ShowDialog();
        }
    }

    #endregion


    #region Install printer tool command.

    /// <summary>
    /// Toolbar counterpart of InstallPrinterCommand; it opens the same dialog, so changes to one
    /// should normally be mirrored in the other.
    /// </summary>
    public class InstallPrinterToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            BaseHostViewDlg dlg = new BaseHostViewDlg();
            dlg.ShowDialog();
        }
    }

    #endregion

    #region NewQueueCommand
    /// <summary>
    /// Toolbar command that opens the queue creation dialog, but only after checking that at least
    /// one host has been discovered.
    /// </summary>
    public class NewQueueCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            //Check that the host is discovered
            try
            {
                // A null or empty host list stops the command with an error box, so the dialog
                // never opens without a known host.
                List<HostValue> hosts = HostInfoManager.Instance.GetAllHosts();
                //Show an error if no hosts are discovered
                if (hosts == null || hosts.Count == 0)
                {
                    // The message text comes from the resources and the caption is the workbench
                    // application name, so the box matches the rest of the application.
                    MessageBox.Show(StringResources.discover_host, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                // If querying hosts throws, the exception is only logged at debug level and
                // execution falls through to open the dialog anyway, so a failed lookup does not
                // block queue creation.
                ILog logger = LogManager.GetLogger("fenvevo.log");
                logger.Debug("NewQueueCommand.Run: Exception: ", ex);
            }
            
            CreateQueueDlg dlg = new CreateQueueDlg();
            dlg.ShowDialog();
        }
    }

    #endregion
    #region Host view - Driver View Change settings.
    /// <summary>
    /// Menu entry for the driver-view settings dialog; DriverViewChangeSettingsToolCommand below
    /// opens the same dialog from the toolbar.
    /// </summary>
    public class DriverViewChangeSettingsCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            BaseDVChangeSettingsDlg dlg = new BaseDVChangeSettingsDlg();
            dlg.ShowDialog();
        }
    }
    #endregion

    #region Host view - Driver View Change settings.

    public class DriverViewChangeSettingsToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            BaseDVChangeSettingsDlg dlg = new BaseDVChangeSettingsDlg();
            dlg.ShowDialog();
        }
    }

    #endregion
    #region Host view - Queue View Change settings.
    /// <summary>
    /// Menu entry for the queue-view settings dialog; QueueViewChangeSettingsToolCommand below
    /// opens the same dialog from the toolbar.
    /// </summary>
    public class QueueViewChangeSettingsCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            BaseQVChangeSettingsDlg dlg = new BaseQVChangeSettingsDlg();
            dlg.ShowDialog();
        }
    }
    #endregion

    #region Host view - Queue View Change settings.

    public class QueueViewChangeSettingsToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            BaseQVChangeSettingsDlg dlg = new BaseQVChangeSettingsDlg();
            dlg.ShowDialog();
        }
    }

    #endregion
    #region Host view - Host View Change settings.
    /// <summary>
    /// Menu entry for the host-view settings dialog; HostViewChangeSettingsToolCommand below opens
    /// the same dialog from the toolbar.
    /// </summary>
    public class HostViewChangeSettingsCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            BaseHVChangeSettingDlg dlg = new BaseHVChangeSettingDlg();
            dlg.ShowDialog();
        }
    }
    #endregion

    #region Host view - Host View Change settings.

    public class HostViewChangeSettingsToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            BaseHVChangeSettingDlg dlg = new BaseHVChangeSettingDlg();
            dlg.ShowDialog();
        }
    }


    #endregion

    #region Host/Printer status

    #region Jalrovik ConditionEvaluator


    /// <summary>
    /// Enables a command only when the first item selected in the active manager view is a device
    /// whose BRAND_NAME contains "jalrovik", ignoring case.
    /// </summary>
    public sealed class JalrovikPrinterConditionEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            // When the active-manager-view check fails, the command is hidden rather than greyed
            // out.
            if (!(new ActiveMVConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            // Only the first selected id is examined, and the Count test guards that index. For
            // example, a selection of [A, B] where only A has the matching brand still enables the
            // command.
            if (WorkbenchForm.Instance.ActiveManagerView.SelectedItemIds.Count > 0 && IsJalrovik(WorkbenchForm.Instance.ActiveManagerView.SelectedItemIds[0]))
            {
                condition.Action = ConditionFailedAction.Nothing;
                return true;
            }

            condition.Action = ConditionFailedAction.Disable;
            return false;
        }

        /// <summary>
        /// Lowercases the BRAND_NAME property and looks for the substring anywhere in it, so
        /// "Jalrovik Pro" matches. A null property value would make ToLower throw, and the empty
        /// catch turns that, or any lookup failure, into false.
        /// </summary>
        public Boolean IsJalrovik(string SelectedDeviceID)
        {
            try
            {
                if (DeviceListControl.Instance.GetDevicePropertyByDeviceId(SelectedDeviceID, "BRAND_NAME").ToLower().IndexOf("jalrovik") >= 0)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }
    }

    #endregion

    #region Host, Printer, Driver, Queue  ConditionEvaluator

    /// <summary>
    /// Enables a command in the host view only when at least one host is selected and every
    /// selected host is connected. Outside the host view the command is hidden.
    /// </summary>
    public sealed class ConnectedHostSelectedConditionEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            if (WorkbenchForm.Instance.ActiveManagerView is HostManagerView == false)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            List<HostValue> list = HostInfoManager.Instance.GetSelectedHosts();
            bool validate = false;
            // The loop returns at the first disconnected host. validate ends true only if every
            // host was connected, and stays false for an empty selection. For example, hosts [on,
            // off] disable the command, and no selection at all also disables it.
            foreach (HostValue hostValue in list)
            {
                if (hostValue.IsConnected == true)
                {
                    validate = true;
                }
                else if (hostValue.IsConnected == false)
                {
                    condition.Action = ConditionFailedAction.Disable;
                    validate = false;
                    return false;
                }
            }
            if (validate == true)
            {
                condition.Action = ConditionFailedAction.Nothing;
                return true;
            }
            condition.Action = ConditionFailedAction.Disable;
            return false;
        }
    }
    #region InstallPrintercommand
    /// <summary>
    /// Same rule as ConnectedHostSelectedConditionEvaluator, except that a non-host view gives
    /// Disable instead of Exclude, so the install command stays visible but greyed out in other
    /// views.
    /// </summary>
    public sealed class ConnectedHostSelectedConditionEvaluatorInstall : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            if (WorkbenchForm.Instance.ActiveManagerView is HostManagerView == false)
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }
            List<HostValue> list = HostInfoManager.Instance.GetSelectedHosts();
            bool validate = false;
            foreach (HostValue hostValue in list)
            {
                // The disconnected test comes first, so a single offline host disables the command
                // regardless of the order of the selection.
                if (hostValue.IsConnected == false)
                {
                    validate = false;
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }
                if (hostValue.IsConnected == true)
                {
                    validate = true;
                }
            }
            if (validate == true)
            {
                condition.Action = ConditionFailedAction.Nothing;
                return true;
            }
            condition.Action = ConditionFailedAction.Disable;
            return false;
        }
    }
    #endregion
    #region NewqueueCommand
    /// <summary>
    /// Every path returns false: inside the queue view the command is shown disabled, and in every
    /// other view it is hidden.
    /// </summary>
    public sealed class NotConnectedConditionEvaluatorUninstall : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            if (WorkbenchForm.Instance.ActiveManagerView is QueueManagerView == true)
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }
            condition.Action = ConditionFailedAction.Exclude;
            return false;
        }
    }
    #endregion
    /// <summary>
    /// Enables a command in the driver view when at least one selected driver belongs to a
    /// connected host. Unlike the host evaluator, one connected host is enough. For example,
    /// drivers on an offline host X and an online host Y still enable it.
    /// </summary>
    public sealed class ConnectedDriverSelectedConditionEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            if (!(WorkbenchForm.Instance.ActiveManagerView is DriverManagerView))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            foreach (DriverValue driverValue in HostInfoManager.Instance.GetSelectedDrivers())
            {
                // The driver's HostName is used as the host id. A host that is not found is
                // skipped rather than failing the whole check.
                HostValue host = HostDataManager.Instance.GetHostById(driverValue.HostName);
                if (host != null && host.IsConnected)
                {
                    condition.Action = ConditionFailedAction.Nothing;
                    return true;
                }
            }
            condition.Action = ConditionFailedAction.Disable;
            return false;
        }
    }

    /// <summary>
    /// Queue-view counterpart of ConnectedDriverSelectedConditionEvaluator: one selected queue on a
    /// known, connected host enables the command, and an empty selection disables it.
    /// </summary>
    public sealed class ConnectedQueueSelectedConditionEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            if (!(WorkbenchForm.Instance.ActiveManagerView is QueueManagerView))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            foreach (QueueValue queueValue in HostInfoManager.Instance.GetSelectedQueues())
            {
                HostValue host = HostDataManager.Instance.GetHostById(queueValue.HostName);
                if (host != null && host.IsConnected)
                {
                    condition.Action = ConditionFailedAction.Nothing;
                    return true;
                }
            }
            condition.Action = ConditionFailedAction.Disable;
            return false;
        }
    }
    #endregion
    #endregion

    #region Device Driver

    /// <summary>
    /// Decides by the prefix of the active view's ViewId. A "Device" prefix enables the command, an
    /// "Account" prefix greys it out, and any other view hides it.
    /// </summary>
    public sealed class IsDevice : IConditionEvaluator
    {
        private const String DEVICE = "Device";
        private const String ACCOUNT = "Account";
        public bool IsValid(object caller, Condition condition) 
        {
            // A failing workspace check greys the command out instead of hiding it, which differs
            // from the host-info based evaluators.
            if (!(new WorkspaceConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            // The null check must come before the ViewId accesses below, which would otherwise
            // throw when no manager view is active.
            if (WorkbenchForm.Instance.ActiveManagerView == null)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }

            if (WorkbenchForm.Instance.ActiveManagerView.ViewId.StartsWith(DEVICE))//IDS_HV_DEVICEVIEW
            {
                condition.Action = ConditionFailedAction.Nothing;
                return true;
            }
            if (WorkbenchForm.Instance.ActiveManagerView.ViewId.StartsWith(ACCOUNT))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            condition.Action = ConditionFailedAction.Exclude;
            return false;
        }
    }

    #endregion
    #region IsQueue
    /// <summary>
    /// Enables a command only while the queue view is active. Other views, or a failing host-info
    /// check, grey it out instead of hiding it.
    /// </summary>
    public sealed class IsQueueView : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            if (WorkbenchForm.Instance.ActiveManagerView is QueueManagerView)
            {
                condition.Action = ConditionFailedAction.Nothing;
                return true;
            }
            else
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }
        }
    }
    #endregion

    #region Host View

    /// <summary>
    /// In a "Device" view, enables a command only when at least one host has been discovered; an
    /// "Account" view greys it out. Every other view falls through to enabled.
    /// </summary>
    public sealed class IsHostDiscovered : IConditionEvaluator
    {
        private const String DEVICE = "Device";
        private const String ACCOUNT = "Account";
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new WorkspaceConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }

            // Any exception here, for example from a null ActiveManagerView or a null host list,
            // is swallowed and leads to the final enabled result rather than to a disabled
            // command.
            try
            {
                if (WorkbenchForm.Instance.ActiveManagerView.ViewId.StartsWith(DEVICE))
                {
                    if (HostInfoManager.Instance == null)
                    {
                        condition.Action = ConditionFailedAction.Disable;
                        return false;
                    }
                    List<HostValue> hosts = HostInfoManager.Instance.GetAllHosts();
                    if (hosts.Count != 0)
                    {
                        condition.Action = ConditionFailedAction.Nothing;
                        return true;
                    }
                    else if (hosts.Count == 0)
                    {
                        condition.Action = ConditionFailedAction.Disable;
                        return false;
                    }
                    
                }
                if (WorkbenchForm.Instance.ActiveManagerView.ViewId.StartsWith(ACCOUNT))
                {
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }
            }
            catch (Exception)
            {
            }
            condition.Action = ConditionFailedAction.Nothing;
            return true;
        }
    }
    #endregion


    #region Mac - Print Upgrade status
    #region Condition Evaluator 
    /// <summary>
    /// Enables a driver-upgrade command only when the driver view is active, at least one driver is
    /// selected, and every selected driver has a known, connected host and a category other than
    /// UNKNOWN.
    /// </summary>
    public sealed class CDSConditionEvaluatorForUpgrade : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            if (WorkbenchForm.Instance.ActiveManagerView is DriverManagerView == false)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            List<DriverValue> drivers = HostInfoManager.Instance.GetSelectedDrivers();
            foreach (DriverValue driverValue in drivers)
            {
                HostValue host = HostDataManager.Instance.GetHostById(driverValue.HostName);
                if (host == null || host.IsConnected == false)
                {
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }

                // The enum value is cast to int because Category is compared as a number. A single
                // UNKNOWN driver in the selection disables the command for all of them.
                if ((int) HostController.HostController.EDriverCategory.UNKNOWN == driverValue.Category)
                {
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }

            }
            // An empty selection skips the loop entirely, so this check, placed after the loop, is
            // what disables the command when nothing is selected.
            if (drivers.Count == 0)
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }
            condition.Action = ConditionFailedAction.Nothing;
            return true;
        }
    }
    #endregion
    #endregion

    #region offerupgradedriverview
    #region Condition Evaluator 
    /// <summary>
    /// Queue-view counterpart of CDSConditionEvaluatorForUpgrade: each selected queue needs a
    /// known, connected host and must not point to a driver of UNKNOWN category.
    /// </summary>
    public sealed class CQSConditionEvaluatorForUpgrade : IConditionEvaluator
    {
        /// <summary>
        /// Returns false only for the UNKNOWN category; every other category value passes.
        /// </summary>
        public Boolean CheckDriverCategory(DriverValue value)
        {
            if ((int) HostController.HostController.EDriverCategory.UNKNOWN == value.Category)
            {
                return false;
            }
            return true;
        }
        public bool IsValid(object caller, Condition condition)
        {
            if (!(new HostInfoConditionEvaluator()).IsValid(caller, condition))
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            if (WorkbenchForm.Instance.ActiveManagerView is QueueManagerView == false)
            {
                condition.Action = ConditionFailedAction.Exclude;
                return false;
            }
            List<QueueValue> queues = HostInfoManager.Instance.GetSelectedQueues();
            foreach (QueueValue q in queues)
            {
                HostValue host = HostDataManager.Instance.GetHostById(q.HostName);
                if (host == null || host.IsConnected == false)
                {
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }
                // The driver is looked up by the queue's DriverName and HostName together. If no
                // driver is found, the queue is not rejected on category grounds.
                DriverValue driver = HostDataManager.Instance.GetDriverById(q.DriverName, q.HostName);
                if (driver != null && !CheckDriverCategory(driver))
                {
                    condition.Action = ConditionFailedAction.Disable;
                    return false;
                }
            }
            if (queues.Count == 0)
            {
                condition.Action = ConditionFailedAction.Disable;
                return false;
            }
            condition.Action = ConditionFailedAction.Nothing;
            return true;
        }
    }
    #endregion
    #endregion
}
