// Stand-in for the workbench program: its start. Loads the add-ins beside it and shows the window.
using System;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Workbench
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			log4net.Config.BasicConfigurator.Configure();
			Application.EnableVisualStyles();
			WorkbenchForm form = new WorkbenchForm();
			form.LoadAddIns(AppDomain.CurrentDomain.BaseDirectory);
			Application.Run(form);
		}
	}
}
