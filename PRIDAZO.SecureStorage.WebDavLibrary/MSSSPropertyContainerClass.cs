using System;

namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// Properties of one resource of a PROPFIND listing; values are "" for a missing property.
    /// </summary>
    [Serializable]
    public class MSSSPropertyContainerClass
    {
        public string FileName = "";
        public bool Collection = false;
        public string[] PropertyNames = new string[0];
        public string[] PropertyValues = new string[0];
    }
}
