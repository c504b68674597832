namespace Fenvevo.Account.Applications.KMACImport
{
	/// <summary>
	/// Credentials of a network device for authentication.
	/// </summary>
	internal class Credentials
	{
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public Credentials()
		{
			
		}
		
		#endregion
		
		#region Public Fields
		
		/// <summary>
		/// password code.
		/// </summary>
		public string Code_Password = null;
		
		/// <summary>
		/// user ID code.
		/// </summary>
		public string Code_UserID = null;
		
		/// <summary>
		/// administrator code.
		/// </summary>
		public string Code_Admin = null;

		/// <summary>
		/// Community of a network device.
		/// </summary>
		public string Community = null;
		
		/// <summary>
		/// Serial Number of a network device.
		/// </summary>
		public string SerialNumber = null;
		
		#endregion
	}
}
