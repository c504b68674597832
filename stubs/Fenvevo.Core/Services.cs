// Stand-in for the workbench's core services: add-in activation, events, configuration, the job
// scheduler, password protection and the small utilities that the add-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Fenvevo.Core.Extension
{
	/// <summary>
	/// The entry of an add-in: the workbench calls Initialize and Start when it loads the add-in,
	/// and Stop when it closes.
	/// </summary>
	public interface IActivator
	{
		object Owner { get; set; }
		event EventHandler OwnerChanged;
		void Initialize(Dictionary<string, string[]> args);
		void Start(Dictionary<string, string[]> args);
		void Stop(Dictionary<string, string[]> args);
	}
}

namespace Fenvevo.Core.Services.Messaging
{
	public class GlobalEventArgs : EventArgs
	{
		private readonly string eventType;
		private readonly Hashtable properties = new Hashtable();

		public GlobalEventArgs(string eventType)
		{
			this.eventType = eventType;
		}

		public string EventType
		{
			get { return eventType; }
		}

		public object this[string key]
		{
			get { return properties[key]; }
			set { properties[key] = value; }
		}

		public object GetProperties()
		{
			return properties;
		}
	}

	public delegate void GlobalEventHandler(object sender, GlobalEventArgs e);

	public interface IEventManager
	{
		void AddHandler(string eventType, GlobalEventHandler handler);
		void RemoveHandler(string eventType, GlobalEventHandler handler);
		void FireAsynchronizedEvent(string eventType, object sender, GlobalEventArgs e);
	}

	public static class EventManagerFactory
	{
		private static readonly IEventManager manager = new EventManager();

		public static IEventManager GetEventManager()
		{
			return manager;
		}

		/// <summary>
		/// Handlers by event type; an event is handed to them on a pool thread.
		/// </summary>
		private class EventManager : IEventManager
		{
			private readonly Dictionary<string, GlobalEventHandler> handlers = new Dictionary<string, GlobalEventHandler>();

			public void AddHandler(string eventType, GlobalEventHandler handler)
			{
				lock (handlers)
				{
					GlobalEventHandler current;
					handlers.TryGetValue(eventType, out current);
					handlers[eventType] = current + handler;
				}
			}

			public void RemoveHandler(string eventType, GlobalEventHandler handler)
			{
				lock (handlers)
				{
					GlobalEventHandler current;
					if (handlers.TryGetValue(eventType, out current))
						handlers[eventType] = current - handler;
				}
			}

			public void FireAsynchronizedEvent(string eventType, object sender, GlobalEventArgs e)
			{
				GlobalEventHandler current;
				lock (handlers)
					handlers.TryGetValue(eventType, out current);
				if (current == null)
					return;
				ThreadPool.QueueUserWorkItem(delegate
				{
					foreach (GlobalEventHandler handler in current.GetInvocationList())
					{
						try
						{
							handler(sender, e);
						}
						catch (Exception ex)
						{
							log4net.LogManager.GetLogger("fenvevo.log").Debug("EventManager: handler of " + eventType, ex);
						}
					}
				});
			}
		}
	}
}

namespace Fenvevo.Core.Services.Configuration
{
	/// <summary>
	/// The workbench's settings. The workspace folder is FENVEVO_WORKSPACE, or Fenvevo/Workspace in
	/// the user's application data.
	/// </summary>
	public static class Configuration
	{
		public static string ProductLabel
		{
			get { return "Printer Workbench"; }
		}

		public static bool Oem
		{
			get { return false; }
		}

		public static string WorkspaceDirectory
		{
			get
			{
				string directory = Environment.GetEnvironmentVariable("FENVEVO_WORKSPACE");
				if (string.IsNullOrEmpty(directory))
					directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Fenvevo", "Workspace"));
				Directory.CreateDirectory(directory);
				return directory;
			}
		}
	}

	/// <summary>
	/// A key/value file: name.xml in the given folder.
	/// </summary>
	public class PropertyXml
	{
		private string fileName;
		private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

		public void Initialize(string directory, string name)
		{
			fileName = Path.Combine(directory, name.EndsWith(".xml") ? name : name + ".xml");
		}

		public Dictionary<string, string> Properties
		{
			get { return properties; }
		}

		public void Load()
		{
			properties.Clear();
			if (!File.Exists(fileName))
				return;
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Property"))
				properties[element.GetAttribute("key")] = element.GetAttribute("value");
		}

		public void Save()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("Properties");
			document.AppendChild(root);
			foreach (KeyValuePair<string, string> pair in properties)
			{
				XmlElement element = document.CreateElement("Property");
				element.SetAttribute("key", pair.Key);
				element.SetAttribute("value", pair.Value);
				root.AppendChild(element);
			}
			document.Save(fileName);
		}

		public T Get<T>(string key, T defaultValue)
		{
			string value;
			if (!properties.TryGetValue(key, out value))
				return defaultValue;
			return (T) Convert.ChangeType(value, typeof(T));
		}

		public void Set<T>(string key, T value)
		{
			properties[key] = Convert.ToString(value);
		}
	}

	/// <summary>
	/// An item of the settings tree; the add-ins only pass it on.
	/// </summary>
	public class BaseItem
	{
	}
}

namespace Fenvevo.Core.Services.Scheduler
{
	public static class SchedulerManagerFactory
	{
		private static readonly SchedulerManager manager = new SchedulerManager();

		public static SchedulerManager GetSchedulerManager()
		{
			return manager;
		}
	}

	public class SchedulerManager
	{
		private readonly Scheduler scheduler = new Scheduler();

		public Scheduler GetDefaultScheduler()
		{
			return scheduler;
		}
	}

	/// <summary>
	/// The registry of scheduled jobs, by group.
	/// </summary>
	public class Scheduler
	{
		private readonly Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();

		public void AddJob(string jobName, string groupName)
		{
			lock (groups)
			{
				List<string> jobs;
				if (!groups.TryGetValue(groupName, out jobs))
					groups[groupName] = jobs = new List<string>();
				if (!jobs.Contains(jobName))
					jobs.Add(jobName);
			}
		}

		public bool DeleteJob(string jobName, string groupName)
		{
			lock (groups)
			{
				List<string> jobs;
				return groups.TryGetValue(groupName, out jobs) && jobs.Remove(jobName);
			}
		}

		/// <summary>
		/// The names of the group's jobs; null for a group that has none.
		/// </summary>
		public string[] GetJobNames(string groupName)
		{
			lock (groups)
			{
				List<string> jobs;
				return groups.TryGetValue(groupName, out jobs) && jobs.Count > 0 ? jobs.ToArray() : null;
			}
		}
	}
}

namespace Fenvevo.Core.Security.Protection
{
	public class ProtectionService
	{
		private static readonly ProtectionService instance = new ProtectionService();
		private readonly PasswordProtector passwordProtector = new PasswordProtector();

		public static ProtectionService Instance
		{
			get { return instance; }
		}

		public PasswordProtector PasswordProtector
		{
			get { return passwordProtector; }
		}
	}

	/// <summary>
	/// Protects a password for storage with the user's data protection key.
	/// </summary>
	public class PasswordProtector
	{
		public string Protect(string text)
		{
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text ?? ""), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(data);
		}

		public string Unprotect(string text)
		{
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(data);
		}
	}

	/// <summary>
	/// Masks a secret before it is written to a log.
	/// </summary>
	public static class LogProtector
	{
		public static string Protect(string text)
		{
			return string.IsNullOrEmpty(text) ? text : "********";
		}
	}
}

namespace Fenvevo.Core.Common.Util
{
	public static class NetUtil
	{
		/// <summary>
		/// True for a dotted IPv4 address of four numbers from 0 to 255.
		/// </summary>
		public static bool ValidateIpAddress(string text)
		{
			if (text == null)
				return false;
			string[] parts = text.Split('.');
			if (parts.Length != 4)
				return false;
			foreach (string part in parts)
			{
				int value;
				if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, out value) || value > 255 || part.Trim() != part)
					return false;
			}
			return true;
		}
	}
}

namespace Fenvevo.Core.Common.ErrorHandle
{
	/// <summary>
	/// Win32 error codes.
	/// </summary>
	public enum ERROR_ERRORS
	{
		ERROR_SUCCESS = 0,
		ERROR_ACCESS_DENIED = 5
	}
}
