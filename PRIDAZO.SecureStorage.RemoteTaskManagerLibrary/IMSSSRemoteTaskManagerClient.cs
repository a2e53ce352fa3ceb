using System;

namespace PRIDAZO.SecureStorage.RemoteTaskManagerLibrary
{
    /// <summary>
    /// リモートタスクマネージャのクライアント（サーバからのコールバック先）
    /// </summary>
    public interface IMSSSRemoteTaskManagerClient
    {
        /// <summary>
        /// クライアントの情報が更新された際に呼ばれるCallBackメソッド
        /// </summary>
        object UpdateClientInfoEvent(ref MSSSTaskManagerClientInfoSet ClientInfo);
    }
}
