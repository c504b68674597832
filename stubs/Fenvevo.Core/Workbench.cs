// Stand-in for the workbench's main window and the bases that the add-ins derive their commands
// and manager views from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using Fenvevo.Core.Services.Configuration;

namespace Fenvevo.Core.Workbench
{
	public abstract class AbstractKMMenuCommand : ICommand
	{
		public abstract void Run();
	}

	public abstract class AbstractKMToolCommand : ICommand
	{
		public abstract void Run();
	}

	/// <summary>
	/// A saved view of a manager view: its name, type and the properties that select it.
	/// </summary>
	public class QuickView
	{
		public QuickView(string viewName, int viewType, Properties properties)
		{
			ViewName = viewName;
			ViewType = viewType;
			Properties = properties;
		}

		public string ViewName { get; private set; }
		public int ViewType { get; private set; }
		public Properties Properties { get; private set; }
	}

	/// <summary>
	/// A view of the navigation tree; the workbench shows its content when it is selected. Its id
	/// and name come from the add-in file.
	/// </summary>
	public abstract class AbstractManagerView
	{
		private readonly List<QuickView> quickViews = new List<QuickView>();

		public string ViewId { get; set; }
		public string ViewName { get; set; }

		public List<QuickView> QuickViews
		{
			get { return quickViews; }
		}

		/// <summary>
		/// The control shown in the workbench while the view is active.
		/// </summary>
		public abstract Control Content { get; }

		/// <summary>
		/// The ids of the items selected in the view.
		/// </summary>
		public abstract List<string> SelectedItemIds { get; }

		/// <summary>
		/// Called when the view, or one of its quick views, is selected in the navigation tree.
		/// </summary>
		public virtual void Select(Properties quickViewProperties)
		{
		}
	}

	public static class HelpTopicTitles
	{
		public static string GetNewTopicTitle(string typeName)
		{
			return typeName + ".html";
		}

		public static string GetOldTopicTitle(string typeName)
		{
			return typeName + ".htm";
		}
	}

	/// <summary>
	/// Holds when the active manager view's id starts with the entry's "activeview" attribute.
	/// </summary>
	public class ActiveMVConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
		{
			AbstractManagerView view = WorkbenchForm.Instance == null ? null : WorkbenchForm.Instance.ActiveManagerView;
			return view != null && view.ViewId.StartsWith(condition.Properties["activeview"]);
		}
	}

	/// <summary>
	/// Holds while a workspace is open: the stand-in always has its workspace folder.
	/// </summary>
	public class WorkspaceConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
		{
			return System.IO.Directory.Exists(Configuration.WorkspaceDirectory);
		}
	}
}

namespace Fenvevo.Core.Workspace
{
	public class WorkspaceManager
	{
		private static readonly WorkspaceManager instance = new WorkspaceManager();

		public static WorkspaceManager Instance
		{
			get { return instance; }
		}

		public string ApplicationName
		{
			get { return Configuration.ProductLabel; }
		}
	}
}
