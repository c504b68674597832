/*
 * Collects the hosts to discover and one shared account in a fixed-size modal dialog, and the
 * caller reads Hosts and Login after it closes with OK. Each row is placed by AddRow at a fixed
 * top offset. Both properties rebuild their result from the current text boxes on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace Fenvevo.Host.Applications.HostInfo.Gui
{
	/// <summary>
	/// Asks for the host names or IP addresses to discover and the account to administer them.
	/// </summary>
	public class DiscoverHostsDialog : Form
	{
		private TextBox txtHosts = new TextBox();
		private TextBox txtUser = new TextBox();
		private TextBox txtPassword = new TextBox();
		private TextBox txtDomain = new TextBox();

		public DiscoverHostsDialog()
		{
			Text = ResourceService.GetString("discover_hosts");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 250);
			txtHosts.Multiline = true;
			txtHosts.AcceptsReturn = true;
			txtHosts.ScrollBars = ScrollBars.Vertical;
			txtPassword.UseSystemPasswordChar = true;
			// Row tops leave room for the box above: 12 + 80 + 12 = 104 for the user row, then 30
			// apart for the next rows.
			AddRow("hosts_to_discover", txtHosts, 12, 80);
			AddRow("user_name", txtUser, 104, 20);
			AddRow("password", txtPassword, 134, 20);
			AddRow("domain", txtDomain, 164, 20);
			Button btnOK = new Button { Text = ResourceService.GetString("ok"), DialogResult = DialogResult.OK, Location = new Point(192, 212) };
			Button btnCancel = new Button { Text = ResourceService.GetString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(274, 212) };
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void AddRow(string labelKey, TextBox box, int top, int height)
		{
			// The label height is capped at 40, so the 80-pixel hosts row gets a label no taller
			// than 40. The box takes the resource key as its name.
			Controls.Add(new Label { Text = ResourceService.GetString(labelKey), Location = new Point(12, top + 3), Size = new Size(110, Math.Min(height, 40)) });
			box.Name = labelKey;
			box.Location = new Point(126, top);
			box.Size = new Size(222, height);
			Controls.Add(box);
		}

		/// <summary>
		/// The entered names or addresses, one a line or separated by commas.
		/// </summary>
		public List<string> Hosts
		{
			get
			{
				List<string> hosts = new List<string>();
				// A run of separators yields no empty entries, so "a, b\r\nc" gives a, b and c.
				// Duplicates and the typed order are kept.
				foreach (string host in txtHosts.Text.Split(new char[] { '\r', '\n', ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
					hosts.Add(host);
				return hosts;
			}
		}

		public HostLoginInfo Login
		{
			get
			{
				// A new object on each call, holding the box texts as typed, which are empty
				// strings when a box is blank.
				HostLoginInfo login = new HostLoginInfo();
				login.UserName = txtUser.Text;
				login.Password = txtPassword.Text;
				login.Domain = txtDomain.Text;
				return login;
			}
		}
	}
}
