using System;
using System.Drawing;
using System.IO;
using System.Resources;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class ReportDialogTests
    {
        [Fact]
        public void ReportPropertiesDialogShowsTheEntryWithItsTypeIcon()
        {
            string log = TestInstall.Create() + "Log";
            Directory.CreateDirectory(log);
            Assert.True(new MLWLogManagerClass().DetailLogOut("Backup", "12", "log line", "report text", MLWLogManagerClass.LogType.Warning));
            string name;
            long index;
            Assert.True(new LandaRenClass("MLWLog.xml", log).GetReportFileInfo(0, out name, out index));

            // read first: a missing icon would end in the dialog's modal error box
            Assert.NotNull(new ResourceManager("PRIDAZO.AlnoRo.Controls.Properties.Resources", typeof(MLWDialogControl02Class).Assembly).GetObject("Warning"));
            using (MLWDialogControl02Class dialog = new MLWDialogControl02Class(name, index))
            {
                dialog.Show();
                Assert.Equal("report text", dialog.Controls["txtOutMsg"].Text.TrimEnd('\0'));
                Assert.EndsWith("[" + index + "] のプロパティ", dialog.Text);
                // the warning icon of Properties.Resources (a gold triangle)
                Assert.Equal(Color.Gold.ToArgb(), dialog.Icon.ToBitmap().GetPixel(4, 12).ToArgb());
                dialog.Close();
            }
        }
    }
}
