namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    using System;

    /// <summary>
    /// This class extends the EventArgs for next click events
    /// </summary>
    internal class NextClickEventArgs : EventArgs
    {
        #region Public Fields

        /// <summary>
        /// Define if the user should proceed
        /// </summary>
        public bool AllowProceed = true;

        #endregion
    }
}
