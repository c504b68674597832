// Stand-in for the workbench's device-side small controls (Fenvevo.Device common dialog kit): the
// password box, the tool-strip text box that takes Ctrl+A, the simple progress bar, and the sync
// object of the list loaders.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Fenvevo.Device.Applications.CommonDeviceProperties
{
	/// <summary>
	/// A text box that hides its text; IsChanged turns true once the user changes the text.
	/// </summary>
	public class PasswordTextBox : TextBox
	{
		public PasswordTextBox()
		{
			UseSystemPasswordChar = true;
		}

		public bool IsChanged { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			if (Focused)
				IsChanged = true;
			base.OnTextChanged(e);
		}
	}

	/// <summary>
	/// A tool-strip text box in which Ctrl+A selects the whole text.
	/// </summary>
	public class ToolStripTextBoxCtrlA : ToolStripTextBox
	{
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				SelectAll();
				e.SuppressKeyPress = true;
			}
			base.OnKeyDown(e);
		}
	}

	/// <summary>
	/// A thin bar that shows a loader's progress: each position (the number of items loaded) moves
	/// the bar on; any thread may set it.
	/// </summary>
	public class SimpleProgress : Control
	{
		private const int Steps = 50;
		private int position;

		public SimpleProgress()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public void SetProgressPosition(int newPosition)
		{
			position = newPosition;
			if (IsHandleCreated && !IsDisposed)
				BeginInvoke(new MethodInvoker(Invalidate));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int filled = position == 0 ? 0 : Width * (((position - 1) % Steps) + 1) / Steps;
			e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, filled, Height);
		}
	}

	/// <summary>
	/// Lets one loader at a time fill a list: Enter waits for the one before to Exit. Enter and Exit
	/// may run on different threads.
	/// </summary>
	public class UILoaderSyncObject
	{
		private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

		public void Enter()
		{
			semaphore.Wait();
		}

		public void Exit()
		{
			semaphore.Release();
		}
	}

	public static class ConvertHelper
	{
		/// <summary>
		/// Escapes a text for the pattern of a data view's LIKE filter: quotes are doubled, the
		/// wildcards and brackets are bracketed.
		/// </summary>
		public static string EscapeLikeValue(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
