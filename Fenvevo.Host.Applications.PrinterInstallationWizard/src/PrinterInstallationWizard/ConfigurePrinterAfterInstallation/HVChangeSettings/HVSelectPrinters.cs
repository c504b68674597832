/*
 * Builds a host → queue checkbox tree for the hosts selected in the host view. When the user
 * clicks Next, it turns the checked queues into parameters.hostproperty for the settings page that
 * follows. On load, each selected host gets a node and its queues are read through pic. A queue
 * starts checked only when parameters already lists it under that host, so picks already stored
 * show again. Checking a host node sets all of its queues. HVConfigureSettings then flattens the
 * list into host/queue pairs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.HVChangeSettings
{
    /// <summary>
    /// The first page of the host view's change-settings dialog: the queues of the selected hosts,
    /// read from the hosts, in a host → queue tree whose checked queues the next page sets.
    /// </summary>
    internal class HVSelectPrinters : BaseConfigurePrinterControl
    {
        /// <summary>
        /// Created in code, not in a designer file. Root nodes carry host names and child nodes
        /// carry queue names, and the Next handler reads these texts back as keys.
        /// </summary>
        private CheckBoxTreeView treeViewPrinters;

        public HVSelectPrinters()
        {
            labelBaseTopCaption.Text = StringResources.configure_printer_settings_msg_title;
            labelBaseTopDescription.Text = StringResources.printer_settings;
            labelBasePanelDescription.Text = StringResources.select_queue;
            treeViewPrinters = new CheckBoxTreeView();
            treeViewPrinters.Name = "treeViewPrinters";
            treeViewPrinters.CheckBoxes = true;
            treeViewPrinters.SetBounds(16, 30, 568, 232);
            treeViewPrinters.AfterCheck += treeViewPrinters_AfterCheck;
            panelBaseCenter.Controls.Add(treeViewPrinters);
            // The base page raises NextClick, and the handler decides whether the wizard may
            // proceed.
            NextClick += HVSelectPrinters_NextClick;
        }

        public override Type NextStepType
        {
            get { return typeof(HVConfigureSettings); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // parameters is read both here and on Next; when it is null the page shows an empty
            // tree.
            if (parameters == null)
                return;
            Cursor = Cursors.WaitCursor;
            // Redrawing is held until every host and queue node is added.
            treeViewPrinters.BeginUpdate();
            foreach (HostValue host in HostInfoManager.Instance.GetSelectedHosts())
            {
                TreeNode hostNode = treeViewPrinters.Nodes.Add(host.HostName);
                // picked is null when parameters has no entry for this host; none of that host's
                // queues are then checked.
                HostParam picked = parameters.hostproperty.Find(delegate(HostParam h) { return h.HostName == host.HostName; });
                PrinterList printers = pic.PrinterList(host.HostName);
                for (int i = 0; i < printers.Count; i++)
                {
                    TreeNode printerNode = hostNode.Nodes.Add(printers[i].PrinterName);
                    // Setting Checked here raises AfterCheck with TreeViewAction.Unknown, which
                    // the handler ignores, so preselecting a queue never touches its host box.
                    // Matching is by exact queue name.
                    printerNode.Checked = picked != null && picked.Host_PrinterProperty.Exists(delegate(HostPrinterProperty p) { return p.Key_PrinterName == printerNode.Text; });
                }
            }
            treeViewPrinters.ExpandAll();
            treeViewPrinters.EndUpdate();
            Cursor = Cursors.Default;
        }

        private void treeViewPrinters_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // A host's box checks or clears all its queues.
            if (e.Action != TreeViewAction.Unknown && e.Node.Parent == null)
            {
                // Each child change raises AfterCheck again with Action Unknown, so the cascade
                // stops after one level. Clearing a single queue leaves its host box as it was.
                foreach (TreeNode printerNode in e.Node.Nodes)
                    printerNode.Checked = e.Node.Checked;
            }
        }

        /// <summary>
        /// The checked queues go to parameters.hostproperty, by host; with none, the page stays.
        /// </summary>
        private void HVSelectPrinters_NextClick(object sender, NextClickEventArgs e)
        {
            // Clearing first makes the tree the only source. Queues unchecked since the last Next
            // are dropped, and every HostPrinterProperty is created anew, so values set on the
            // next page before coming back are not carried over.
            parameters.hostproperty.Clear();
            foreach (TreeNode hostNode in treeViewPrinters.Nodes)
            {
                HostParam host = new HostParam();
                host.HostName = hostNode.Text;
                foreach (TreeNode printerNode in hostNode.Nodes)
                {
                    if (!printerNode.Checked)
                        continue;
                    HostPrinterProperty printer = new HostPrinterProperty();
                    // Key_PrinterName names the queue on the host; User_PrinterName starts equal
                    // to it.
                    printer.Key_PrinterName = printer.User_PrinterName = printerNode.Text;
                    host.Host_PrinterProperty.Add(printer);
                }
                // Hosts with no checked queue are left out, so every entry holds at least one
                // queue.
                if (host.Host_PrinterProperty.Count > 0)
                    parameters.hostproperty.Add(host);
            }
            // Example: two hosts with 0 and 3 checked queues give one entry, and the page
            // proceeds. With nothing checked the list is empty, a message is shown and
            // AllowProceed stays false.
            e.AllowProceed = parameters.hostproperty.Count > 0;
            if (!e.AllowProceed)
                MessageBox.Show(ParentForm, StringResources.select_queue, StringResources.configure_printer_settings_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            ((BaseChangeSettingsDlg) ParentForm).NextClickExecuted(this, e);
        }
    }

    /// <summary>
    /// The settings page of the host view's dialog: the queues picked on the page before.
    /// </summary>
    internal class HVConfigureSettings : DVChangeSettings.DVConfigureSettings
    {
        public override Type PrevStepType
        {
            get { return typeof(HVSelectPrinters); }
        }

        /// <summary>
        /// Flattens parameters.hostproperty into one QueueValue per host/queue pair, in host order
        /// and then queue order. For example, host A with q1 and q2 and host B with q3 give A/q1,
        /// A/q2, B/q3. The base page uses this list in place of its own selection.
        /// </summary>
        protected override List<QueueValue> SelectedQueues()
        {
            List<QueueValue> queues = new List<QueueValue>();
            foreach (HostParam host in parameters.hostproperty)
            {
                foreach (HostPrinterProperty printer in host.Host_PrinterProperty)
                {
                    QueueValue queue = new QueueValue();
                    queue.HostName = host.HostName;
                    queue.QueueName = printer.Key_PrinterName;
                    queues.Add(queue);
                }
            }
            return queues;
        }
    }
}
