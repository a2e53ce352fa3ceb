namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// Progress notice raised by MSSSWebDavClass while it walks a listing or a transfer. The
    /// class passes its own time-out and retry count so the handler can bound its wait. A false
    /// return means the notice did not reach the client.
    /// </summary>
    public delegate bool MSSSNotifyCallBackEvent(object Sender, string EventMessage, int Count, int TotalCount, int TimeOut, int Retry);
}
