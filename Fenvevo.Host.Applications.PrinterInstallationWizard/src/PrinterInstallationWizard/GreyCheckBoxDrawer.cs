/*
 * Paints a checkbox as disabled, with grey text and a fixed checked or unchecked glyph. It also
 * sets the control's Checked back to that fixed state whenever it differs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Draws an option the user cannot change as a greyed box, checked or not, and keeps its state.
    /// </summary>
    class GreyCheckBoxDrawer : ICheckBoxDrawer
    {
        private readonly bool isChecked;

        public GreyCheckBoxDrawer(bool isChecked)
        {
            this.isChecked = isChecked;
        }

        public void DrawCheckBox(CheckBox checkBox, Graphics graph)
        {
            graph.Clear(checkBox.BackColor);
            Size boxSize = CheckBoxRenderer.GetGlyphSize(graph, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
            // The glyph sits 2 px inside the left padding and is centred vertically; for example,
            // a client height of 24 with a 13 px glyph gives a top of 5.
            Rectangle box = new Rectangle(checkBox.Padding.Left + 2, (checkBox.ClientRectangle.Height - boxSize.Height) / 2, boxSize.Width, boxSize.Height);
            ControlPaint.DrawCheckBox(graph, box, ButtonState.Inactive | (isChecked ? ButtonState.Checked : ButtonState.Normal));
            // The text starts 4 px right of the glyph and 1 px higher, in the system grey text
            // colour.
            TextRenderer.DrawText(graph, checkBox.Text, checkBox.Font, new Point(box.Right + 4, box.Top - 1), SystemColors.GrayText);
        }

        public void ChangeCheckedState(CheckBox checkBox)
        {
            // A user toggle is reverted, and assigning only on a difference avoids setting a value
            // the box already has.
            if (checkBox.Checked != isChecked)
            {
                checkBox.Checked = isChecked;
            }
        }
    }
}
