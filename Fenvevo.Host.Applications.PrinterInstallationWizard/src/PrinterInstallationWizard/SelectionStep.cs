using System;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The first page of the printer installation wizard: install for discovered devices, or
    /// without a device. Next leads to the device list or to the driver selection.
    /// Placeholder page: only the choice the wizard reads.
    /// </summary>
    internal class SelectionStep : BaseHostViewControl
    {
        private readonly RadioButton radioDevice = new RadioButton();
        private readonly RadioButton radioNoDevice = new RadioButton();

        public SelectionStep()
        {
            radioDevice.Text = LocalizeManager.GetLocalized("Install printers for discovered devices");
            radioDevice.SetBounds(32, 40, 520, 24);
            radioDevice.Checked = true;
            radioNoDevice.Text = LocalizeManager.GetLocalized("Install printers without a device");
            radioNoDevice.SetBounds(32, 72, 520, 24);
            panelBaseCenter.Controls.Add(radioDevice);
            panelBaseCenter.Controls.Add(radioNoDevice);
            labelBaseTopCaption.Text = LocalizeManager.GetLocalized("Install printers");
            labelBaseTopDescription.Text = LocalizeManager.GetLocalized("Choose whether the printers print to discovered devices.");
            // No check on this page: Next moves on at once.
            this.NextClick += delegate
            {
                ((BaseHostViewDlg)this.ParentForm).NextClickExecuted(this, new NextClickEventArgs());
            };
        }

        public override Type NextStepType
        {
            get
            {
                if (parameters != null)
                {
                    parameters.SourceType = radioDevice.Checked ? SourceType.Device : SourceType.NoDevice;
                    parameters.ViewType = ViewType.HostView;
                }
                return radioDevice.Checked ? typeof(DeviceListControl) : typeof(DriverSelection);
            }
        }
    }
}
