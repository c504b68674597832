// Stand-in for the workbench's add-in framework: reads the plain .addin files that the add-ins
// ship, loads their assemblies and keeps their entries (activators, condition evaluators, manager
// views and the commands of each menu path or tool bar).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ICSharpCode.Core
{
	/// <summary>
	/// A command of an add-in: the class that the menu item or tool button runs.
	/// </summary>
	public interface ICommand
	{
		void Run();
	}

	/// <summary>
	/// One entry of an .addin file: its element name and attributes, and the add-in it comes from.
	/// </summary>
	public class Codon
	{
		public Codon(AddIn addIn, XmlElement element)
		{
			AddIn = addIn;
			Name = element.Name;
			Properties = new Properties();
			foreach (XmlAttribute attribute in element.Attributes)
				Properties[attribute.Name] = attribute.Value;
			Children = new List<Codon>();
			foreach (XmlNode child in element.ChildNodes)
				if (child is XmlElement)
					Children.Add(new Codon(addIn, (XmlElement) child));
		}

		public AddIn AddIn { get; private set; }
		public string Name { get; private set; }
		public Properties Properties { get; private set; }
		public List<Codon> Children { get; private set; }

		public string Id { get { return Properties["id"]; } }

		/// <summary>
		/// The label is a string-resource key.
		/// </summary>
		public string Label { get { return ResourceService.GetString(Properties["label"]); } }

		public object CreateObject()
		{
			return AddIn.CreateObject(Properties["class"]);
		}

		/// <summary>
		/// Null when the entry names no condition.
		/// </summary>
		public Condition CreateCondition()
		{
			string name = Properties["condition"];
			return name.Length == 0 ? null : new Condition(name, Properties);
		}
	}

	public class AddIn
	{
		public AddIn(string fileName)
		{
			FileName = fileName;
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			Root = new Codon(this, document.DocumentElement);
			string assembly = Root.Properties["assembly"];
			Assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), assembly));
		}

		public string FileName { get; private set; }
		public Assembly Assembly { get; private set; }
		public Codon Root { get; private set; }

		/// <summary>
		/// The add-in's name, a string-resource key of its own resources.
		/// </summary>
		public string Name { get { return ResourceService.GetString(Root.Properties["name"]); } }

		public object CreateObject(string className)
		{
			Type type = Assembly.GetType(className, true);
			return Activator.CreateInstance(type);
		}
	}

	public static class AddInTree
	{
		private static readonly List<AddIn> addIns = new List<AddIn>();
		private static readonly Dictionary<string, IConditionEvaluator> conditionEvaluators = new Dictionary<string, IConditionEvaluator>();
		private static readonly Dictionary<string, List<Codon>> paths = new Dictionary<string, List<Codon>>();

		public static List<AddIn> AddIns { get { return addIns; } }

		public static Dictionary<string, IConditionEvaluator> ConditionEvaluators { get { return conditionEvaluators; } }

		/// <summary>
		/// Loads every .addin file of the folder, in name order.
		/// </summary>
		public static void Load(string directory)
		{
			string[] files = Directory.GetFiles(directory, "*.addin");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				Load(new AddIn(file));
		}

		public static void Load(AddIn addIn)
		{
			addIns.Add(addIn);
			foreach (Codon codon in addIn.Root.Children)
			{
				if (codon.Name == "ConditionEvaluator")
				{
					conditionEvaluators[codon.Properties["name"]] = (IConditionEvaluator) codon.CreateObject();
				}
				else if (codon.Name == "Path")
				{
					List<Codon> items;
					if (!paths.TryGetValue(codon.Properties["name"], out items))
						paths[codon.Properties["name"]] = items = new List<Codon>();
					items.AddRange(codon.Children);
				}
			}
		}

		/// <summary>
		/// The entries of every add-in with the given element name, such as Activator or ManagerView.
		/// </summary>
		public static List<Codon> GetCodons(string elementName)
		{
			List<Codon> result = new List<Codon>();
			foreach (AddIn addIn in addIns)
				foreach (Codon codon in addIn.Root.Children)
					if (codon.Name == elementName)
						result.Add(codon);
			return result;
		}

		public static List<Codon> GetPath(string path)
		{
			List<Codon> items;
			return paths.TryGetValue(path, out items) ? items : new List<Codon>();
		}

		/// <summary>
		/// The paths below the given one, such as the menus of the main menu.
		/// </summary>
		public static List<string> GetSubPaths(string path)
		{
			List<string> result = new List<string>();
			foreach (string name in paths.Keys)
				if (name.StartsWith(path + "/") && name.IndexOf('/', path.Length + 1) < 0)
					result.Add(name);
			return result;
		}
	}
}
