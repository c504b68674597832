using log4net;

namespace Fenvevo.Host.HostController
{
#	region PortSettings object

	/// <summary>
	/// This object includes the port settings for TBCP and Guarantees
	/// </summary>
	public class PrintPortObject
	{
        /// <summary>
        /// This is the name of the port
        /// </summary>
		public string PortName 
		{
			get { return _PortName; }
			set { _PortName = value; }
		}
		/// <summary>
		/// Every string here starts as an empty string rather than null, so readers can test for
		/// empty without a null check.
		/// </summary>
		private string _PortName = "";

        /// <summary>
        /// This is the Monitor Used for this port
        /// </summary>
		public string Monitor 
		{
			get { return _Monitor; }
			set { _Monitor = value; }
		}
		private string _Monitor = "";

        /// <summary>
        /// This is a description of the port
        /// </summary>
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		private string _Description = "";

        /// <summary>
        /// This is the Port Address of the port.  Please note, for TCP/IP Monitors, 
        /// the address (by default) will be ip:portnum    example --->    203.0.113.1:9100
        /// </summary>
		public string PortAddress 
		{
            get { return _PortAddress; }
			set { _PortAddress = value; }
		}
		private string _PortAddress = "";
	}

#	endregion



    /// <summary>
    /// This object includes all the settings for the Policy Manager Server.
    /// </summary>
    public class PolicyManagerObject
    {
        private bool policyManagerInstall = false;
        private bool policyManager = false;
        private string userName = "";
        private string password = "";
        private string server = "";
        /// <summary>
        /// Kept as a string, not a number, so no range or format is checked here; an empty string
        /// is the unset value.
        /// </summary>
        private string port = "";
        private AuthentTypes authent = AuthentTypes.SPECIFY;
        private NotificationTypes notify = NotificationTypes.POPUP;
        private bool displayUserAcctInfo = false;

        /// <summary>
        /// Resets every field to the same value its initializer already gave, so a new object
        /// always starts with empty strings, both flags false, SPECIFY and POPUP.
        /// </summary>
        public PolicyManagerObject()
        {
            policyManager = false;
            policyManagerInstall = false;
            userName = "";
            password = "";
            server = "";
            port = "";
            authent = AuthentTypes.SPECIFY;
            notify = NotificationTypes.POPUP;
            displayUserAcctInfo = false;
        }

        public enum AuthentTypes
        {
            /// <summary>
            /// Zero is the field default and what the constructor sets, so an unassigned or
            /// zero-valued Authent means SPECIFY, where UserName and Password are the credentials
            /// in use.
            /// </summary>
            SPECIFY = 0,
            WINDOWS = 1,
        }

        public enum NotificationTypes
        {
            /// <summary>
            /// Values start at 1, so default(NotificationTypes) is 0 and matches no named member;
            /// the field initializer and constructor set POPUP explicitly for that reason.
            /// </summary>
            POPUP = 1,
            NOPOPUP_CONTINUE_PRINT = 2,
            NOPOPUP_CANCEL_PRINT = 3,
        }



        public bool IsPolicyManagerInstall
        {
            get { return policyManagerInstall; }
            set { policyManagerInstall = value; }
        }

        public bool PolicyManager
        {
            get { return policyManager; }
            set { policyManager = value; }
        }


        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        public AuthentTypes Authent
        {
            get { return authent; }
            set { authent = value; }
        }

        public NotificationTypes Notify
        {
            get { return notify; }
            set { notify = value; }
        }

        public bool DisplayUserAcctInfo
        {
            get { return displayUserAcctInfo; }
            set { displayUserAcctInfo = value; }
        }
    }
	
#	region Enums

    /// <summary>
	/// This enum gives the "Front Panel" message options
	/// </summary>
	public enum FrontPanelMessageTypes
	{
	/// <summary>
	/// Zero is Off in both enums, so a default or unset value disables the feature.
	/// </summary>
	Off = 0,
	JobName = 1,
	UserName = 2,
	Department = 3,
	}

	/// <summary>
	/// This enum gives some options for sending email notifications when a job is completed
	/// </summary>
	public enum JobEmailNotificationTypes
	{
	Off = 0,
	UseSpecific = 1,
	Prompt = 2,
	}

#	endregion
}
