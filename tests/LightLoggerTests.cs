/*
 * Checks the XML light logger. After LogMaxCount + 2 writes, only the newest 1000 rows stay in the
 * file, in write order. A lower limit set through SetReportLimit trims the file to that count on
 * the next write.
 */
using System;
using System.Data;
using System.IO;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class LightLoggerTests
    {
        [Fact]
        public void ReportOutWritesTheXmlLogAndKeepsOnlyTheNewestRows()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            MLWLogManagerClass log = new MLWLogManagerClass("MSSSWebDavLog.xml", dir);
            for (int i = 0; i < MLWLogManagerClass.LogMaxCount + 2; i++)
                Assert.True(log.ReportOut("Task", "7", "line " + i, MLWLogManagerClass.LogType.WARN));

            DataSet data = new DataSet();
            data.ReadXml(Path.Combine(dir, "MSSSWebDavLog.xml"));
            DataTable rows = data.Tables["MLWLogTable"];
            Assert.Equal(1000, rows.Rows.Count);
            Assert.Equal("line 2", rows.Rows[0]["OutMessage"]);
            Assert.Equal("line 1001", rows.Rows[999]["OutMessage"]);
            // A WARN entry is stored with OutType "1".
            Assert.Equal("1", rows.Rows[999]["OutType"]);

            // Once the row limit is 3, a single further write must leave exactly 3 rows.
            log.SetReportLimit(3, 30);
            Assert.True(log.ReportOut("Task", "7", "last", MLWLogManagerClass.LogType.INFO));
            data = new DataSet();
            data.ReadXml(Path.Combine(dir, "MSSSWebDavLog.xml"));
            Assert.Equal(3, data.Tables["MLWLogTable"].Rows.Count);
            Directory.Delete(dir, true);
        }
    }
}
