namespace Fenvevo.Account.Controllers.AccountController.ValueObjects
{
	/// <summary>
	/// An account of an accounting device, as an account controller result carries it.
	/// </summary>
	public class AccountsValue
	{
		private string accountId;
		private string accountName;
		public string AccountId {
			get { 
				return accountId; 
			}	
			set { 
				accountId = value; 
			}	
		}
		public string AccountName {
			get { 
				return accountName; 
			}	
			set { 
				accountName = value; 
			}	
		}
	}
}
