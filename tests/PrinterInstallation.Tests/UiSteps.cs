using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using Xunit;

namespace UiTests
{
	/// <summary>
	/// For the tests that drive the UI (linked into their projects): the UI on a thread of its own
	/// with a message loop, the workbench with the add-ins on it over the hosts found, and the steps
	/// a timer runs through the modal forms.
	/// </summary>
	internal static class UiSteps
	{
		public static Control ui;
		public static WorkbenchForm workbench;

		/// <summary>
		/// Starts the UI thread and, on it, the workbench with its add-ins; discovers the hosts until
		/// they are found. The account of HOST-DENY changes after discovery: the host refuses the
		/// stored one.
		/// </summary>
		public static Thread StartUi(List<string> names, Func<bool> found)
		{
			ManualResetEvent ready = new ManualResetEvent(false);
			Thread thread = new Thread(delegate()
			{
				ui = new Control();
				ui.CreateControl();
				ready.Set();
				Application.Run();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.WaitOne();
			OnUi(delegate
			{
				workbench = new WorkbenchForm();
				workbench.LoadAddIns(AppDomain.CurrentDomain.BaseDirectory);
				workbench.Show();
				HostInfoManager.Instance.DiscoverHosts(names, new HostLoginInfo { UserName = "admin", Password = "Right-1", Domain = "LAB" });
				WaitFor(found);
				HostInfoManager.Instance.SetHostLoginInfo("HOST-DENY", new HostLoginInfo { UserName = "admin", Password = "Old-1", Domain = "LAB" });
			});
			return thread;
		}

		/// <summary>
		/// Closes the workbench and ends the UI thread. The views not on show are no child of the
		/// workbench: disposed here, on their thread, not later by the finalizer (as is what the
		/// caller disposes before the workbench closes).
		/// </summary>
		public static void StopUi(Thread thread, MethodInvoker beforeClose = null)
		{
			OnUi(delegate
			{
				foreach (AbstractManagerView view in workbench.ManagerViews)
					view.Content.Dispose();
				if (beforeClose != null)
					beforeClose();
				workbench.Close();
				workbench.Dispose();
				GC.Collect();
				GC.WaitForPendingFinalizers();
				Application.ExitThread();
			});
			thread.Join(10000);
		}

		public static void OnUi(MethodInvoker body)
		{
			Exception error = null;
			ui.Invoke((MethodInvoker) delegate
			{
				try
				{
					body();
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		public static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		public class Step
		{
			public Func<Form> Ready;
			public Action<Form> Act;
		}

		/// <summary>
		/// Starts the command and runs each step once its form is ready; a step may open a modal
		/// form, whose loop runs the next steps.
		/// </summary>
		public static void Drive(MethodInvoker start, params Step[] steps)
		{
			int next = 0;
			Exception error = null;
			DateTime end = DateTime.Now.AddSeconds(60);
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				if (next >= steps.Length)
					return;
				Form form = steps[next].Ready();
				if (form == null && DateTime.Now < end)
					return;
				Step step = steps[next++];
				// Posted, so that the timer (which does not tick again while its handler runs) goes
				// on ticking in the modal loop the step may open.
				ui.BeginInvoke((MethodInvoker) delegate
				{
					try
					{
						if (form == null)
							throw new TimeoutException("step " + next + " did not get its form");
						step.Act(form);
					}
					catch (Exception e)
					{
						error = error ?? e;
						next = steps.Length;
						foreach (Form open in OpenForms())
							if (open != workbench)
								open.DialogResult = DialogResult.Cancel;
					}
				});
			};
			timer.Start();
			try
			{
				start();
			}
			finally
			{
				timer.Dispose();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			Assert.Equal(steps.Length, next);
		}

		/// <summary>
		/// The open forms, the last opened first.
		/// </summary>
		public static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
				forms.Insert(0, form);
			return forms;
		}
	}
}
