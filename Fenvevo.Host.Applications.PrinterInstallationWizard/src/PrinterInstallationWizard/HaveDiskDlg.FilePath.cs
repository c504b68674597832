namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The Have Disk dialog's file filter and the file it gives.
    /// </summary>
    public partial class HaveDiskDlg
    {
        /// <summary>
        /// The filter of both open dialogs.
        /// </summary>
        public string FileFilter
        {
            set
            {
                openFileDialog_browse32.Filter = value;
                openFileDialog_browse64.Filter = value;
            }
        }

        /// <summary>
        /// The chosen INF file: the 32-bit one, or the 64-bit one when no 32-bit file was chosen.
        /// </summary>
        public string FilePath
        {
            get { return Filepath_32bit.Length > 0 ? Filepath_32bit : Filepath_64bit; }
        }
    }
}
