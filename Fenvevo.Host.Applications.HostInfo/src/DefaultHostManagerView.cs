using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.HostInfo
{
	/// <summary>
	/// A manager view of the host add-in: its content is a grid control over the inventory.
	/// </summary>
	public abstract class DefaultHostManagerView : AbstractManagerView
	{
		protected Control control;

		protected abstract void CreateContentView();

		public virtual Image ManualViewImage {
			get { return Resources.ImageResource.Host; }
		}

		public virtual Image DynamicViewImage {
			get { return Resources.ImageResource.Dynamic_Host; }
		}

		public virtual Image DefaultViewImage {
			get { return Resources.ImageResource.Host; }
		}

		public virtual bool IsRemoveFromViewEnabled {
			get { return false; }
		}

		public override Control Content {
			get {
				if (control == null)
					CreateContentView();
				return control;
			}
		}

		internal Gui.BaseViewControl ViewControl {
			get { return (Gui.BaseViewControl) Content; }
		}

		/// <summary>
		/// Empty until the view's content exists; read on the content's thread.
		/// </summary>
		public override List<string> SelectedItemIds {
			get {
				if (control == null)
					return new List<string>();
				if (control.InvokeRequired)
					return (List<string>) control.Invoke(new Func<List<string>>(() => ViewControl.GetSelectedItemIds()));
				return ViewControl.GetSelectedItemIds();
			}
		}

		/// <summary>
		/// The listed rows with their visible columns, as XML.
		/// </summary>
		public string ExportViewXml()
		{
			DataTable table = ViewControl.GetViewTable();
			DataSet set = new DataSet(ViewId);
			set.Tables.Add(table);
			StringWriter writer = new StringWriter();
			set.WriteXml(writer);
			return writer.ToString();
		}

		/// <summary>
		/// The listed rows with their visible columns, as CSV with the given delimiter.
		/// </summary>
		public string ExportViewCsv(string delimiter)
		{
			DataTable table = ViewControl.GetViewTable();
			StringBuilder sb = new StringBuilder();
			List<string> cells = new List<string>();
			foreach (DataColumn column in table.Columns)
				cells.Add(ExportHost.Str2CSV(ResourceService.GetString(column.ColumnName.ToLower())));
			sb.Append(string.Join(delimiter, cells.ToArray())).Append(Environment.NewLine);
			foreach (DataRow row in table.Rows)
			{
				cells.Clear();
				foreach (object value in row.ItemArray)
					cells.Add(ExportHost.Str2CSV(Convert.ToString(value)));
				sb.Append(string.Join(delimiter, cells.ToArray())).Append(Environment.NewLine);
			}
			return sb.ToString();
		}
	}

	public class HostManagerView : DefaultHostManagerView
	{
		public HostManagerView()
		{
			HostInfoManager.Instance.HostView = this;
		}

		protected override void CreateContentView()
		{
			control = new Gui.HostViewControl();
		}

		public override void Select(Properties quickViewProperties)
		{
			base.Select(quickViewProperties);
			((Gui.HostViewControl) Content).ShowView(quickViewProperties);
			EventManagerFactory.GetEventManager().FireAsynchronizedEvent("HOST_UPDATE_HOST", this, new GlobalEventArgs("HOST_UPDATE_HOST"));
		}
	}

	public class QueueManagerView : DefaultHostManagerView
	{
		public QueueManagerView()
		{
			HostInfoManager.Instance.QueueView = this;
		}

		protected override void CreateContentView()
		{
			control = new Gui.QueueViewControl();
		}

		public override void Select(Properties quickViewProperties)
		{
			base.Select(quickViewProperties);
			((Gui.QueueViewControl) Content).ShowView(quickViewProperties);
			EventManagerFactory.GetEventManager().FireAsynchronizedEvent("HOST_UPDATE_QUEUE", this, new GlobalEventArgs("HOST_UPDATE_QUEUE"));
		}
	}

	/// <summary>
	/// Holds while the active view is one of the host add-in's views.
	/// </summary>
	public class HostInfoConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
		{
			return WorkbenchForm.Instance != null && WorkbenchForm.Instance.ActiveManagerView is DefaultHostManagerView;
		}
	}

	/// <summary>
	/// Holds when drivers are selected in a manual quick view of the driver view, from which they
	/// can be removed.
	/// </summary>
	public class DriverRemoveFromViewConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
		{
			QuickView quickView = WorkbenchForm.Instance == null ? null : WorkbenchForm.Instance.SelectedQuickView;
			return WorkbenchForm.Instance.ActiveManagerView is DriverManagerView && quickView != null
				&& quickView.Properties.Contains("items") && HostInfoManager.Instance.GetSelectedDrivers().Count > 0;
		}
	}

	/// <summary>
	/// Holds when hosts are selected in the host view.
	/// </summary>
	public class HostSelectedConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
		{
			condition.Action = ConditionFailedAction.Disable;
			return WorkbenchForm.Instance.ActiveManagerView is HostManagerView && HostInfoManager.Instance.GetSelectedHosts().Count > 0;
		}
	}
}
