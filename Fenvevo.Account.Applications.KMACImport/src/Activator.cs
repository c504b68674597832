using System;
using System.Collections.Generic;
using ICSharpCode.Core;

namespace Fenvevo.Account.Applications.KMACImport
{
	/// <summary>
	/// Activator of the add-in, called by the core services.
	/// </summary>
	public class Activator : Fenvevo.Core.Extension.IActivator
	{
		#region Consructors

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public Activator()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class, with the specified owner.
		/// </summary>
		/// <param name="pOwner">
		/// that own the activator
		/// </param>
		public Activator(Object pOwner)
		{
			// The owner is only stored; OwnerChanged is raised by the Owner setter, not here.
			this.pOwner = pOwner;
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Stays null when the parameterless constructor is used, until Owner is set.
		/// </summary>
		Object pOwner;
		
		/// <summary>
		/// Gets or sets the owner of this object.
		/// </summary>
		public Object Owner
		{
			get
			{
				return this.pOwner;
			}
			set
			{
				this.pOwner = value;
				if (OwnerChanged != null)
					OwnerChanged(this, EventArgs.Empty);
			}
		}
		#endregion
		
		#region Events
		
		/// <summary>
		/// occurs when the owner of this object changes.
		/// </summary>
		public event EventHandler OwnerChanged;
		
		#endregion
		
		
		#region Public Methods

		/// <summary>
		/// do something, when the application has been launched.
		/// </summary>
		/// <param name="args">
		/// A dictionnary that contained the arguments, came from Core Services.
		/// </param>
		public void Start(Dictionary<String, String[]> args) { }
		
		/// <summary>
		/// do something generally when the core service initializes the Add-In.
		/// </summary>
		/// <param name="args">
		/// A dictionnary that contained the arguments, came from Core Services.
		/// </param>
		public void Initialize(Dictionary<String, String[]> args)
		{
			// Register the neutral strings. (not translated)
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Fenvevo.Account.Applications.KMACImport.Resources.StringResource));
			// Only the neutral (untranslated) strings are registered here, so lookups in this
			// module fall back to the StringResource texts whatever culture the host runs in.
			ResourceService.RegisterNeutralStrings(rm);
		}
		
		/// <summary>
		/// do something, when the core service closes the Add-In.
		/// </summary>
		/// <param name="args">
		/// A dictionnary that contained the arguments, came from Core Services.
		/// </param>
		public void Stop(Dictionary<String, String[]> args)
		{
			
		}

		#endregion
	}
}
