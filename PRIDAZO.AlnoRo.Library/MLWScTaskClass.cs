/*
 * Keeps backup schedule entries in a settings store and mirrors each one as a scheduled task that
 * runs MLWBackup.exe with the entry's ID as its argument. Every public method first calls
 * LoadData, which rereads the store into the shared clSchedule and locationData fields; changes
 * are then made on that cached data set and saved through the same clSchedule instance. Add and
 * update save the store first and only then register the task through SetBackupTask2, while delete
 * saves the removal and then drops the task. Entries move in and out as ScheduleList values.
 */
using System;
using System.Data;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWScTaskClass
    {
        /// <summary>
        /// Value-type copy of one stored schedule row, so callers get a detached snapshot; changing
        /// it does not touch the store until passed to an add or update method.
        /// </summary>
        public struct ScheduleList
        {
            public decimal ID;
            public DateTime ExecTime;
            public sbyte ExecType;
            public sbyte ExecSeparate;
            public decimal ExecSepValue;
            public DateTime ExecDay;
            public ushort ExecWeek;
            public ushort ExecMonth;
            public string Comment;
            public DateTime ExecDate;
            public DateTime LastExecTime;
        }

        /// <summary>
        /// Both fields are replaced on every LoadData call, so they always belong to the latest
        /// read; WriteDataBase must be called on the same clSchedule whose cache was edited.
        /// </summary>
        MLWScheduleSettingClass clSchedule;
        MLWDataBaseSet locationData;

        /// <summary>
        /// Set once in the constructor and joined directly to "MLWBackup.exe" with no separator
        /// added, so its value decides the full executable path of every task.
        /// </summary>
        readonly string InstallPath = string.Empty;

        public MLWScTaskClass()
        {
            MLWBaseInfoClass clBaseInfo = new MLWBaseInfoClass();
            InstallPath = clBaseInfo.InstallPath;
        }

        /// <summary>
        /// Rereads the store on each call instead of reusing earlier data, so every public method
        /// works on a fresh copy; returns false, leaving the fields unchanged, when the read fails.
        /// </summary>
        private bool LoadData()
        {
            clSchedule = new MLWScheduleSettingClass();
            clSchedule.SetInstallPath(InstallPath);

            if (clSchedule.ReadDataBase() == false)
                return false;

            locationData = null;
            locationData = clSchedule.GetDataSetCache();
            return true;
        }

        /// <summary>
        /// Copies every stored field of the row into the buffer.
        /// </summary>
        private void DataToBuffer(MLWDataBaseSet.ScheduleSettingRow row, ref ScheduleList ScList)
        {
            ScList.ID = row.ID;
            ScList.ExecTime = row.ExecTime;
            ScList.ExecType = row.ExecType;
            ScList.ExecSeparate = row.ExecSeparate;
            ScList.ExecSepValue = row.ExecSepValue;
            ScList.ExecDay = row.ExecDay;
            // The row's week and month values are narrowed to ushort to fit the buffer fields.
            ScList.ExecWeek = (ushort)row.ExecWeek;
            ScList.ExecMonth = (ushort)row.ExecMonth;
            ScList.Comment = row.Comment;
            ScList.ExecDate = row.ExecDate;
            ScList.LastExecTime = row.LastExecTime;
        }

        //////////////////////////////////////////////////////////////////////////
        //スケジュールの全件数取得
        public int GetScCount()
        {
            if (!LoadData())
                return 0;

            return locationData.ScheduleSetting.Rows.Count;
        }

        //////////////////////////////////////////////////////////////////////////
        // 指定のスケジュール情報取得
        public bool GetScXML(int nScheduleID, ref ScheduleList ScList)
        {
            if (!LoadData())
                return false;

            DataRow[] dbRows;
            // Builds the filter text from the integer ID, so only an exact ID match is found; if
            // several rows matched, only the first is returned.
            dbRows = locationData.ScheduleSetting.Select("ID=" + nScheduleID);

            if (dbRows != null)
            {
                if (dbRows.Length > 0)
                {
                    ScList = new ScheduleList();
                    DataToBuffer((MLWDataBaseSet.ScheduleSettingRow)dbRows[0], ref ScList);
                    return true;
                }
            }

            return false;
        }

        //////////////////////////////////////////////////////////////////////////
        // スケジュール情報全取得
        public bool GetScXMLs(ref ScheduleList[] ScList)
        {
            // When the store holds no rows this still returns true and leaves the caller's array
            // as it was, so callers must not treat true as meaning the array was filled.
            if (!LoadData())
                return false;

            int nCount = locationData.ScheduleSetting.Rows.Count;

            if (nCount > 0)
            {
                ScList = new ScheduleList[nCount];
                DataRow[] dbRows;
                dbRows = locationData.ScheduleSetting.Select();

                for (int nalways = 0; nalways < nCount; nalways++)
                {
                    // Each element is filled in place by reference; the row order is whatever
                    // Select returns.
                    DataToBuffer((MLWDataBaseSet.ScheduleSettingRow)dbRows[nalways], ref ScList[nalways]);
                }

                return true;
            }

            return true;
        }

        //////////////////////////////////////////////////////////////////////////
        // 新規スケジュール追加
        public bool AddScXMLs(string AccountUser, string AccountPassword, ScheduleList ScList)
        {
            if (!LoadData())
                return false;

            // The ID field of ScList is not passed; the table assigns it.
            MLWDataBaseSet.ScheduleSettingRow newSchedule = locationData.ScheduleSetting.AddScheduleSettingRow(
                ScList.ExecTime,
                ScList.ExecType,
                ScList.ExecSeparate,
                ScList.ExecSepValue,
                ScList.ExecDay,
                ScList.ExecWeek,
                ScList.ExecMonth,
                ScList.Comment,
                ScList.ExecDate,
                ScList.LastExecTime);

            //オートインクリメントのIDを受け取っておく
            ScList.ID = newSchedule.ID;

            // The task is registered only after the store is written, so a failed write leaves no
            // scheduler task behind. A failed task registration returns false, although the entry
            // stays saved.
            if (clSchedule.WriteDataBase())
            {
                // Because ScList is a by-value copy, the new ID reaches only this call, not the
                // caller. With ID 7 the task is named "MSSS3-7" and runs the quoted exe path
                // followed by " 7".
                return SetBackupTask2(@"MSSS3-" + ScList.ID.ToString(), "\"" + InstallPath + @"MLWBackup.exe" + "\" " + ScList.ID.ToString(), AccountUser, AccountPassword, ScList);
            }

            return false;
        }

        //////////////////////////////////////////////////////////////////////////
        // 新規スケジュール情報更新
        public bool UpdateScXMLs(string AccountUser, string AccountPassword, int nScheduleID, ScheduleList ScList)
        {
            if (!LoadData())
                return false;

            DataRow[] dbRows;
            // The ID column itself is never rewritten, so the entry keeps its number and its task
            // name.
            dbRows = locationData.ScheduleSetting.Select("ID=" + nScheduleID.ToString());

            if (dbRows != null)
            {
                if (dbRows.Length > 0)
                {
                    // ExecSepValue is written back so the store and the task use the same value.
                    dbRows[0]["ExecTime"] = ScList.ExecTime;
                    dbRows[0]["ExecSepValue"] = ScList.ExecSepValue;
                    dbRows[0]["ExecType"] = ScList.ExecType;
                    dbRows[0]["ExecSeparate"] = ScList.ExecSeparate;
                    dbRows[0]["ExecDay"] = ScList.ExecDay;
                    dbRows[0]["ExecWeek"] = ScList.ExecWeek;
                    dbRows[0]["ExecMonth"] = ScList.ExecMonth;
                    dbRows[0]["Comment"] = ScList.Comment;
                    dbRows[0]["ExecDate"] = ScList.ExecDate;
                    dbRows[0]["LastExecTime"] = ScList.LastExecTime;

                    if (clSchedule.WriteDataBase())
                    {
                        PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass clTask = new SecureStorage.TaskLibrary.MSSSTaskClass();
                        // The old task is removed by the caller's nScheduleID, and the new task
                        // is registered under the same name.
                        clTask.DeleteTask(@"MSSS3-" + nScheduleID.ToString());
                        // The command-line argument is read from the stored row's ID, while the
                        // task name uses nScheduleID; both come from the same matched row. The
                        // DeleteTask result is not checked, so a missing old task does not stop
                        // the new registration.
                        return SetBackupTask2(@"MSSS3-" + nScheduleID.ToString(), "\"" + InstallPath + @"MLWBackup.exe" + "\" " + dbRows[0]["ID"], AccountUser, AccountPassword, ScList);
                    }
                }
            }

            return false;
        }

        //////////////////////////////////////////////////////////////////////////
        // 新規スケジュール情報削除
        public bool DeleteScXMLs(int nScheduleID)
        {
            if (!LoadData())
                return false;

            DataRow[] dbRows;
            dbRows = locationData.ScheduleSetting.Select("ID=" + nScheduleID);

            if (dbRows != null)
            {
                if (dbRows.Length > 0)
                {
                    // The row is only removed from the cached data set here; nothing is saved
                    // until WriteDataBase succeeds, and if it fails the task is left in place.
                    locationData.ScheduleSetting.RemoveScheduleSettingRow((MLWDataBaseSet.ScheduleSettingRow)dbRows[0]);

                    if (clSchedule.WriteDataBase())
                    {
                        PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass clTask = new SecureStorage.TaskLibrary.MSSSTaskClass();
                        // The task is deleted only after the store is saved, and its result is
                        // ignored, so true means the entry is gone from the store.
                        clTask.DeleteTask(@"MSSS3-" + nScheduleID.ToString());

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Turns ExecType into a trigger kind and the matching interval values, then registers the
        /// task under JobName. An ExecType matching no case leaves nResult at 0, so it returns true
        /// without registering anything.
        /// </summary>
        public bool SetBackupTask2(string JobName, string TaskPath, string AccountUser, string AccountPassword, ScheduleList ScList)
        {
            int nResult = 0;
            ushort nWeeks = 0;
            ushort nDays = 0;
            ushort nMonths = 0;

            PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass clTask = new SecureStorage.TaskLibrary.MSSSTaskClass();            
            switch (ScList.ExecType)
            {
                case (sbyte)MLWDataBaseClass.ScheduleExecType.Daily:
                    // For the daily type the date comes from ExecDay and the time of day from
                    // ExecTime, and the task is registered as a one-time trigger at that moment.
                    DateTime DailyDate = new DateTime(ScList.ExecDay.Year, ScList.ExecDay.Month, ScList.ExecDay.Day, ScList.ExecTime.Hour, ScList.ExecTime.Minute, ScList.ExecTime.Second, ScList.ExecTime.Millisecond);
                    nResult = clTask.SetTask(JobName, TaskPath, PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_ONCE, DailyDate, 1, nWeeks, nDays, nMonths, AccountUser, AccountPassword);
                    break;

                case (sbyte)MLWDataBaseClass.ScheduleExecType.Weekly:
                    DateTime WeeklyDate = new DateTime(ScList.ExecDay.Year, ScList.ExecDay.Month, ScList.ExecDay.Day, ScList.ExecTime.Hour, ScList.ExecTime.Minute, ScList.ExecTime.Second, ScList.ExecTime.Millisecond);
                    // This type uses a daily trigger: ExecSeparate is the interval argument and
                    // ExecSepValue goes in the days argument; Convert.ToUInt16 rounds the decimal
                    // and throws OverflowException for values below 0 or above 65535.
                    nResult = clTask.SetTask(JobName, TaskPath, PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_DAILY, WeeklyDate, Convert.ToInt32(ScList.ExecSeparate), nWeeks, Convert.ToUInt16(ScList.ExecSepValue), nMonths, AccountUser, AccountPassword);
                    break;

                case (sbyte)MLWDataBaseClass.ScheduleExecType.Appoint:
                    nWeeks = Convert.ToUInt16(ScList.ExecWeek);
                    // The week value from ExecWeek is passed as-is, and ExecTime is used whole,
                    // with its own date, as the start.
                    nResult = clTask.SetTask(JobName, TaskPath, PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_WEEKLY, ScList.ExecTime, Convert.ToInt32(ScList.ExecSeparate), nWeeks, nDays, nMonths, AccountUser, AccountPassword);
                    break;

                case (sbyte)MLWDataBaseClass.ScheduleExecType.Monthly:
                    nMonths = Convert.ToUInt16(ScList.ExecMonth);
                    // ExecSepValue is converted to int for the interval argument and ExecMonth is
                    // passed in the months argument; Convert.ToInt32 likewise rounds and throws
                    // when the value does not fit.
                    nResult = clTask.SetTask(JobName, TaskPath, PRIDAZO.SecureStorage.TaskLibrary.MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_MONTHLYDATE, ScList.ExecTime, Convert.ToInt32(ScList.ExecSepValue), nWeeks, nDays, nMonths, AccountUser, AccountPassword);
                    break;
            }

            if (nResult == 0)
                return true;
            else
            {
                // The error message is fetched but not kept; only false reaches the caller.
                clTask.GetLastErrorMessage();
                return false;
            }
        }

        /// <summary>
        /// Changes only the LastExecTime column and saves it; the scheduled task is not touched.
        /// Returns false when the load fails, the ID is not found, or the write fails.
        /// </summary>
        public bool SetLastExecTime(int ScheduleID, DateTime LastExecTime)
        {
            if (!LoadData())
                return false;

            DataRow[] dbRows;
            dbRows = locationData.ScheduleSetting.Select("ID=" + ScheduleID);

            if (dbRows != null)
            {
                if (dbRows.Length > 0)
                {
                    dbRows[0]["LastExecTime"] = LastExecTime;
                    return clSchedule.WriteDataBase();
                }
            }

            return false;
        }

    }
}
