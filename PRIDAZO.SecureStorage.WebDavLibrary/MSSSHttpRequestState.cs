namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// State of one streamed HTTP request: the caller's parameter for its callback and the error
    /// the callback reports back.
    /// </summary>
    public class MSSSHttpRequestState
    {
        public object CallBackParam = null;
        public string ErrorInfo = "";
        public bool ErrorFlag = false;
    }
}
