/*
 * Adapts the wizard page's events for the change-settings pages. The base EnableNext is re-raised
 * with this namespace's BoolEventArgs, and the Next click is forwarded as NextClickEventArgs to
 * the pages' own NextClick handlers.
 */
using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    /// <summary>
    /// A page of the change-settings dialogs: the wizard page BaseHostViewControl, whose Next click
    /// and EnableNext carry this namespace's event arguments.
    /// </summary>
    internal class BaseConfigurePrinterControl : BaseHostViewControl
    {
        private EventHandler<BoolEventArgs> enableNextHandlers;

        public BaseConfigurePrinterControl()
        {
            // Subscribed once for each instance, carrying Trigger over unchanged. Nothing is
            // re-raised while no handler is attached.
            base.EnableNext += delegate(object sender, PrinterInstallationWizard.BoolEventArgs e)
            {
                if (enableNextHandlers != null)
                {
                    enableNextHandlers(sender, new BoolEventArgs(e.Trigger));
                }
            };
        }

        public new event EventHandler<BoolEventArgs> EnableNext
        {
            add { enableNextHandlers += value; }
            remove { enableNextHandlers -= value; }
        }

        protected new event EventHandler<NextClickEventArgs> NextClick;

        public new void buttonNext_click(object sender, EventArgs ea)
        {
            if (NextClick != null)
            {
                // The caller must pass a NextClickEventArgs; any other EventArgs makes the cast
                // throw.
                NextClick(sender, (NextClickEventArgs) ea);
            }
        }
    }
}
