// Stand-in for the workbench's device-side progress window (Fenvevo.Device common dialog kit): a
// modal window that runs a routine on a worker thread and lists the messages it sends.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Fenvevo.Device.Applications.CommonDeviceProperties
{
	public enum ProgressSenderIconList
	{
		Information,
		Error
	}

	/// <summary>
	/// The worker's handle on its progress window.
	/// </summary>
	public interface IProgressSender
	{
		object Result { get; set; }
		void SendMessage(string message, ProgressSenderIconList icon);
		void SetHeaderText(string text);
		void ThreadFinished();
		void CloseProgress();
	}

	public delegate void ProgressRoutineDelegate(IProgressSender progress);

	/// <summary>
	/// prms[0] is the object given to CreateProgress, then the AddParameter values in order.
	/// </summary>
	public delegate void ProgressRoutineDelegateParams(IProgressSender progress, object[] prms);

	public class LoadingWindow : Form, IProgressSender
	{
		private static log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");

		private readonly Label lblHeader = new Label();
		private readonly ProgressBar progressBar = new ProgressBar();
		private readonly ListView lvMessages = new ListView();
		private readonly Button btnClose = new Button();
		private readonly ImageList imageList = new ImageList();
		private readonly List<object> parameters = new List<object>();
		private Thread worker;
		private bool finished;
		private bool closeOnCancel = true;
		private bool enableCancel;
		private bool showDetails;
		private object result;

		public LoadingWindow()
		{
			Text = "";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 90);

			imageList.ImageSize = new Size(16, 16);
			imageList.Images.Add(SystemIcons.Information.ToBitmap());
			imageList.Images.Add(SystemIcons.Error.ToBitmap());

			lblHeader.SetBounds(12, 10, 436, 20);
			progressBar.SetBounds(12, 34, 436, 18);
			progressBar.Style = ProgressBarStyle.Marquee;
			lvMessages.SetBounds(12, 60, 436, 160);
			lvMessages.View = View.Details;
			lvMessages.HeaderStyle = ColumnHeaderStyle.None;
			lvMessages.SmallImageList = imageList;
			lvMessages.FullRowSelect = true;
			lvMessages.Columns.Add("", 410);
			lvMessages.Visible = false;
			btnClose.Text = "Cancel";
			btnClose.Name = "btnClose";
			btnClose.Enabled = false;
			btnClose.Click += new EventHandler(btnClose_Click);

			Controls.Add(lblHeader);
			Controls.Add(progressBar);
			Controls.Add(lvMessages);
			Controls.Add(btnClose);
			LayoutButton();
		}

		/// <summary>
		/// A window that runs routine with firstParam as prms[0]; marquee gives a running bar,
		/// enableCancel a Cancel button while it runs.
		/// </summary>
		public static LoadingWindow CreateProgress(string caption, bool marquee, bool enableCancel,
			ProgressRoutineDelegateParams routine, object firstParam)
		{
			LoadingWindow window = new LoadingWindow();
			window.SetWindowCaption(caption);
			window.SetHeaderText(caption);
			window.SetProgressType(marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous);
			window.EnanleCancel = enableCancel;
			window.ProcessParamsDelegate = routine;
			window.AddParameter(firstParam);
			return window;
		}

		public ProgressRoutineDelegate ProcessDelegate { get; set; }

		public ProgressRoutineDelegateParams ProcessParamsDelegate { get; set; }

		public void AddParameter(object parameter)
		{
			parameters.Add(parameter);
		}

		/// <summary>
		/// The routine's result, as it set it.
		/// </summary>
		public object Result
		{
			get { return result; }
			set { result = value; }
		}

		public bool EnanleCancel
		{
			set
			{
				enableCancel = value;
				btnClose.Enabled = value || finished;
			}
		}

		/// <summary>
		/// Shows the list of the routine's messages; the window then stays open when it finishes.
		/// </summary>
		public bool EnanleDetails
		{
			set
			{
				showDetails = value;
				lvMessages.Visible = value;
				LayoutButton();
			}
		}

		/// <summary>
		/// Whether Cancel closes the window at once, or only once the routine has finished.
		/// </summary>
		public void IsCloseOnCancel(bool close)
		{
			closeOnCancel = close;
		}

		public void SetColumns(string[] columns)
		{
			lvMessages.Columns.Clear();
			lvMessages.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			foreach (string column in columns)
				lvMessages.Columns.Add(column, Math.Max(80, 410 / Math.Max(1, columns.Length)));
		}

		public void SetWindowCaption(string caption)
		{
			Text = caption;
		}

		public void SetProgressType(ProgressBarStyle style)
		{
			progressBar.Style = style;
		}

		public void SetHeaderText(string text)
		{
			RunOnWindow(delegate { lblHeader.Text = text; });
		}

		/// <summary>
		/// Adds a line to the message list; a tab in the message separates its columns.
		/// </summary>
		public void SendMessage(string message, ProgressSenderIconList icon)
		{
			logger.Debug("LoadingWindow: " + message);
			RunOnWindow(delegate
			{
				ListViewItem item = new ListViewItem(message.Split('\t'), (int) icon);
				lvMessages.Items.Add(item);
				item.EnsureVisible();
			});
		}

		/// <summary>
		/// The routine is done: the bar stops and the window can be closed; without details it closes.
		/// </summary>
		public void ThreadFinished()
		{
			RunOnWindow(delegate
			{
				finished = true;
				progressBar.Style = ProgressBarStyle.Continuous;
				progressBar.Value = progressBar.Maximum;
				btnClose.Text = "Close";
				btnClose.Enabled = true;
				if (!showDetails)
					Close();
			});
		}

		public void CloseProgress()
		{
			RunOnWindow(delegate
			{
				finished = true;
				DialogResult = DialogResult.OK;
				Close();
			});
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			worker = new Thread(RunRoutine);
			worker.IsBackground = true;
			worker.Name = "LoadingWindow";
			worker.Start();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The window stays while the routine runs, unless Cancel may close it.
			if (!finished && !(enableCancel && closeOnCancel))
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		private void RunRoutine()
		{
			try
			{
				if (ProcessParamsDelegate != null)
					ProcessParamsDelegate(this, parameters.ToArray());
				else if (ProcessDelegate != null)
					ProcessDelegate(this);
				else
					ThreadFinished();
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				logger.Debug("LoadingWindow.RunRoutine()", ex);
				SendMessage(ex.Message, ProgressSenderIconList.Error);
				ThreadFinished();
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			DialogResult = finished ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}

		private void LayoutButton()
		{
			int top = showDetails ? lvMessages.Bottom + 8 : progressBar.Bottom + 8;
			btnClose.SetBounds(ClientSize.Width - 92, top, 80, 24);
			ClientSize = new Size(ClientSize.Width, top + 34);
		}

		/// <summary>
		/// Worker threads hand the window's work back to its thread.
		/// </summary>
		private void RunOnWindow(MethodInvoker action)
		{
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				try
				{
					Invoke(action);
				}
				catch (ObjectDisposedException)
				{
				}
				catch (InvalidOperationException)
				{
				}
			}
			else
				action();
		}
	}
}
