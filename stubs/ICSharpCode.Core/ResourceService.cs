// Stand-in for the workbench's add-in framework: the string and image resources that the add-ins
// register, looked up by key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace ICSharpCode.Core
{
	public static class ResourceService
	{
		private static readonly List<ResourceManager> strings = new List<ResourceManager>();
		private static readonly List<ResourceManager> images = new List<ResourceManager>();

		public static void RegisterNeutralStrings(ResourceManager manager)
		{
			lock (strings)
				strings.Insert(0, manager);
		}

		public static void RegisterNeutralImages(ResourceManager manager)
		{
			lock (images)
				images.Insert(0, manager);
		}

		/// <summary>
		/// The text of the key in the last registered resources that hold it; the key itself when
		/// none does.
		/// </summary>
		public static string GetString(string key)
		{
			lock (strings)
			{
				foreach (ResourceManager manager in strings)
				{
					string value = manager.GetString(key);
					if (value != null)
						return value;
				}
			}
			return key;
		}

		public static Image GetBitmap(string key)
		{
			lock (images)
			{
				foreach (ResourceManager manager in images)
				{
					Image value = manager.GetObject(key) as Image;
					if (value != null)
						return value;
				}
			}
			return null;
		}
	}
}
