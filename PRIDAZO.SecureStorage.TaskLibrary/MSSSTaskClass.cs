/*
 * Schedules, deletes and looks up named jobs through native wrapper entry points, turning the
 * managed enums and a DateTime into the plain integer and ushort arguments the native side takes.
 * Each public method makes one native call and returns that call's integer status, or -1 when the
 * call throws. Calls do not depend on each other, so no call order is needed.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace PRIDAZO.SecureStorage.TaskLibrary
{
    public class MSSSTaskClass
    {
        /// <summary>
        /// Cast to int for the native trigger code and cast back the same way in GetTask, so these
        /// numbers must match the native codes.
        /// </summary>
        public enum TASK_TRIGGER
        {
            TASK_TIME_TRIGGER_ONCE          = 0,
            TASK_TIME_TRIGGER_DAILY         = 1,
            TASK_TIME_TRIGGER_WEEKLY        = 2,
            TASK_TIME_TRIGGER_MONTHLYDATE   = 3,
            TASK_TIME_TRIGGER_MONTHLYDOW    = 4,
        }

        /// <summary>
        /// Bit flags to be OR'ed together into SetTask's wDayOfWeek; Monday plus Friday gives 0x2 |
        /// 0x20 = 0x22.
        /// </summary>
        public enum TASK_DAYS_OF_WEEK : int
        { 
            TASK_SUNDAY                     = 0x1,
            TASK_MONDAY                     = 0x2,
            TASK_TUESDAY                    = 0x4,
            TASK_WEDNESDAY                  = 0x8,
            TASK_THURSDAY                   = 0x10,
            TASK_FRIDAY                     = 0x20,
            TASK_SATURDAY                   = 0x40
        }

        /// <summary>
        /// Plain ordinals, not flags, so only one value is passed as wWhichWeek.
        /// </summary>
        public enum TASK_WHICH_WEEK : int 
        {
            TASK_FIRST_WEEK                 = 1,
            TASK_SECOND_WEEK                = 2,
            TASK_THIRD_WEEK                 = 3,
            TASK_FOURTH_WEEK                = 4,
            TASK_LAST_WEEK                  = 5
        }

        /// <summary>
        /// Bit flags OR'ed into wMonths; all twelve together give 0xFFF, which still fits in a
        /// ushort.
        /// </summary>
        public enum TASK_MONTHS         : int
        {
            TASK_JANUARY                    = 0x1,
            TASK_FEBRUARY                   = 0x2,
            TASK_MARCH                      = 0x4,
            TASK_APRIL                      = 0x8,
            TASK_MAY                        = 0x10,
            TASK_JUNE                       = 0x20,
            TASK_JULY                       = 0x40,
            TASK_AUGUST                     = 0x80,
            TASK_SEPTEMBER                  = 0x100,
            TASK_OCTOBER                    = 0x200,
            TASK_NOVEMBER                   = 0x400,
            TASK_DECEMBER                   = 0x800
        }

        [DllImport ("MSSSWrapper.DLL", EntryPoint = "GetProtectInfo")]
        private static extern int GetProtectInfo(string strPath, StringBuilder strUserName, StringBuilder strSerial);
        [DllImport ("MSSSWrapper.DLL", EntryPoint = "TaskEntry")]
        private static extern int TaskEntry (
            string strJobName,string strCommand,int iTrig,int iYear,int iMonth,int iDay,
            int iHour,int iMinute,int iInterval,ushort wDayOfWeek,ushort wWhichWeek,ushort wMonths,
            string strUser,string strPwd);
        [DllImport ("MSSSWrapper.DLL", EntryPoint = "TaskDelete")]
        private static extern int TaskDelete (string strJobName);
        [DllImport ("MSSSWrapper.DLL", EntryPoint = "GetTaskInfo")]
        private static extern int GetTaskInfo (string strJobName, ref int iTrig, StringBuilder szUser, StringBuilder szPass);
        private string m_szErrStr = "";

        public MSSSTaskClass()
        {
        }

        public int SetTask (
            string strJobName,
            string strCommand,
            TASK_TRIGGER enTrig,
            DateTime dtTime,
            int iInterval,
            ushort wDayOfWeek,
            ushort wWhichWeek,
            ushort wMonths,
            string strUser, string strPwd)
        {
            try
            {
                // Only year, month, day, hour and minute are sent, so a time of 14:35:50 becomes
                // hour 14 and minute 35 and the seconds are dropped.
                return TaskEntry (strJobName, strCommand, (int)enTrig, dtTime.Year, dtTime.Month, dtTime.Day, dtTime.Hour, dtTime.Minute, iInterval, wDayOfWeek,wWhichWeek,wMonths, strUser, strPwd);
            }
            catch 
            {
                // Any exception, such as the wrapper library failing to load, becomes -1, so
                // callers cannot tell it apart from a native -1.
                return -1;
            }
        }

        public int DeleteTask (string strJobName)
        {
            try
            {
                return TaskDelete(strJobName);
            }
            catch 
            {
                return -1;
            }
        }

        public int GetTask (string strJobName, 
                            ref TASK_TRIGGER enTrig, 
                            ref DateTime dtTime,
                            ref string strUser)
        {
            int iReturn;
            int trigger = 0;
            // Each buffer has a capacity of 256 characters for the native side to fill.
            StringBuilder time = new StringBuilder(256);
            StringBuilder szUser = new StringBuilder(256);
            try
            {
                iReturn = GetTaskInfo (strJobName, ref trigger, time, szUser);
                // The ref arguments change only on a zero status, so the caller's values stay as
                // they were on any other status.
                if (iReturn == 0)
                {
                    // The trigger is set before the text is parsed, so if parsing throws, enTrig
                    // is already updated while dtTime and strUser keep their old values and -1 is
                    // returned.
                    enTrig = (TASK_TRIGGER)trigger;
                    dtTime = DateTime.Parse(time.ToString());
                    strUser = szUser.ToString();
                }
            }
            catch 
            {
                iReturn = -1;
            }
            return iReturn;
        }

        public string GetLastErrorMessage()
        {
            return m_szErrStr;
        }
    }
}
