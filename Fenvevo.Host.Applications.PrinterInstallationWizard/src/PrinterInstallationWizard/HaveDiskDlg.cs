/*
 * Lets the user pick a 32-bit INF file, a 64-bit INF file, or both, and checks each pick before
 * accepting it. Each browse handler asks HostController for the file's driver environment and only
 * then copies the full path into its text box. Typing into either box turns the OK button on or
 * off through the TextChanged handlers. On OK, a pair of files must have equal INF versions, and
 * every 32-bit model must also be in the 64-bit file; a single file is accepted as it is. The two
 * browse buttons share fileOpened.
 */
#region

using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

#endregion

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public partial class HaveDiskDlg : Form
    {
        /// <summary>
        /// Set true once a chosen file has been checked without an exception, even if it was then
        /// refused with a message. Set false after an exception or a refused pair on OK. While it
        /// is false, the next browse starts again from the folder browser's SelectedPath with no
        /// file name.
        /// </summary>
        private bool fileOpened;
        /// <summary>
        /// The last file chosen in either open dialog; it is only read within the handler that set
        /// it.
        /// </summary>
        private string openFileName;
        private readonly PrinterInstallationController pic = new PrinterInstallationController();

        public HaveDiskDlg()
        {
            InitializeComponent();
            // The folder browsers serve only as the start directories of the open dialogs, so
            // neither of them offers a new-folder button.
            folderBrowserDialog_browse32.ShowNewFolderButton =
                folderBrowserDialog_browse64.ShowNewFolderButton = false;
        }


        public RichTextBox TextBoxFile_32
        {
            get => textBoxFile_32;
            set => textBoxFile_32 = value;
        }

        public RichTextBox TextBoxFile_64
        {
            get => textBoxFile_64;
            set => textBoxFile_64 = value;
        }

        /// <summary>
        /// The 32-bit box's text is empty until a 32-bit or environment-neutral INF is accepted;
        /// FilePath prefers it over the 64-bit path.
        /// </summary>
        public String Filepath_32bit => textBoxFile_32.Text;

        public String Filepath_64bit => textBoxFile_64.Text;


        public Button Browse_32
        {
            get => browse_32bit;
            set => browse_32bit = value;
        }

        public Button Browse_64
        {
            get => browse_64bit;
            set => browse_64bit = value;
        }

        private void browse_32bit_Click(object sender, EventArgs e)
        {
            // After a successful browse, the open dialog keeps its last directory and file name
            // for the next browse.
            if (!fileOpened)
            {
                openFileDialog_browse32.InitialDirectory = folderBrowserDialog_browse32.SelectedPath;
                openFileDialog_browse32.FileName = null;
            }
            if (openFileDialog_browse32.ShowDialog() == DialogResult.OK)
            {
                openFileName = openFileDialog_browse32.FileName;
                string result = Path.GetFullPath(openFileName);

                try
                {
                    HostController.HostController.EEnvironment environmentType =
                        HostController.HostController.Instance.GetInfDriverType(result);
                    Stream myStream = openFileDialog_browse32.OpenFile();

                    // The environment is matched by its enum name, so a name containing the
                    // resource text is accepted.
                    if (environmentType.ToString().Contains(StringResources.x_thirtytwo_bit))
                    {
                        textBoxFile_32.Text = result;
                    }
                    else
                    {
                        // An INF of environment "none" serves both environments, so the 32-bit box
                        // accepts it as well.
                        if (environmentType.ToString().Contains("none"))
                        {
                            textBoxFile_32.Text = result;
                        }
                        else
                        {
                            // A refused file leaves the text box as it was, yet fileOpened still
                            // becomes true below.
                            MessageBox.Show(StringResources.select_32_INF_file);
                        }
                    }
                    myStream.Close();
                    fileOpened = true;
                }
                catch (Exception err)
                {
                    // Both the environment query and OpenFile can throw; the text box is then
                    // unchanged.
                    MessageBox.Show(StringResources.erro_loading_file + Environment.NewLine +
                                    err + Environment.NewLine);
                    fileOpened = false;
                }
                Invalidate();
            }
        }

        private void browse_64bit_Click(object sender, EventArgs e)
        {
            if (!fileOpened)
            {
                openFileDialog_browse64.InitialDirectory = folderBrowserDialog_browse64.SelectedPath;
                openFileDialog_browse64.FileName = null;
            }
            if (openFileDialog_browse64.ShowDialog() == DialogResult.OK)
            {
                openFileName = openFileDialog_browse64.FileName;
                string result = Path.GetFullPath(openFileName);

                try
                {
                    HostController.HostController.EEnvironment environmentType =
                        HostController.HostController.Instance.GetInfDriverType(result);
                    Stream myStream = openFileDialog_browse64.OpenFile();
                    // Unlike the 32-bit box, this one refuses an environment-neutral ("none") INF.
                    if (environmentType.ToString().Contains(StringResources.x_sixtyfour_bit))
                    {
                        textBoxFile_64.Text = result;
                    }
                    else
                    {
                        MessageBox.Show(StringResources.select_64bit_inf);
                    }
                    myStream.Close();
                    fileOpened = true;
                }
                catch (Exception err)
                {
                    MessageBox.Show(StringResources.erro_loading_file + Environment.NewLine +
                                    err + Environment.NewLine);
                    fileOpened = false;
                }
                Invalidate();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // With both files given, the check is one-way. For example, 32-bit models {A,B}
            // against 64-bit models {A,B,C} pass, but {A,C} fails on B.
            if (textBoxFile_32.Text != "" && textBoxFile_64.Text != "")
            {
                if (HostController.HostController.Instance.GetInfVersion(textBoxFile_32.Text)
                    .Equals(HostController.HostController.Instance.GetInfVersion(textBoxFile_64.Text)))
                {
                    ArrayList models32 = new ArrayList();
                    HostController.HostController.Instance.GetInfModels(textBoxFile_32.Text, ref models32);

                    ArrayList models64 = new ArrayList();
                    HostController.HostController.Instance.GetInfModels(textBoxFile_64.Text, ref models64);

                    bool matches = true;
                    // ArrayList.Contains compares with Equals, so the model names must match
                    // exactly, including case.
                    for (int i = 0; i < models32.Count; ++i)
                    {
                        if (!models64.Contains(models32[i]))
                        {
                            matches = false;
                            break;
                        }
                    }
                    if (matches)
                    {
                        buttonOk.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show(StringResources.havedisk_error, StringResources.warning_msg,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Clearing the boxes fires both TextChanged handlers, and they disable OK
                        // as well; the user must browse again.
                        textBoxFile_32.Text = "";
                        textBoxFile_64.Text = "";
                        fileOpened = false;
                        buttonOk.Enabled = false;
                    }
                }
                else
                {
                    MessageBox.Show(StringResources.havedisk_error, StringResources.warning_msg, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    textBoxFile_32.Text = "";
                    textBoxFile_64.Text = "";
                    fileOpened = false;
                    buttonOk.Enabled = false;
                }
            }
            else
            {
                // A single file needs no cross-check, so OK is accepted for whichever box is
                // filled.
                if (textBoxFile_32.Text != "")
                {
                    buttonOk.DialogResult = DialogResult.OK;
                }
                else
                {
                    if (textBoxFile_64.Text != "")
                    {
                        buttonOk.DialogResult = DialogResult.OK;
                    }
                }
            }
            // The button gave its form its DialogResult before this handler ran.
            DialogResult = buttonOk.DialogResult;
        }

        /// <summary>
        /// OK is enabled when either box has non-blank text and at least one browse button is
        /// enabled. Otherwise OK is disabled.
        /// </summary>
        private void textBoxFile_32_TextChanged(object sender, EventArgs e)
        {
            // One INF file is enough: the callers take one file per Have Disk.
            if (textBoxFile_32.Text.Trim().Length > 0 || textBoxFile_64.Text.Trim().Length > 0)
            {
                if (browse_32bit.Enabled || browse_64bit.Enabled)
                {
                    buttonOk.Enabled = true;
                    return;
                }
            }

            // Neither browse button is enabled, so no file can be picked; a message is shown
            // before OK is disabled.
            if (!browse_32bit.Enabled && !browse_64bit.Enabled)
            {
                MessageBox.Show("Error Message about both buttons being disabled");
            }

            buttonOk.Enabled = false;
        }

        /// <summary>
        /// Mirrors the 32-bit handler and reads both boxes, so a change to either box yields the
        /// same OK state.
        /// </summary>
        private void textBoxFile_64_TextChanged(object sender, EventArgs e)
        {
            // One INF file is enough: the callers take one file per Have Disk.
            if (textBoxFile_32.Text.Trim().Length > 0 || textBoxFile_64.Text.Trim().Length > 0)
            {
                if (browse_32bit.Enabled || browse_64bit.Enabled)
                {
                    buttonOk.Enabled = true;
                    return;
                }
            }

            if (!browse_32bit.Enabled && !browse_64bit.Enabled)
            {
                MessageBox.Show("Error Message about both buttons being disabled");
            }

            buttonOk.Enabled = false;
        }
    }
}
