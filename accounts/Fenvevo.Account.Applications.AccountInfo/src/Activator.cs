using System;
using System.Collections.Generic;

using ICSharpCode.Core;

namespace Fenvevo.Account.Applications.AccountInfo
{
    // activator of the accounting information add-in: registers its texts
    public class Activator : Fenvevo.Core.Extension.IActivator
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
            // column ids, status words and view names
            ResourceService.RegisterNeutralStrings(AccountInfo.Instance.CommonResources);
        }

        public void Start(Dictionary<string, string[]> args) { }

        public void Stop(Dictionary<string, string[]> args) { }
    }
}
