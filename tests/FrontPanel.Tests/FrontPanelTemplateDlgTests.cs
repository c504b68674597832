/*
 * Exercises the workflow template dialog against a device on a loopback address. Each test adds a
 * device with SoapDevice.Add, opens the dialog through DialogDriver, fills fields and clicks
 * Apply, then compares the texts of the message boxes the dialog raised and reads the workflows
 * the device now holds. DialogDriver owns a UI thread that runs the dialog, and every control
 * access is marshalled onto it with Invoke. A timer on that thread closes message boxes and
 * records their texts. Apply waits for the dialog's worker thread, so steps run strictly one after
 * another. Each test uses its own address and port, so the devices are kept apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELLELOR.Applications.FrontPanelTemplate.GUI;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using Xunit;

namespace FrontPanel.Tests
{
	public class FrontPanelTemplateDlgTests
	{
		[Fact]
		public void ApplyAddsTwoWorkflowsThenUpdatesOneOnTheDevice()
		{
			// The dialog is given the same credentials the device was added with, so its login
			// succeeds.
			SoapDevice device = SoapDevice.Add("127.0.0.31", 9101, "Admin", "admin00");
			using (DialogDriver dialog = new DialogDriver(new DeviceSettingsValue("127.0.0.31", "Admin", "admin00"), 9101))
			{
				dialog.NewWorkflow("Scans A", "127.0.0.5", "scans_a");
				dialog.Apply();
				dialog.NewWorkflow("Scans B", "127.0.0.6", "scans_b");
				dialog.Apply();
				// With row 0 selected, Apply changes the existing workflow instead of adding one,
				// so the device still has two workflows and only the first share folder changes.
				dialog.SelectRow(0);
				dialog.Set("textBox_ShareFolder", "scans_a2");
				dialog.Apply();
				string done = FrontPanelTemplateDlg.resmgr.GetString("IDS_SET_SUCSESS");
				Assert.Equal(new[] { done, done, done }, dialog.Messages);
			}
			List<WorkflowSettingsValue> workflows = device.Workflows;
			// Workflow numbers follow the order of creation: 1 for Scans A, 2 for Scans B.
			Assert.Equal(new[] { 1, 2 }, workflows.Select(w => w.WorkflowNumber));
			Assert.Equal(new[] { "Scans A", "Scans B" }, workflows.Select(w => w.WorkflowName));
			Assert.Equal(new[] { "scans_a2", "scans_b" }, workflows.Select(w => w.ShareFolder));
			// A new workflow without owner belongs to the user who logged in.
			Assert.Equal("Admin", workflows[1].OwnerName);
		}

		[Fact]
		public void ApplyReportsARefusedLoginAndRefusesADuplicateName()
		{
			SoapDevice device = SoapDevice.Add("127.0.0.32", 9102, "Admin", "admin00");
			// Seeds "Scans A" straight through the controller, with InitProc before AddWorkflow
			// and Logout after, so it exists before any dialog opens.
			ISoapContoller controller = new SESoapController(new DeviceSettingsValue("127.0.0.32", "Admin", "admin00"), 9102);
			controller.InitProc();
			controller.AddWorkflow(new WorkflowSettingsValue { WorkflowName = "Scans A", IPAddress = "127.0.0.5", ShareFolder = "scans" });
			controller.Logout();

			// A wrong password gives exactly one message box, the authentication failure, and
			// nothing is written.
			using (DialogDriver dialog = new DialogDriver(new DeviceSettingsValue("127.0.0.32", "Admin", "wrong"), 9102))
			{
				dialog.NewWorkflow("Scans B", "127.0.0.6", "scans_b");
				dialog.Apply();
				Assert.Equal(new[] { FrontPanelTemplateDlg.resmgr.GetString("exc_authentication_failed") }, dialog.Messages);
			}
			using (DialogDriver dialog = new DialogDriver(new DeviceSettingsValue("127.0.0.32", "Admin", "admin00"), 9102))
			{
				// A name the device already has raises no message box; the error is shown beside
				// the name label instead, and the device keeps only "Scans A".
				dialog.NewWorkflow("Scans A", "127.0.0.6", "scans_b");
				dialog.Apply();
				Assert.Empty(dialog.Messages);
				Assert.Equal(FrontPanelTemplateDlg.resmgr.GetString("exc_list_ovewrite"), dialog.NameError());
			}
			Assert.Equal(new[] { "Scans A" }, device.Workflows.Select(w => w.WorkflowName));
		}

		[Fact]
		public void ApplyListsANewWorkflowWithItsPasswordAndKeepsEditsTheDeviceRefused()
		{
			SoapDevice.Add("127.0.0.33", 9103, "Admin", "admin00");
			using (DialogDriver dialog = new DialogDriver(new DeviceSettingsValue("127.0.0.33", "Admin", "admin00"), 9103))
			{
				dialog.NewWorkflow("Scans A", "127.0.0.5", "scans_a");
				// Only the first workflow gets password access; the second keeps the default, so
				// the list holds PASSWORD and FREE.
				dialog.Check("radioButton_AccessPassword");
				dialog.Set("textBox_Password", "1234");
				dialog.Apply();
				dialog.NewWorkflow("Scans B", "127.0.0.6", "scans_b");
				dialog.Apply();
				Assert.Equal(new[] { "PASSWORD", "FREE" }, new[] { dialog.Access(0), dialog.Access(1) });

				// the device was reset meanwhile, so it no longer knows workflow 1: leaving the row asks
				SoapDevice.Add("127.0.0.33", 9103, "Admin", "admin00");
				// The apply on row 0 now fails with exc_cannot_set_workflow, and clicking row 1
				// then shows IDS_SAVE_LIST_CHANGE_OK.
				dialog.SelectRow(0);
				dialog.Set("textBox_ShareFolder", "scans_a2");
				dialog.Apply();
				dialog.ClickRow(1);
				string done = FrontPanelTemplateDlg.resmgr.GetString("IDS_SET_SUCSESS");
				Assert.Equal(new[] { done, done, FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_set_workflow"),
					FrontPanelTemplateDlg.resmgr.GetString("IDS_SAVE_LIST_CHANGE_OK") }, dialog.Messages);
			}
		}

		/// <summary>
		/// Runs the dialog on a UI thread of its own; message boxes are closed as they open and their
		/// texts kept (Mono's message box is a form of its own).
		/// </summary>
		private class DialogDriver : IDisposable
		{
			/// <summary>
			/// Assigned on the UI thread; the constructor waits for Shown before returning, so it
			/// is set before any other member reads it.
			/// </summary>
			private FrontPanelTemplateDlg dialog;
			private readonly Thread ui;
			/// <summary>
			/// Filled by the timer on the UI thread and read by the test thread after an Invoke
			/// round trip, which orders the two.
			/// </summary>
			public readonly List<string> Messages = new List<string>();

			public DialogDriver(DeviceSettingsValue device, int port)
			{
				ManualResetEvent shown = new ManualResetEvent(false);
				// The dialog is created on the thread that runs it, because Windows Forms controls
				// belong to the thread that creates them.
				ui = new Thread(() =>
				{
					dialog = new FrontPanelTemplateDlg(device, port);
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 50;
					timer.Tick += delegate { CloseMessageBoxes(); };
					// The timer starts only once the dialog is shown, then polls every 50 ms for
					// message boxes; shown releases the waiting constructor.
					dialog.Shown += delegate { timer.Start(); shown.Set(); };
					Application.Run(dialog);
					timer.Dispose();
				});
				// Windows Forms needs a single-threaded apartment.
				ui.SetApartmentState(ApartmentState.STA);
				ui.Start();
				Assert.True(shown.WaitOne(20000), "the dialog did not open");
			}

			private void CloseMessageBoxes()
			{
				// The forms are copied to a list first, because Close removes entries from
				// OpenForms during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					// A message box is recognised by its private msgbox_text field; the dialog and
					// other forms without that field are skipped.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text == null)
						continue;
					Messages.Add((string)text.GetValue(form));
					form.Close();
				}
			}

			private T Find<T>(string name) where T : Control
			{
				// Searches nested controls too; Single throws if the name is missing or appears
				// twice.
				return (T)dialog.Controls.Find(name, true).Single();
			}

			private void On(Action action)
			{
				// Invoke blocks until the action has run on the UI thread, and exceptions thrown
				// there surface in the test.
				dialog.Invoke(new MethodInvoker(action));
			}

			public void Set(string textBox, string text)
			{
				On(() => Find<TextBox>(textBox).Text = text);
			}

			public void NewWorkflow(string name, string address, string folder)
			{
				// The fields are filled only after the New Workflow click, since the click comes
				// first on the UI thread.
				On(() => Find<Button>("button_NewWorkflow").PerformClick());
				Set("textBox_WorkflowName", name);
				Set("textBox_IPaddress", address);
				Set("textBox_ShareFolder", folder);
			}

			public void Check(string radioButton)
			{
				On(() => Find<RadioButton>(radioButton).Checked = true);
			}

			/// <summary>
			/// A click on a row of the list while the fields have the focus.
			/// </summary>
			public void ClickRow(int row)
			{
				On(() =>
				{
					DataGridView grid = Find<DataGridView>("dataGridView_WorkflowSettings");
					// OnEnter and OnClick are protected, so they are raised by reflection;
					// entering the grid first makes the click act as a move away from the edited
					// fields.
					MethodInfo raise = typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance);
					raise.Invoke(grid, new object[] { EventArgs.Empty });
					grid.CurrentCell = grid.Rows[row].Cells[0];
					raise = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
					raise.Invoke(grid, new object[] { EventArgs.Empty });
				});
			}

			/// <summary>
			/// The access the list keeps for a row.
			/// </summary>
			public string Access(int row)
			{
				string access = null;
				// Reads the bound DataRowView's AccessPermission column, not the text shown in the
				// cell.
				On(() => access = (string)((System.Data.DataRowView)Find<DataGridView>("dataGridView_WorkflowSettings").Rows[row].DataBoundItem)["AccessPermission"]);
				return access;
			}

			public void SelectRow(int row)
			{
				On(() =>
				{
					DataGridView grid = Find<DataGridView>("dataGridView_WorkflowSettings");
					grid.CurrentCell = grid.Rows[row].Cells[0];
				});
			}

			/// <summary>
			/// Clicks Apply and waits until the apply routine's thread has ended.
			/// </summary>
			public void Apply()
			{
				On(() => Find<Button>("button_ApplyToList").PerformClick());
				// Read after Invoke returns, that is after the click handler ran, then joined for
				// up to 20 seconds.
				Thread worker = (Thread)typeof(FrontPanelTemplateDlg).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
				Assert.True(worker.Join(20000), "the apply routine did not end");
				// An empty Invoke lets the UI thread finish work the worker queued before the next
				// step reads anything.
				On(() => { });
			}

			public string NameError()
			{
				string error = null;
				On(() =>
				{
					// The dialog's private ErrorProvider holds the validation text attached to
					// label_WorkflowName.
					ErrorProvider provider = (ErrorProvider)typeof(FrontPanelTemplateDlg).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
					error = provider.GetError(Find<Label>("label_WorkflowName"));
				});
				return error;
			}

			public void Dispose()
			{
				// Closing the dialog ends Application.Run, so the thread disposes the timer and
				// exits; the join waits up to 20 seconds and its result is ignored.
				On(() => dialog.Close());
				ui.Join(20000);
			}
		}
	}
}
