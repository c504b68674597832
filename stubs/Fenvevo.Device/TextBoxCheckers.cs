// Stand-in for the workbench's device-side input checkers (Fenvevo.Device common dialog kit): each
// checker tests the text boxes registered with it and marks the ones whose text it refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Fenvevo.Device.Applications.CommonDeviceProperties
{
	public abstract class TextBoxValueChecker
	{
		private static readonly Color AlarmColor = Color.FromArgb(255, 220, 220);

		private readonly List<TextBox> textBoxes = new List<TextBox>();
		private readonly Dictionary<TextBox, Color> normalColors = new Dictionary<TextBox, Color>();
		private readonly ErrorProvider errorProvider = new ErrorProvider();

		public void RegisterTextBox(TextBox textBox)
		{
			textBoxes.Add(textBox);
			normalColors[textBox] = textBox.BackColor;
		}

		/// <summary>
		/// The message for a refused text; null when the text is accepted.
		/// </summary>
		protected abstract string Check(string text);

		/// <summary>
		/// Checks every registered box: a refused one is coloured and marked with the reason (and
		/// the reason is shown in a message box when showMessage is true), an accepted one is
		/// cleared. True when every box is accepted.
		/// </summary>
		public bool CheckAllAndAlarm(bool showMessage)
		{
			bool result = true;
			foreach (TextBox textBox in textBoxes)
			{
				string message = textBox.Enabled ? Check(textBox.Text) : null;
				errorProvider.SetError(textBox, message ?? "");
				textBox.BackColor = message == null ? normalColors[textBox] : AlarmColor;
				if (message == null)
					continue;
				if (result)
				{
					textBox.Focus();
					if (showMessage)
						MessageBox.Show(message, textBox.FindForm() == null ? "" : textBox.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				result = false;
			}
			return result;
		}
	}

	/// <summary>
	/// Refuses an empty text; with trim, a text of spaces only counts as empty.
	/// </summary>
	public class EmptyStringEditBoxChecker : TextBoxValueChecker
	{
		private readonly bool trim;

		public EmptyStringEditBoxChecker(bool trim)
		{
			this.trim = trim;
		}

		protected override string Check(string text)
		{
			string value = trim ? text.Trim() : text;
			return value.Length == 0 ? LocalizeManager.GetLocalized("The field must not be empty.") : null;
		}
	}

	/// <summary>
	/// Refuses a text with a character outside the pattern, a regular-expression character class
	/// of CharSets.CharPatterns.
	/// </summary>
	public class TextBoxValueCharSetChecker : TextBoxValueChecker
	{
		private readonly Regex allowed;

		public TextBoxValueCharSetChecker(string pattern)
		{
			allowed = new Regex("^" + pattern + "*$");
		}

		protected override string Check(string text)
		{
			return allowed.IsMatch(text) ? null : LocalizeManager.GetLocalized("unacceptable_character_message");
		}
	}
}

namespace Fenvevo.Device.Applications.CommonDeviceProperties.CharSets
{
	/// <summary>
	/// The character sets of the device's text fields, as regular-expression character classes.
	/// </summary>
	public static class CharPatterns
	{
		/// <summary>
		/// Printable ASCII characters.
		/// </summary>
		public const string AsciiChar = "[\\x20-\\x7E]";

		/// <summary>
		/// Characters the device's names accept: no control characters and none of \ / : * ? " &lt; &gt; |.
		/// </summary>
		public const string NonSpecialCharsToSim = "[^\\x00-\\x1F\\\\/:*?\"<>|]";
	}
}
