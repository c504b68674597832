using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace AccountExport.Tests
{
	/// <summary>
	/// The workbench as its start runs it, on a UI thread of its own, with the add-ins beside the
	/// tests; and a hand that answers its dialogs: the next save dialog gets a file name and type,
	/// message boxes and finished progress windows are read and closed, and a named form gets an action.
	/// </summary>
	internal static class Ui
	{
		private static readonly object sync = new object();
		private static WorkbenchForm workbench;
		private static readonly HashSet<Form> handled = new HashSet<Form>();
		private static string saveAs;
		private static int saveAsType;
		private static string formName;
		private static Action<Form> formAction;
		private static Exception formError;

		/// <summary>
		/// Texts of the message boxes and of the progress windows' lines, in order.
		/// </summary>
		public static readonly List<string> Messages = new List<string>();

		public static WorkbenchForm Workbench
		{
			get
			{
				lock (sync)
				{
					if (workbench == null)
					{
						ManualResetEvent ready = new ManualResetEvent(false);
						Thread thread = new Thread(delegate()
						{
							// an error in the window's events fails the test instead of opening an error dialog
							Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { formError = e.Exception; };
							workbench = new WorkbenchForm();
							workbench.LoadAddIns(System.IO.Path.GetDirectoryName(typeof(Ui).Assembly.Location));
							workbench.Shown += delegate { ready.Set(); };
							System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
							timer.Interval = 100;
							timer.Tick += delegate { AnswerDialogs(); };
							timer.Start();
							Application.Run(workbench);
						});
						thread.SetApartmentState(ApartmentState.STA);
						thread.IsBackground = true;
						thread.Start();
						ready.WaitOne();
					}
					return workbench;
				}
			}
		}

		/// <summary>
		/// Runs the step on the workbench's thread; its failure fails the test.
		/// </summary>
		public static void Run(Action step)
		{
			Exception error = null;
			Workbench.Invoke((MethodInvoker) delegate
			{
				try
				{
					step();
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			if (error == null)
				error = formError;
			formError = null;
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>
		/// Selects the navigation node with the text, as a click does.
		/// </summary>
		public static void SelectNode(string text)
		{
			TreeView tree = Find<TreeView>(Workbench, null);
			TreeNode node = FindNode(tree.Nodes, text);
			tree.SelectedNode = node;
		}

		/// <summary>
		/// The next save dialog is answered with the file and the filter (1-based).
		/// </summary>
		public static void SaveAs(string fileName, int filterIndex)
		{
			saveAs = fileName;
			saveAsType = filterIndex;
		}

		public static void OnForm(string name, Action<Form> action)
		{
			formName = name;
			formAction = action;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T && (name == null || control.Name == name))
					return (T) control;
				T found = Find<T>(control, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = FindNode(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void AnswerDialogs()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
				forms.Add(form);
			foreach (Form form in forms)
			{
				if (handled.Contains(form) || !form.Visible)
					continue;
				LoadingWindow loading = form as LoadingWindow;
				if (loading != null)
				{
					Button close = Find<Button>(loading, "btnClose");
					if (!close.Enabled || close.Text != "Close")
						continue;
					handled.Add(form);
					foreach (ListViewItem item in Find<ListView>(loading, null).Items)
						Messages.Add(item.Text);
					close.PerformClick();
				}
				else if (form.GetType().Name == "MessageBoxForm")
				{
					handled.Add(form);
					Messages.Add((string) form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
					form.BeginInvoke((MethodInvoker) form.Close);
				}
				else if (form.GetType().Name == "DialogForm" && saveAs != null)
				{
					handled.Add(form);
					string fileName = saveAs;
					saveAs = null;
					foreach (ComboBox combo in FindAll<ComboBox>(form))
					{
						if (combo.DropDownStyle == ComboBoxStyle.DropDownList && combo.Items.Count > 0)
							combo.SelectedIndex = saveAsType - 1;
					}
					foreach (ComboBox combo in FindAll<ComboBox>(form))
					{
						if (combo.DropDownStyle == ComboBoxStyle.DropDown)
							combo.Text = fileName;
					}
					foreach (Button button in FindAll<Button>(form))
					{
						if (button.Text == "Save" || button.Text == "&Save")
							button.PerformClick();
					}
				}
				else if (form.Name == formName && formAction != null)
				{
					handled.Add(form);
					Action<Form> action = formAction;
					formAction = null;
					// run after this tick, so that the dialogs the action opens are answered
					form.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							action(form);
						}
						catch (Exception ex)
						{
							formError = ex;
							form.Close();
						}
					});
				}
			}
		}

		private static List<T> FindAll<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control control in parent.Controls)
			{
				if (control is T)
					found.Add((T) control);
				found.AddRange(FindAll<T>(control));
			}
			return found;
		}
	}
}
