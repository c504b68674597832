using System;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// A device option's check box: in the Normal style it is a plain check box; in the other
    /// styles an ICheckBoxDrawer draws it and keeps its state when it is clicked.
    /// </summary>
    public class CustomCheckBox : CheckBox
    {
        private CheckBoxVisualStyle visualStyle = CheckBoxVisualStyle.Normal;
        private ICheckBoxDrawer drawer;

        public CheckBoxVisualStyle VisualStyle
        {
            get { return visualStyle; }
            set
            {
                visualStyle = value;
                switch (value)
                {
                    case CheckBoxVisualStyle.Red:
                        drawer = new RedCrossDrawer();
                        break;
                    case CheckBoxVisualStyle.Grey:
                        drawer = new GreyCheckBoxDrawer(false);
                        break;
                    case CheckBoxVisualStyle.GreyCheck:
                        drawer = new GreyCheckBoxDrawer(true);
                        break;
                    default:
                        drawer = null;
                        break;
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (drawer == null)
            {
                base.OnPaint(pevent);
                return;
            }
            drawer.DrawCheckBox(this, pevent.Graphics);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (drawer != null)
            {
                drawer.ChangeCheckedState(this);
            }
            base.OnCheckedChanged(e);
        }
    }
}
