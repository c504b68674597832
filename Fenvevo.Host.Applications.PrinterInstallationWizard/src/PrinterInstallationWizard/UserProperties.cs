/*
 * A modal dialog that edits one UserValue's login name, user name and password. On load, the
 * object's fields are copied into the text boxes. Clicking OK validates the entries, copies the
 * text back into the same object and closes with DialogResult.OK, so the caller reads the edited
 * object through User. Cancel closes without writing anything back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	public partial class UserProperties : Form
	{
		private UserValue user;
		private List<UserValue> users;
		private List<TextBoxValueChecker> valCheckers = new List<TextBoxValueChecker>();
	
		public UserProperties(List<UserValue> users):
			this(null, users)
		{
		}


		public UserProperties(UserValue user, List<UserValue> users)
		{
			InitializeComponent();

			// With no user given, a fresh empty UserValue is edited, and the caller gets it back
			// from User.
			if (user == null)
			{
				user = new UserValue();
			}
			this.user = user;
			this.users = users;

			// Only the login name box is registered, so it is the only field checked for
			// emptiness.
			EmptyStringEditBoxChecker check = new EmptyStringEditBoxChecker(true);
			check.RegisterTextBox(tbxLoginUserName);
			valCheckers.Add(check);
		}

		public UserValue User
		{
			get { return user; }
		}

		private void UserProperties_Load(object sender, EventArgs e)
		{
			BindDataToControls();
			UpdateControls();
		}

		private void buttonOperation_Click(object sender, EventArgs e)
		{
			if (!ValidateControls())
			{
				return;
			}
 
			// Copying back only after validation passes keeps the object unchanged when the entry
			// is rejected.
			BindDataFromControls();

			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void cbx_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void BindDataToControls()
		{
			tbxLoginUserName.Text = user.LoginUserName;
			tbxUserName.Text = user.UserName;
			tbxPassword.Text = user.Password;
		}

		private void BindDataFromControls()
		{
			user.LoginUserName = tbxLoginUserName.Text;
			user.UserName = tbxUserName.Text;
			user.Password = tbxPassword.Text;
		}

		private bool ValidateControls()
		{
			bool ok = true;
			// Every checker runs, even after a failure, so all faulty fields are flagged at once.
			foreach (TextBoxValueChecker check in valCheckers)
			{
				if (!check.CheckAllAndAlarm(false))
				{
					ok = false;
				}
			}
			if (ok)
			{
				string login_name = tbxLoginUserName.Text;

				foreach (UserValue u in users)
				{
					// Comparing references skips the object being edited, so keeping its own login
					// name is not a duplicate. A different user with the same name, for example
					// "bob", is rejected.
					if (user != u && u.LoginUserName == login_name)
					{
						ok = false;
						MessageBox.Show(String.Format(LocalizeManager.GetLocalized("user_already_exists"), login_name),
							Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
			else
			{
				MessageBox.Show(
					LocalizeManager.GetLocalized("SomeFieldsIncorrect"),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			return ok;
		}

		private void UpdateControls()
		{
		}
	}
}
