// Stand-in for the workbench's main window: the navigation tree of the add-ins' manager views and
// their quick views, the active view's content, and the add-ins' menus and tool buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.Core;
using Fenvevo.Core.Extension;
using Fenvevo.Core.Services.Configuration;

namespace Fenvevo.Core.Workbench
{
	/// <summary>
	/// Keeps the last constructed window in a static instance and builds it in LoadAddIns: every
	/// activator is initialized before any is started, then each manager view becomes a root node
	/// of the navigation tree with its QuickView children under it, and the menus, tool bar and
	/// status labels are filled. Selecting a node makes its view, or the parent's view for a quick
	/// view, active, swaps that view's content into the panel and calls Select with the quick
	/// view's properties or an empty set. A 500 ms timer refreshes the tool bar's status. On close,
	/// activators are stopped with their errors logged, and every content that was shown is
	/// disposed.
	/// </summary>
	public class WorkbenchForm : Form
	{
		public const string MainMenuPath = "/Fenvevo/Workbench/MainMenu";
		public const string ToolbarPath = "/Fenvevo/Workbench/Toolbar";

		private static WorkbenchForm instance;

		private readonly List<IActivator> activators = new List<IActivator>();
		private readonly Dictionary<string, string[]> args = new Dictionary<string, string[]>();
		private readonly MenuStrip mainMenu = new MenuStrip();
		private readonly ToolStrip toolbar = new ToolStrip();
		private readonly TreeView navigation = new TreeView();
		private readonly Panel viewPanel = new Panel();
		private readonly StatusStrip statusStrip = new StatusStrip();
		private readonly Timer statusTimer = new Timer();
		private readonly List<Control> contents = new List<Control>();
		private AbstractManagerView activeManagerView;

		public static WorkbenchForm Instance
		{
			get { return instance; }
		}

		public string ApplicationName
		{
			get { return Configuration.ProductLabel; }
		}

		public string HelpFilePath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help"); }
		}

		public bool IsHelpFileENorJA
		{
			get { return true; }
		}

		public AbstractManagerView ActiveManagerView
		{
			get { return activeManagerView; }
		}

		public AbstractManagerView SelectedManagerView
		{
			get { return activeManagerView; }
		}

		/// <summary>
		/// The quick-view node selected in the navigation tree, or null.
		/// </summary>
		public TreeNode SelectedQVNode
		{
			get
			{
				TreeNode node = InvokeRequired ? (TreeNode) Invoke(new Func<TreeNode>(() => navigation.SelectedNode)) : navigation.SelectedNode;
				return node != null && node.Tag is QuickView ? node : null;
			}
		}

		public QuickView SelectedQuickView
		{
			get
			{
				TreeNode node = SelectedQVNode;
				return node == null ? null : (QuickView) node.Tag;
			}
		}

		/// <summary>
		/// The manager views of the navigation tree, in the add-ins' order.
		/// </summary>
		public List<AbstractManagerView> ManagerViews
		{
			get
			{
				List<AbstractManagerView> views = new List<AbstractManagerView>();
				foreach (TreeNode node in navigation.Nodes)
					views.Add((AbstractManagerView) node.Tag);
				return views;
			}
		}

		public WorkbenchForm()
		{
			instance = this;
			Text = ApplicationName;
			Size = new Size(1280, 720);
			navigation.Dock = DockStyle.Left;
			navigation.Width = 220;
			navigation.HideSelection = false;
			navigation.AfterSelect += delegate(object sender, TreeViewEventArgs e) { SelectNode(e.Node); };
			viewPanel.Dock = DockStyle.Fill;
			toolbar.Dock = DockStyle.Top;
			mainMenu.Dock = DockStyle.Top;
			Controls.Add(viewPanel);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(navigation);
			Controls.Add(toolbar);
			Controls.Add(mainMenu);
			Controls.Add(statusStrip);
			MainMenuStrip = mainMenu;
			statusTimer.Interval = 500;
			statusTimer.Tick += delegate { MenuService.UpdateStatus(toolbar.Items); };
		}

		/// <summary>
		/// Loads the .addin files of the folder, initializes and starts each add-in's activator, and
		/// builds the navigation tree, the menus and the tool bar from their entries.
		/// </summary>
		public void LoadAddIns(string directory)
		{
			AddInTree.Load(directory);
			foreach (Codon codon in AddInTree.GetCodons("Activator"))
			{
				IActivator activator = (IActivator) codon.CreateObject();
				activator.Owner = this;
				activator.Initialize(args);
				activators.Add(activator);
			}
			foreach (IActivator activator in activators)
				activator.Start(args);

			foreach (Codon codon in AddInTree.GetCodons("ManagerView"))
				AddManagerView(codon);
			foreach (string path in AddInTree.GetSubPaths(MainMenuPath))
			{
				ToolStripMenuItem menu = new ToolStripMenuItem(ResourceService.GetString(path.Substring(MainMenuPath.Length + 1)));
				menu.DropDownItems.AddRange(MenuService.CreateItems(this, path, false));
				menu.DropDownOpening += delegate { MenuService.UpdateStatus(menu.DropDownItems); };
				mainMenu.Items.Add(menu);
			}
			toolbar.Items.AddRange(MenuService.CreateItems(this, ToolbarPath, true));
			foreach (AddIn addIn in AddInTree.AddIns)
				statusStrip.Items.Add(new ToolStripStatusLabel(addIn.Name) { Name = Path.GetFileNameWithoutExtension(addIn.FileName) });
			if (navigation.Nodes.Count > 0)
				navigation.SelectedNode = navigation.Nodes[0];
			statusTimer.Start();
		}

		private void AddManagerView(Codon codon)
		{
			AbstractManagerView view = (AbstractManagerView) codon.CreateObject();
			view.ViewId = codon.Id;
			view.ViewName = codon.Label;
			TreeNode viewNode = navigation.Nodes.Add(view.ViewName);
			viewNode.Tag = view;
			foreach (Codon child in codon.Children)
			{
				if (child.Name != "QuickView")
					continue;
				QuickView quickView = new QuickView(child.Label, int.Parse("0" + child.Properties["type"]), child.Properties);
				view.QuickViews.Add(quickView);
				viewNode.Nodes.Add(quickView.ViewName).Tag = quickView;
			}
			viewNode.Expand();
		}

		private void SelectNode(TreeNode node)
		{
			QuickView quickView = node.Tag as QuickView;
			AbstractManagerView view = (AbstractManagerView) (quickView != null ? node.Parent.Tag : node.Tag);
			if (view != activeManagerView)
			{
				activeManagerView = view;
				viewPanel.Controls.Clear();
				Control content = view.Content;
				content.Dock = DockStyle.Fill;
				if (!contents.Contains(content))
					contents.Add(content);
				viewPanel.Controls.Add(content);
			}
			view.Select(quickView != null ? quickView.Properties : new Properties());
			MenuService.UpdateStatus(toolbar.Items);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			statusTimer.Stop();
			foreach (IActivator activator in activators)
			{
				try
				{
					activator.Stop(args);
				}
				catch (Exception ex)
				{
					log4net.LogManager.GetLogger("fenvevo.log").Debug("WorkbenchForm: Stop", ex);
				}
			}
			// The views' controls are disposed here, while the window still exists: left to the
			// finalizers, Mono's clean-up of them can end the program with an exception.
			foreach (Control content in contents)
				content.Dispose();
			base.OnFormClosed(e);
		}
	}
}
