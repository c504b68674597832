// Stand-in for the workbench's add-in framework: conditions that enable, disable or hide the
// add-ins' menu items and tool buttons.
using System;
using System.Collections.Generic;

namespace ICSharpCode.Core
{
	public enum ConditionFailedAction
	{
		Nothing,
		Exclude,
		Disable,
		Enable
	}

	public interface IConditionEvaluator
	{
		bool IsValid(object caller, Condition condition);
	}

	/// <summary>
	/// The attributes of an add-in entry, by name.
	/// </summary>
	public class Properties
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string this[string key]
		{
			get
			{
				string value;
				return values.TryGetValue(key, out value) ? value : "";
			}
			set { values[key] = value; }
		}

		public bool Contains(string key)
		{
			return values.ContainsKey(key);
		}
	}

	public class Condition
	{
		private readonly string name;
		private readonly Properties properties;

		public Condition(string name, Properties properties)
		{
			this.name = name;
			this.properties = properties;
		}

		public string Name
		{
			get { return name; }
		}

		public Properties Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// What the workbench does with the entry when the evaluator answers false.
		/// </summary>
		public ConditionFailedAction Action { get; set; }

		/// <summary>
		/// Asks the evaluator registered under the condition's name; an unknown name holds.
		/// </summary>
		public bool IsValid(object caller)
		{
			IConditionEvaluator evaluator;
			if (!AddInTree.ConditionEvaluators.TryGetValue(name, out evaluator))
				return true;
			Action = ConditionFailedAction.Exclude;
			return evaluator.IsValid(caller, this);
		}
	}
}
