/*
 * Wraps a task manager client so that callers get a bool or null result plus a stored error
 * message instead of exceptions. Initialize must run first because it creates the client that
 * every other method calls. Each method forwards one call to that client and, on a false or null
 * result, copies the client's own error message into LastError. If the call throws, it stores the
 * exception message there instead. Callers read that text through GetLastErrorMessage.
 */
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using System;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary80Class
    {
        private MSSSTaskManagerClientClass TaskManClient;

        /// <summary>
        /// Only failures write this field, so after a later success it still holds the last
        /// failure's text.
        /// </summary>
        private string LastError = "";

        public MLWDialogLibrary80Class()
        {
        }
        ~MLWDialogLibrary80Class()
        {
            TaskManClient = null;

        }

        /// <summary>
        /// If the client constructor throws, this returns false and keeps the field null.
        /// </summary>
        public bool Initialize()
        {
            Boolean ret = false;

            try
            {
                TaskManClient = new MSSSTaskManagerClientClass();
                ret = true;
            }
            catch (Exception excep)
            {
                ret = false;
                LastError = excep.Message;
                return ret;
            }
            return ret;
        }
        //Get method

        public string GetLastErrorMessage()
        {
            return LastError;
        }

        /// <summary>
        /// On failure this returns null rather than an empty set, so callers test for null before
        /// reading LastError.
        /// </summary>
        public System.Data.DataSet GetEntryTaskList()
        {
            PRIDAZO.SecureStorage.RemoteTaskManagerLibrary.MSSSTaskManagerClientInfoSet TaskInfoSet = null;

            try
            {
                TaskInfoSet = TaskManClient.GetTaskInfoList();
                if (TaskInfoSet == null)
                {
                    LastError = TaskManClient.GetLastErrorMessage();
                    return TaskInfoSet;
                }
            }
            catch (Exception excep)
            {
                TaskInfoSet = null;
                LastError = excep.Message;
                return TaskInfoSet;
            }
            return TaskInfoSet;
        }

        /// <summary>
        /// Before Initialize succeeds, the null client throws here and the catch reports its
        /// message.
        /// </summary>
        public bool SetTaskAbortFlag(string TargetTaskKey, bool AbortFlag)
        {
            Boolean ret = false;

            try
            {
                if (!TaskManClient.SetProgressAbortFlag(TargetTaskKey, AbortFlag))
                {
                    LastError = TaskManClient.GetLastErrorMessage();
                    return ret;
                }
                ret = true;
            }
            catch (Exception excep)
            {
                ret = false;
                LastError = excep.Message;
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// A false result from the client is reported with the client's message, not an
        /// exception's.
        /// </summary>
        public bool AllDeleteEndTaskInfo()
        {
            Boolean ret = false;

            try
            {
                if (!TaskManClient.AllDeleteEndTaskInfo())
                {
                    LastError = TaskManClient.GetLastErrorMessage();
                    return ret;
                }
                ret = true;
            }
            catch (Exception excep)
            {
                ret = false;
                LastError = excep.Message;
                return ret;
            }
            return ret;
        }
    }
}
