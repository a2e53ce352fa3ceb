/*
 * Writes one warning entry through the default log manager into a new install's Log folder, looks
 * up record 0 of MLWLog.xml there, and opens the properties dialog on the file name and index it
 * returns. It then writes two entries to Other.xml in a subfolder of its own and looks up record 1
 * there.
 */
using System;
using System.IO;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class ReportDialogTests
    {
        [Fact]
        public void ReportPropertiesDialogShowsTheEntryOfItsRecord()
        {
            string log = TestInstall.Create() + "Log";
            Directory.CreateDirectory(log);
            Assert.True(new MLWLogManagerClass().DetailLogOut("Backup", "12", "log line", "report text", MLWLogManagerClass.LogType.Warning));
            string name;
            long index;
            // The look-up turns a record number into the file name and index that the dialog
            // constructor takes, and it reports success as its return value.
            Assert.True(new MLWChildLibrary03Class("MLWLog.xml", log).GetReportFileInfo(0, out name, out index));

            using (MLWDialogControl02Class dialog = new MLWDialogControl02Class(name, index))
            {
                dialog.Show();
                // Trailing NUL characters are trimmed before the comparison, so only the report
                // text written above has to match.
                Assert.Equal("report text", dialog.Controls["txtOutMsg"].Text.TrimEnd('\0'));
                // The window title must end with the record index in square brackets, followed by
                // the fixed suffix.
                Assert.EndsWith("[" + index + "] のプロパティ", dialog.Text);
                dialog.Close();
            }

            // A log of its own file and folder: the record is looked up there
            string other = Path.Combine(log, "other");
            Directory.CreateDirectory(other);
            MLWLogManagerClass otherLog = new MLWLogManagerClass("Other.xml", other);
            Assert.True(otherLog.DetailLogOut("Backup", "1", "first", "first report", MLWLogManagerClass.LogType.Normal));
            Assert.True(otherLog.DetailLogOut("Backup", "2", "second", "second report", MLWLogManagerClass.LogType.Normal));
            Assert.True(new MLWChildLibrary03Class("Other.xml", other).GetReportFileInfo(1, out name, out index));
        }
    }
}
