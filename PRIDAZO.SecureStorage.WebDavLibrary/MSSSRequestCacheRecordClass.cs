/*
 * Pairs one cached XML document with the local time the record was created.
 */
using System;
using System.Xml;

namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    public class MSSSRequestCacheRecordClass
    {
        public DateTime AccessTime;
        public XmlDocument CacheData;
        public MSSSRequestCacheRecordClass() 
        {
            AccessTime = DateTime.Now;
            CacheData = new XmlDocument();
        }
        public void SetCache(XmlDocument data) 
        {
            // AccessTime is left unchanged here, so it still holds the creation time.
            CacheData = data;
        }
    }
}
