using System;
using System.Collections.Generic;
using ICSharpCode.Core;
using Fenvevo.Core.Extension;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Activator of the printer installation add-in: registers its strings, the labels of its
    /// commands, and its images.
    /// </summary>
    public class PrinterInstallationActivator : IActivator
    {
        private object owner;

        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public event EventHandler OwnerChanged;

        public void Initialize(Dictionary<string, string[]> args)
        {
            ResourceService.RegisterNeutralStrings(Resources.StringResources.ResourceManager);
            ResourceService.RegisterNeutralImages(Resources.ImageResource.ResourceManager);
        }

        public void Start(Dictionary<string, string[]> args)
        {
        }

        public void Stop(Dictionary<string, string[]> args)
        {
        }
    }
}
