using System;

namespace PRIDAZO.SecureStorage.RemoteTaskManagerLibrary
{
    /// <summary>
    /// IMSSSRemoteTaskManagerClient.UpdateClientInfoEvent を非同期に呼ぶための委託
    /// </summary>
    public delegate object UpdateClientInfoEventHandler(ref MSSSTaskManagerClientInfoSet ClientInfo);
}
