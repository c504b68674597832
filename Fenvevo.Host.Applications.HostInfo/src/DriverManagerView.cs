/*
 * Exposes the driver list as a host manager view whose content is a DriverViewControl.
 * Construction registers the instance with HostInfoManager. Selecting the view passes the
 * quick-view properties to that control and then announces HOST_UPDATE_DRIVER asynchronously.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using log4net;

using Fenvevo.Core.Services.Messaging;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace Fenvevo.Host.Applications.HostInfo
{
	public class DriverManagerView : DefaultHostManagerView
	{
		internal static ILog logger = LogManager.GetLogger("fenvevo.log");

		public DriverManagerView()
		{
			// The singleton keeps a reference to this view from construction on, so other code can
			// reach the driver view through HostInfoManager.
			HostInfoManager.Instance.DriverView = this;
		}
		
		protected override void CreateContentView()
		{
			control = new Gui.DriverViewControl();
		}

		public override Image ManualViewImage {
			get { return Resources.ImageResource.Host; }
		}
		
		public override Image DynamicViewImage {
			get { return Resources.ImageResource.Dynamic_Host; }
		}

		
		public override Image DefaultViewImage {
			get { return Resources.ImageResource.Host; }
		}
		
		/// <summary>
		/// The base selection runs first, and the event is fired only after the control has been
		/// told what to show.
		/// </summary>
		public override void Select(ICSharpCode.Core.Properties quickViewProperties)
		{
			base.Select(quickViewProperties);
			
			// Delegate to the Driver View
			((Gui.DriverViewControl) control).ShowView(quickViewProperties);
			
			//	This fires an event that a view selection has occured
			EventManagerFactory.GetEventManager().FireAsynchronizedEvent("HOST_UPDATE_DRIVER", this, new GlobalEventArgs("HOST_UPDATE_DRIVER"));
		}
		
		public override bool IsRemoveFromViewEnabled
		{
			get
			{
		     	// Any failure while evaluating the condition is logged at debug level and treated
		     	// as not enabled, so the remove option stays disabled.
		     	try
		     	{
					DriverRemoveFromViewConditionEvaluator evaluator = new DriverRemoveFromViewConditionEvaluator();
					
					return evaluator.IsValid(null, new Condition("Host_RemoveFromView", new Properties()));
		     	}
		     	catch (Exception ex)
		     	{
		     		logger.Debug("DriverManagerView.IsRemoveFromViewEnabled", ex);
		     	}
		     	
		     	return false;
			}
		}
	}
}
