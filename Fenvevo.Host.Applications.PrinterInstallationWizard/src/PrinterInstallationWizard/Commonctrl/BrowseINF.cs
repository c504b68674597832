/*
 * A small modal file chooser. The caller sets up OpenDlg and, if wanted, the help label, then
 * shows the form and reads FilePath after OK. Browse copies the chosen file into the path box.
 * Every edit of the box copies the text back into the dialog's FileName, so Browse opens on the
 * typed path. OK is enabled only while the box holds some non-whitespace text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Commonctrl
{
    /// <summary>
    /// Picks one file: a path box, Browse (the open dialog the caller sets up), an optional help
    /// text, OK and Cancel.
    /// </summary>
    public class BrowseINF : Form
    {
        private readonly OpenFileDialog openDlg = new OpenFileDialog();
        private readonly Label helptext = new Label();
        private readonly TextBox textBoxPath = new TextBox();
        private readonly Button buttonBrowse = new Button();
        private readonly Button buttonOk = new Button();
        private readonly Button buttonCancel = new Button();

        public BrowseINF()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 110);
            helptext.SetBounds(12, 10, 436, 20);
            // Stays hidden until the caller makes it visible through Helptext.
            helptext.Visible = false;
            textBoxPath.SetBounds(12, 36, 350, 22);
            buttonBrowse.SetBounds(370, 35, 78, 24);
            buttonBrowse.Text = LocalizeManager.GetLocalized("Browse...");
            buttonBrowse.Click += delegate
            {
                // Cancelling the open dialog leaves the box as it was.
                if (openDlg.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPath.Text = openDlg.FileName;
                }
            };
            buttonOk.SetBounds(284, 74, 78, 24);
            buttonOk.Text = StringResources.ok;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.SetBounds(370, 74, 78, 24);
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            textBoxPath.TextChanged += delegate
            {
                // This also runs when Browse sets the text, so FileName always equals the box
                // text.
                openDlg.FileName = textBoxPath.Text;
                buttonOk.Enabled = textBoxPath.Text.Trim().Length > 0;
            };
            // Starts disabled because the box starts empty and TextChanged has not run yet.
            buttonOk.Enabled = false;
            Controls.AddRange(new Control[] { helptext, textBoxPath, buttonBrowse, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The open dialog of Browse; OpenDlg.FileName is the chosen file.
        /// </summary>
        public OpenFileDialog OpenDlg
        {
            get { return openDlg; }
        }

        public Label Helptext
        {
            get { return helptext; }
        }

        public string FilePath
        {
            // Returns the text as typed, without trimming; OK only requires that it is not all
            // whitespace.
            get { return textBoxPath.Text; }
        }
    }
}
