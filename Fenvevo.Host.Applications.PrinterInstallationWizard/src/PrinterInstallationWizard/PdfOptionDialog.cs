/*
 * Gives derived dialogs three layout helpers. SetupDialog makes a fixed 360-pixel-wide dialog
 * centred on its owner, AddRow places a caption and a field on a 28-pixel row grid, and AddButtons
 * adds OK and Cancel at a given top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The layout shared by the small PDF option dialogs: rows of a caption and a field, and the
    /// OK and Cancel buttons below them.
    /// </summary>
    public class PdfOptionDialog : Form
    {
        protected void SetupDialog(string name, string text, int height)
        {
            Name = name;
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, height);
        }

        protected void AddRow(int row, string label, Control field)
        {
            Label caption = new Label();
            caption.Text = label;
            // The caption is placed three pixels below its field (y 15 + 28n against 12 + 28n) so
            // the texts line up; for row 4 that gives 127 and 124.
            caption.SetBounds(12, 15 + row * 28, 130, 20);
            field.SetBounds(148, 12 + row * 28, 200, 22);
            Controls.Add(caption);
            Controls.Add(field);
        }

        /// <summary>
        /// OK gets no DialogResult, so the form stays open until the handler passed in sets one.
        /// Cancel closes with DialogResult.Cancel. Enter and Esc trigger them through AcceptButton
        /// and CancelButton.
        /// </summary>
        protected void AddButtons(int top, EventHandler ok)
        {
            Button buttonOk = new Button();
            buttonOk.Name = "buttonOk";
            buttonOk.Text = StringResources.ok;
            buttonOk.SetBounds(180, top, 80, 24);
            buttonOk.Click += ok;
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            Button buttonCancel = new Button();
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.SetBounds(268, top, 80, 24);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
        }
    }
}
