using System;
using System.Collections;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	/// <summary>
	/// The sorter of the wizard pages' host and model lists: the text of the chosen column, in the
	/// given order.
	/// </summary>
	internal class ListViewItemComparer : IComparer
	{
		private int col;
		private System.Windows.Forms.SortOrder order;
		public ListViewItemComparer()
		{
			col = 0;
			order = System.Windows.Forms.SortOrder.Ascending;
		}
		public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
		{
			col = column;
			this.order = order;
		}
		/// <summary>
		/// Compares the text in the chosen column. Both items must have a subitem at that index, or
		/// the lookup throws.
		/// </summary>
		public int Compare(object x, object y)
		{
			int returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,
					((ListViewItem)y).SubItems[col].Text);
			// Determine whether the sort order is descending.
			if (order == SortOrder.Descending)
				// Invert the value returned by String.Compare.
				returnVal *= -1;
			return returnVal;        
		}
	}
}
