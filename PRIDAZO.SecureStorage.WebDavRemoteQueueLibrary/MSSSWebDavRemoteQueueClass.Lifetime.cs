using System;
using System.Collections;
using System.Text;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        // A published singleton: the lease never runs out.
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
