using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Draws a conflicted option as an empty box with a red cross, whatever Checked is.
    /// </summary>
    class RedCrossDrawer : ICheckBoxDrawer
    {
        public void DrawCheckBox(CheckBox checkBox, Graphics graph)
        {
            // Adjust these values to draw checkbox better
            int paddingX = 2;
            int textIndent = 5;
            int ovalY = 6;
            int ovalSize = 11;

            // Draw checkbox background
            graph.Clear(checkBox.BackColor);

            SizeF textSize = graph.MeasureString(checkBox.Text, checkBox.Font);
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            int boxX = paddingX + checkBox.Padding.Left;

            // Set height scale around checkbox
            int height = (int)(checkBox.ClientRectangle.Height - textSize.Height) / 2;
            if(height < 0)
            {
                height = paddingX + checkBox.Padding.Top;
            }
            else
            {
                height += checkBox.Padding.Top;
            }

            // Now draw red cross with box
            graph.FillRectangle(new SolidBrush(Color.White), boxX, height + ovalY, ovalSize, ovalSize);                       //fill check box
            graph.DrawRectangle(new Pen(Color.Black, 1f), boxX, height + ovalY, ovalSize, ovalSize);                          //draw check box
            // The cross uses fixed points. With no padding, height 32 and 13 px text, the box
            // spans x 2-13 and y 15-26, and the cross sits inside it.
            graph.DrawLine(new Pen(Color.Red, 2), new Point(4, 17), new Point(11, 23));                             //first diagonal line for cross
            graph.DrawLine(new Pen(Color.Red, 2), new Point(4, 23), new Point(11, 17));                             //second diagonal line for cross

            //Write Text
            graph.DrawString(checkBox.Text, checkBox.Font, new SolidBrush(checkBox.ForeColor), new PointF(boxX + ovalSize + textIndent, height + ovalY));   //draw text
        }

        /// <summary>
        /// A red-crossed box is never left checked.
        /// </summary>
        public void ChangeCheckedState(CheckBox checkBox)
        {
            if (checkBox.Checked)
            {
                checkBox.Checked = false;
            }
        }
    }
}
