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
            int boxY = 6;
            int boxSize = 11;

            // Draw checkbox background
            graph.Clear(checkBox.BackColor);

            SizeF textSize = graph.MeasureString(checkBox.Text, checkBox.Font);
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            int boxX = paddingX + checkBox.Padding.Left;

            // Set height scale around checkbox
            int top = (int)(checkBox.ClientRectangle.Height - textSize.Height) / 2;
            if(top < 0)
            {
                top = paddingX + checkBox.Padding.Top;
            }
            else
            {
                top += checkBox.Padding.Top;
            }

            // Now draw red cross with box
            graph.FillRectangle(Brushes.White, boxX, top + boxY, boxSize, boxSize);                       //fill check box
            graph.DrawRectangle(Pens.Black, boxX, top + boxY, boxSize, boxSize);                          //draw check box
            // The cross sits inside the box: with no padding, height 32 and 13 px text, the box
            // spans x 2-13 and y 15-26, and the cross runs from (4, 17) to (11, 23).
            using (Pen cross = new Pen(Color.Red, 2))
            {
                graph.DrawLine(cross, new Point(boxX + 2, top + boxY + 2), new Point(boxX + 9, top + boxY + 8));                             //first diagonal line for cross
                graph.DrawLine(cross, new Point(boxX + 2, top + boxY + 8), new Point(boxX + 9, top + boxY + 2));                             //second diagonal line for cross
            }

            //Write Text
            using (SolidBrush text = new SolidBrush(checkBox.ForeColor))
            {
                graph.DrawString(checkBox.Text, checkBox.Font, text, new PointF(boxX + boxSize + textIndent, top + boxY));   //draw text
            }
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
