namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// implements base functionality for the change setting dialogs
    /// </summary>
    internal class BaseChangeSettingsDlg : Form
    {
        #region Events

        /// <summary>
        /// This event is fired when a next button is clicked
        /// </summary>
        public EventHandler<NextClickEventArgs> NextClickExecuted;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseChangeSettingsDlg" /> class.
        /// </summary>
        public BaseChangeSettingsDlg()
        {
            
        }
        #endregion
     
        #region Protected Methods

        /// <summary>
        /// This function is called when the next button of the Wizardgroup ic clicked.
        /// </summary>
        /// <param name="sender">The object which sends the event</param>
        /// <param name="args">Arguments about the event</param>
        protected virtual void buttonNextClick_Executed(object sender, NextClickEventArgs args)
        {
            
        }

        #endregion
    }
}
