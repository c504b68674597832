using System.Drawing;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.Properties
{
    /// <summary>
    /// The part's own images: blank placeholders of the tool buttons' size.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap clearQuickSearch;

        /// <summary>
        /// The image of the button that clears the quick search.
        /// </summary>
        internal static Bitmap Clear_Quick_Search
        {
            get
            {
                if (clearQuickSearch == null)
                {
                    clearQuickSearch = new Bitmap(16, 16);
                }
                return clearQuickSearch;
            }
        }
    }
}
