namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    using System;

    /// <summary>
    /// This class extends the EventArgs for boolean events
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        #region Variables

        /// <summary>
        /// A boolean value
        /// </summary>
        private bool trigger;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoolEventArgs" /> class.
        /// </summary>
        /// <param name="trigger">The value</param>
        public BoolEventArgs(bool trigger)
        {
            // Stores the value as given; the setter may change it later, so handlers that share
            // one instance see each other's changes.
            this.trigger = trigger;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Trigger property.
        /// </summary>
        public bool Trigger
        {
            // Returns the value set by the constructor or by the last set call.
            get
            {
                return this.trigger;
            }

            set
            {
                this.trigger = value;
            }
        }
        #endregion
    }
}
