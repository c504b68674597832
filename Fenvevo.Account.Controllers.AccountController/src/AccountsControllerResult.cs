/*
 * Holds an account outcome for one device: a success flag, a reason, an account value and a count,
 * each a plain read-write property that stores any value, null included, without checks.
 */
namespace Fenvevo.Account.Controllers.AccountController.ValueObjects
{
	public class AccountsControllerResult
	{
		public const string ACCOUNT_CONTROLLER_RESULT = "ACCOUNT_CONTROLLER_RESULT";
		public const string ACCOUNT_CONTROLLER_CANCLE_EVENT = "ACCOUNT_CONTROLLER_CANCLE_EVENT";
		private string deviceID;
		private bool result;
		private string reason;
		private AccountsValue account;
		public string DeviceID {
			get { 
				return deviceID; 
			}	
			set { 
				deviceID = value; 
			}	
		}
		public bool Result {
			get { 
				return result; 
			}	
			set { 
				result = value; 
			}	
		}
		public string Reason {
			get { 
				return reason; 
			}	
			set { 
				reason = value; 
			}	
		}
		public AccountsValue Account {
			get { 
				return account; 
			}	
			set { 
				account = value; 
			}	
		}
		/// <summary>
		/// Each new instance starts with a count of one, not zero.
		/// </summary>
		private int count = 1;
		public int Count {
			get { 
				return count; 
			}	
			set { 
				count = value; 
			}	
		}
	}
}
