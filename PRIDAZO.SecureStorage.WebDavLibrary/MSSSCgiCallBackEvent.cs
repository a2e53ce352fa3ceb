namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// Streams a CGI reply chunk to the caller; Sender is the MSSSHttpRequestState of the call.
    /// A true return asks to abort the transfer.
    /// </summary>
    public delegate bool MSSSCgiCallBackEvent(object Sender, string RecvMessage, bool EndFlag, int TimeOut, int Retry);
}
