/*
 * Registers the wizard's string and image resources with the ICSharpCode.Core resource service
 * when the host calls Initialize, and holds an owner object that the host can set. Start and Stop
 * have empty bodies, so after Initialize the activator keeps no further state besides the owner.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.Core;
using Fenvevo.Core.Extension;
using Res = Fenvevo.Host.Applications.PrinterUnInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard
{
    class Activator : IActivator
    {
        #region Variable
        /// <summary>
        /// The owner object of this application
        /// </summary>
        private object owner;
        #endregion

        #region Public method
        /// <summary>
        /// The owner object of this application
        /// </summary>
        public object Owner
        {
            get { return owner; }
            // Assigning Owner does not raise OwnerChanged; only the field is replaced.
            set { owner = value;}
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize(Dictionary<string, string[]> args)
        {
            //String objects and icons (optional)
            System.Resources.ResourceManager strResourceManager = new System.Resources.ResourceManager(typeof(Res.StringResources));
            // Each ResourceManager is bound to one generated resource class, so strings and images
            // need separate managers and separate registrations.
            ICSharpCode.Core.ResourceService.RegisterNeutralStrings(strResourceManager);

            System.Resources.ResourceManager imgResourceManager = new System.Resources.ResourceManager(typeof(Res.ImageResource));
            ICSharpCode.Core.ResourceService.RegisterNeutralImages(imgResourceManager);
        }

        public void Start(Dictionary<string, string[]> args)
        {
            
        }

        public void Stop(Dictionary<string, string[]> args)
        {
            
        }
        #endregion

        #region Event
        public event EventHandler OwnerChanged;
        #endregion
    }
}
