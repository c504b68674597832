/*
 * Registers this add-in's neutral string and image tables with ResourceService when the host calls
 * Initialize, so resource lookups made elsewhere can resolve against them. Start and Stop do
 * nothing, and Owner only stores whatever the host assigns.
 */
using System;
using Fenvevo.Core.Extension;
using System.Collections.Generic;
using ICSharpCode.Core;
using System.Resources;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    class Activator : IActivator
    {
        private object owner;
        #region IActivator Members

        public object Owner
        {
            get {return owner;}
            set {owner = value;}
        }

        public void Initialize(Dictionary<string, string[]> args)
        {
            // Each ResourceManager is keyed to the type of a generated resource class, so it reads
            // the resource set embedded under that class's name.
            ResourceManager stringsResourceManager = new ResourceManager(typeof(StringResources));           
            ResourceService.RegisterNeutralStrings(stringsResourceManager);
            
            //Register the Printer Add ImageSource              
            ResourceManager imagesResourceManager = new ResourceManager(typeof(ImageResources));
            ResourceService.RegisterNeutralImages(imagesResourceManager);
        }

        public void Start(Dictionary<string, string[]> args)
        {
        }

        public void Stop(Dictionary<string, string[]> args)
        {
        }
        public event EventHandler OwnerChanged;

        #endregion
    }
}
