using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using System;
using System.Runtime.InteropServices; 
using System.Windows.Forms;

// Base class for the dynamic navigation. All user control should inherits from this class.
namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Base class for the dynamic navigation. All user control should inherits from this class.
    /// </summary>
    internal partial class BaseHostViewControl : UserControl
    {
        private bool isFinishDialog;
        private bool nextButtonEnabled;
        private bool backButtonEnabled;
        protected EventHandler<EventArgs> nextQuery;
        protected EventHandler<BoolEventArgs> enableNext;
        protected PrinterInstallParameter parameters;

        /// <summary>
        /// Blocks the close button in window's menu
        /// </summary>
        /// <param name="hMenu">Handle to the menu that contain the new menu item</param>
        /// <param name="nPosition">Position of the new menu item</param>
        /// <param name="wFlags">Flags for the new menu item</param>
        /// <returns>Reference to another dynamic link library</returns>
        [DllImport("User32", EntryPoint = "RemoveMenu")]
        private static extern int NativeRemoveMenu(
            IntPtr hMenu,       // handle of menu
            int nPosition,      // menu item to remove
            int wFlags          // menu item flags
        );

        /// <summary>
        /// Get the system menu of our Wizard.
        /// </summary>
        /// <param name="hWnd">Handle to the window </param>
        /// <param name="bRevert">Revert flag</param>
        /// <returns>Handle of menu item</returns>
        [DllImport("User32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr NativeGetSystemMenu(
            IntPtr hWnd,        // Handle to window
            bool bRevert        // Revert flag
        );

        /// <summary>
        /// Get the number of menu items.
        /// </summary>
        /// <param name="hWnd">Handle to the window menu</param>
        /// <returns>Integer number of Menu items</returns>
        [DllImport("User32", EntryPoint = "GetMenuItemCount")]
        private static extern int NativeGetMenuItemCount(
            IntPtr hWnd         // Handle to window
        );

        /// <summary>
        /// RemoveMenu flag: nPosition is the item's position, not its command id.
        /// </summary>
        public const int MF_BYPOSITION = 0x400;

        // Where the window system has no User32 (Mono on Linux) the menu calls do nothing.
        public static int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags)
        {
            return hMenu == IntPtr.Zero ? 0 : NativeRemoveMenu(hMenu, nPosition, wFlags);
        }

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

        public static int GetMenuItemCount(IntPtr hWnd)
        {
            return hWnd == IntPtr.Zero ? 0 : NativeGetMenuItemCount(hWnd);
        }

        /// <summary>
        /// Each page creates and owns its own controller instance.
        /// </summary>
        protected PrinterInstallationController pic = new PrinterInstallationController();
        public event EventHandler EnableFinishThread;   

        // Ctor
        public BaseHostViewControl()
        {
            InitializeComponent();
            // The Next and Back buttons start enabled until a page sets NextButtonEnable or
            // BackButtonEnable to false.
            this.nextButtonEnabled = true;
            this.backButtonEnabled = true;
        }

        public bool IsFinishDialog
        {
            get
            {
                return isFinishDialog;
            }
            set
            {
                isFinishDialog = value;
            }
        }

        /// <summary>
        /// This is the successor for pages that do not override it.
        /// </summary>
        public virtual Type NextStepType
        {
            get
            {
                return typeof(SelectPrinterModel);
            }
        }

        /// <summary>
        /// Null unless a page overrides it.
        /// </summary>
        public virtual Type PrevStepType
        {
            get
            {
                return null;
            }
        }

        public virtual void ClearHB()
        {
        }

        public PrinterInstallParameter Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        /// <summary>
        /// True unless a page overrides it.
        /// </summary>
        public virtual bool NavigationButtonsVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Explicit accessors keep the handlers in the protected field nextQuery. A field-like
        /// event can only be invoked inside its declaring class, so this lets derived pages raise
        /// it themselves.
        /// </summary>
        public event EventHandler<EventArgs> NextQuery
        {
            add
            {
                nextQuery += value;
            }
            remove
            {
                nextQuery -= value;
            }
        }

        /// <summary>
        /// Raised only by buttonBack_click, which passes the caller's sender and arguments
        /// unchanged.
        /// </summary>
        protected event EventHandler<EventArgs> BackClick;

        /// <summary>
        /// Raised by buttonNext_click with the caller's arguments cast to NextClickEventArgs.
        /// </summary>
        protected event EventHandler<NextClickEventArgs> NextClick;

        /// <summary>
        /// This uses the same pattern as NextQuery: derived pages invoke enableNext directly to
        /// send a BoolEventArgs to subscribers.
        /// </summary>
        public event EventHandler<BoolEventArgs> EnableNext
        {
            add
            {
                enableNext += value;
            }
            remove
            {
                enableNext -= value;
            }
        }

        /// <summary>
        /// Next button enable
        /// </summary>
        /// <value>
        /// True, if the button is enabled, false otherwise
        /// </value>
        public virtual bool NextButtonEnable
        {
            get
            {
                return nextButtonEnabled;
            }
            set
            {
                nextButtonEnabled = value;
            }
        }

        /// <summary>
        /// Back button enable
        /// </summary>
        /// <value>
        /// True, if the button is enabled, false otherwise
        /// </value>
        public virtual bool BackButtonEnable
        {
            get
            {
                return backButtonEnabled;
            }
            set
            {
                backButtonEnabled = value;
            }
        }

        public void TriggerEnableFinishThread()
        {
            // Without subscribers the call does nothing.
            if (this.EnableFinishThread != null)
            {
                this.EnableFinishThread.Invoke(this, EventArgs.Empty);
            }
        }

        public void ShowErrorMessage()
        {
            // The containing form is passed as owner, so the message box is modal to the wizard
            // window.
            MessageBox.Show(
                this.ParentForm,
                StringResources.error_case_check,
                StringResources.driver_installation_msg_title,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        public void buttonNext_click(object sender, EventArgs ea)
        {
            if (this.NextClick != null)
            {
                // The cast throws InvalidCastException unless the caller passes a
                // NextClickEventArgs. With no NextClick subscribers the cast is never reached.
                this.NextClick.Invoke(sender, (NextClickEventArgs)ea);
            }
        }
        public void buttonBack_click(object sender, EventArgs ea)
        {
            if (this.BackClick != null)
            {
                this.BackClick.Invoke(sender, ea);
            }
        }
    }
}
