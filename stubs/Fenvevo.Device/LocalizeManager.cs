// Stand-in for the workbench's device-side localization (Fenvevo.Device common dialog kit): looks a
// key up in the string resources that the add-ins registered, and falls back to the key.
using System;
using System.Text;
using ICSharpCode.Core;

namespace Fenvevo.Device.Applications.CommonDeviceProperties
{
	public static class LocalizeManager
	{
		/// <summary>
		/// The text of the key; its punctuation and spaces are looked up as '_'. The key itself when
		/// no registered resource holds it.
		/// </summary>
		public static string GetLocalized(string key)
		{
			if (string.IsNullOrEmpty(key))
				return key;
			StringBuilder name = new StringBuilder(key.Length);
			foreach (char c in key)
				name.Append(char.IsLetterOrDigit(c) ? c : '_');
			string resourceKey = name.ToString();
			string value = ResourceService.GetString(resourceKey);
			return value == resourceKey ? key : value;
		}
	}
}
