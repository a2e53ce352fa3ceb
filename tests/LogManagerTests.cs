/*
 * Checks that the detail logger keeps the line and day limits stored in the settings. With
 * ReportLineMax 2, three writes keep only the last two rows. With ReportSaveDateMax 3, a report
 * file dated four days back is deleted, while one dated three days back stays.
 */
using System;
using System.IO;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class LogManagerTests
    {
        [Fact]
        public void LineAndDayLimitsTrimOldRowsAndOldReportFiles()
        {
            string log = TestInstall.Create() + "Log";
            Directory.CreateDirectory(log);
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.ReportLineMax = 2;
            es.Row.ReportSaveDateMax = 3;
            Assert.True(es.SetParam());
            // Both files are empty and written at the same moment, so only the yyyyMMdd date in
            // their names tells them apart.
            string old = Path.Combine(log, "MLWReport_" + DateTime.Now.AddDays(-4).ToString("yyyyMMdd") + ".dat");
            string kept = Path.Combine(log, "MLWReport_" + DateTime.Now.AddDays(-3).ToString("yyyyMMdd") + ".dat");
            File.WriteAllText(old, "");
            File.WriteAllText(kept, "");

            MLWLogManagerClass manager = new MLWLogManagerClass(log);
            for (int i = 0; i < 3; i++)
                Assert.True(manager.DetailLogOut("Backup", "1", "line " + i, "report", MLWLogManagerClass.LogType.Normal));
            MLWLogManagerDataSet logs = manager.GetLogDataSet();
            Assert.Equal(2, logs.MLWLogTable.Count);
            Assert.Equal("line 1", logs.MLWLogTable[0].OutMessage);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(kept));
        }
    }
}
