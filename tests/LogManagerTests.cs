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
        public void LogLineAndReportRecordAreReadBackForTheReportScreen()
        {
            string log = TestInstall.Create() + "Log";
            Directory.CreateDirectory(log);
            MLWLogManagerClass manager = new MLWLogManagerClass();
            Assert.True(manager.DetailLogOut("Backup", "12", "log line", "report text", MLWLogManagerClass.LogType.Warning));
            Assert.True(manager.ReportOut("Backup", "13", "plain report", MLWLogManagerClass.LogType.Error));

            LandaRenClass landa = new LandaRenClass("MLWLog.xml", log);
            MLWLogManagerDataSet logs = null;
            Assert.NotNull(landa.GetLogData(ref logs));
            Assert.Equal("log line", logs.MLWLogTable[0].OutMessage);
            string name;
            long index;
            Assert.True(landa.GetReportFileInfo(0, out name, out index));
            Assert.Equal(0, index);

            MLWLogManagerDataSet report = null;
            Assert.NotNull(new TalriRoClass(name, index).GetReportData(ref report));
            Assert.Equal("report text", report.MLWReportTable[0].OutMessage.TrimEnd('\0'));
            Assert.Equal("W", report.MLWReportTable[0].OutType);
            Assert.Equal("12", report.MLWReportTable[0].EventID);
            new TalriRoClass(name, 1).GetReportData(ref report);
            Assert.Equal("E", report.MLWReportTable[0].OutType);
        }

        [Fact]
        public void LineAndDayLimitsTrimOldRowsAndOldReportFiles()
        {
            string log = TestInstall.Create() + "Log";
            Directory.CreateDirectory(log);
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.ReportLineMax = 2;
            es.Row.ReportSaveDateMax = 3;
            Assert.True(es.SetParam());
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
