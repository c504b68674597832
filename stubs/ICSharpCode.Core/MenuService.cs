// Stand-in for the workbench's add-in framework: menu items and tool buttons built from an add-in
// path, each enabled, disabled or hidden by its condition and running its command.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
	public static class MenuService
	{
		public static ContextMenuStrip CreateContextMenu(object owner, string addInTreePath)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.AddRange(CreateItems(owner, addInTreePath, false));
			menu.Opening += delegate { UpdateStatus(menu.Items); };
			return menu;
		}

		/// <summary>
		/// The items of a path: menu items, or tool buttons when toolbar is true. A "Separator"
		/// entry gives a separator.
		/// </summary>
		public static ToolStripItem[] CreateItems(object owner, string addInTreePath, bool toolbar)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			foreach (Codon codon in AddInTree.GetPath(addInTreePath))
			{
				if (codon.Name == "Separator")
				{
					items.Add(new ToolStripSeparator());
					continue;
				}
				ToolStripItem item = toolbar ? (ToolStripItem) new ToolStripButton(codon.Label) : new ToolStripMenuItem(codon.Label);
				item.Name = codon.Id;
				item.Tag = new KeyValuePair<object, Codon>(owner, codon);
				item.Click += delegate { Run(codon); };
				items.Add(item);
			}
			return items.ToArray();
		}

		/// <summary>
		/// Asks each item's condition: it holds, the item is shown and enabled; it fails, the item
		/// is hidden (Exclude), greyed out (Disable) or left as it is (Nothing, Enable).
		/// </summary>
		public static void UpdateStatus(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				if (!(item.Tag is KeyValuePair<object, Codon>))
					continue;
				KeyValuePair<object, Codon> entry = (KeyValuePair<object, Codon>) item.Tag;
				Condition condition = entry.Value.CreateCondition();
				bool visible = true, enabled = true;
				if (condition != null)
				{
					bool valid;
					try
					{
						valid = condition.IsValid(entry.Key);
					}
					catch (Exception)
					{
						valid = false;
						condition.Action = ConditionFailedAction.Disable;
					}
					if (!valid)
					{
						visible = condition.Action != ConditionFailedAction.Exclude;
						enabled = condition.Action != ConditionFailedAction.Disable;
					}
				}
				item.Visible = visible;
				item.Enabled = enabled;
			}
		}

		private static void Run(Codon codon)
		{
			ICommand command = (ICommand) codon.CreateObject();
			command.Run();
		}
	}
}
