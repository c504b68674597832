using System;
using System.Runtime.InteropServices;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// The window-menu calls of the upgrade forms: the process forms remove the Close item of their
    /// system menu while the upgrade runs. Where the window system has no User32 (Mono on Linux),
    /// the calls do nothing and the forms' FormClosing handlers still keep them open.
    /// </summary>
    internal static class PrinterUpgradeControl
    {
        /// <summary>
        /// RemoveMenu flag: nPosition is the item's position, not its command id.
        /// </summary>
        public const int MF_BYPOSITION = 0x400;

        [DllImport("User32", EntryPoint = "RemoveMenu")]
        private static extern int NativeRemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

        [DllImport("User32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr NativeGetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("User32", EntryPoint = "GetMenuItemCount")]
        private static extern int NativeGetMenuItemCount(IntPtr hMenu);

        /// <summary>
        /// Blocks the close button in window's menu.
        /// </summary>
        public static int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags)
        {
            if (hMenu == IntPtr.Zero)
            {
                return 0;
            }
            return NativeRemoveMenu(hMenu, nPosition, wFlags);
        }

        /// <summary>
        /// The system menu of the window; zero where there is none.
        /// </summary>
        public static IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert)
        {
            try
            {
                return NativeGetSystemMenu(hWnd, bRevert);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static int GetMenuItemCount(IntPtr hMenu)
        {
            if (hMenu == IntPtr.Zero)
            {
                return 0;
            }
            return NativeGetMenuItemCount(hMenu);
        }
    }
}
