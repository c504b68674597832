using System;
using System.Runtime.InteropServices;

namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard
{
    /// <summary>
    /// The window-menu calls of the uninstallation wizards, as 005's BaseHostViewControl declares
    /// them (that class is internal to its assembly).
    /// </summary>
    internal class BaseHostUnInstallControl
    {
        /// <summary>
        /// Removes an item of a menu; wFlags 0x400 takes nPosition as the item's position.
        /// </summary>
        [DllImport("User32")]
        public static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

        /// <summary>
        /// The system menu of the window.
        /// </summary>
        [DllImport("User32")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// The number of items of the menu.
        /// </summary>
        [DllImport("User32")]
        public static extern int GetMenuItemCount(IntPtr hWnd);
    }
}
