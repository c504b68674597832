/*
 * Registers this add-in's neutral string resources with the core resource service on Initialize,
 * and keeps an owner object whose setter raises OwnerChanged; Start and Stop do nothing.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using ICSharpCode.Core;

namespace Fenvevo.Account.Applications.AccountInfoExport
{
    // activator of the accounting export add-in: registers its texts
    public class Activator : Fenvevo.Core.Extension.IActivator
    {
        private object owner;

        public object Owner
        {
            get { return owner; }
            set
            {
                owner = value;
                // The event fires on every assignment, even when the new owner equals the old one
                // or is null.
                if (OwnerChanged != null)
                    OwnerChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler OwnerChanged;

        public void Initialize(Dictionary<string, string[]> args)
        {
            ResourceService.RegisterNeutralStrings(new ResourceManager(
                "Fenvevo.Account.Applications.AccountInfoExport.Resources.StringResources", typeof(Activator).Assembly));
        }

        public void Start(Dictionary<string, string[]> args) { }

        public void Stop(Dictionary<string, string[]> args) { }
    }
}
