// Example: opens the front-panel workflow template dialog on a stand-in device, and prints the
// workflows the device holds when the dialog is closed.
using System;
using System.Windows.Forms;
using SELLELOR.Applications.FrontPanelTemplate.GUI;
using SELLELOR.Controller.SoapController;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace FrontPanelTemplateExample
{
	static class Program
	{
		// The stand-in device: its address, SOAP port and administrator login.
		private const string DeviceAddress = "127.0.0.10";
		private const int SoapPort = 9091;
		private const string AdminUser = "Admin";
		private const string AdminPassword = "admin00";

		/// <summary>
		/// A password given on the command line is used to log in instead of the device's own, to
		/// see a refused login.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			SoapDevice device = SoapDevice.Add(DeviceAddress, SoapPort, AdminUser, AdminPassword);
			string password = args.Length > 0 ? args[0] : AdminPassword;
			Application.EnableVisualStyles();
			// Shown modal, as its owning program shows it: its Close button and Esc end it through
			// DialogResult.
			using (FrontPanelTemplateDlg dialog = new FrontPanelTemplateDlg(new DeviceSettingsValue(DeviceAddress, AdminUser, password), SoapPort))
				dialog.ShowDialog();
			foreach (WorkflowSettingsValue workflow in device.Workflows)
				Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}", workflow.WorkflowNumber, workflow.WorkflowName,
					workflow.OwnerName, workflow.IPAddress, workflow.ShareFolder);
		}
	}
}
