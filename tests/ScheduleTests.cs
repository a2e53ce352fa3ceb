using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.TaskLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void AddUpdateDeleteChangeTheSchedulerEntryAndADueEntryStartsMLWBackup()
        {
            string install = TestInstall.Create();
            string tasks = install + "Tasks";
            Environment.SetEnvironmentVariable("MSSS_TASK_DIR", tasks);
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(TestHost.BinDir, "MSSSTaskRunner"));
            info.UseShellExecute = false;
            Process runner = Process.Start(info);
            try
            {
                while (DateTime.Now.Second > 50) Thread.Sleep(1000);
                MLWScTaskClass sc = new MLWScTaskClass();
                MLWScTaskClass.ScheduleList s = new MLWScTaskClass.ScheduleList();
                s.ExecType = (sbyte)MLWDataBaseClass.ScheduleExecType.Daily;
                s.ExecTime = DateTime.Now;
                s.ExecDay = s.ExecDate = s.LastExecTime = DateTime.Today.AddDays(1);
                s.Comment = "";
                Assert.True(sc.AddScXMLs("user", "pw", s));
                MLWScTaskClass.ScheduleList[] list = null;
                Assert.True(sc.GetScXMLs(ref list));
                int id = (int)list[0].ID;

                MSSSTaskClass task = new MSSSTaskClass();
                MSSSTaskClass.TASK_TRIGGER trig = MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_DAILY;
                DateTime at = DateTime.MinValue;
                string user = "";
                Assert.Equal(0, task.GetTask("MSSS3-" + id, ref trig, ref at, ref user));
                Assert.Equal(MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_ONCE, trig);
                Assert.Equal(DateTime.Today.AddDays(1), at.Date);
                Assert.Equal("user", user);

                s.ID = id;
                s.ExecDay = DateTime.Today;
                Assert.True(sc.UpdateScXMLs("user", "pw", id, s));
                Assert.Equal(0, task.GetTask("MSSS3-" + id, ref trig, ref at, ref user));
                Assert.Equal(DateTime.Today, at.Date);
                string log = Path.Combine(tasks, "SchedLgU.txt");
                for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(200);
                Assert.Contains(install + "MLWBackup.exe\" " + id + ")", File.ReadAllText(log));

                Assert.True(sc.DeleteScXMLs(id));
                Assert.Equal(-1, task.GetTask("MSSS3-" + id, ref trig, ref at, ref user));
            }
            finally
            {
                runner.Kill();
            }
        }
    }
}
