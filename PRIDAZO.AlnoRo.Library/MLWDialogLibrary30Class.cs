/*
 * Keeps a list of schedule entries in memory and hands it to MLWFundamentalSSClass through
 * SetParams and GetParams. When either call fails, its ErrorCode is turned into text by
 * MLWErrorDefineClass and stored in LastError. AddScheduleList appends a new entry and then saves
 * the whole list. DeleteSchedule reloads the list into the ScheduleList field, removes one entry
 * and saves it back. Every method returns false on failure and leaves the message in
 * LastErrorMessage.
 */
using System;
using System.Collections;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary30Class
    {
        #region Declare Zone

        public enum ScheduleType : int
        {
            Once = -1,
            Daily = 0,
            Weekly = 1,
            Monthly = 2
        }

        /// <summary>
        /// Shared by AddScheduleList, which appends to it, and DeleteSchedule, which replaces its
        /// contents with what GetParams returns.
        /// </summary>
        public ArrayList ScheduleList = new ArrayList();
        public MLWFundamentalSSClass.ScheduleSetting ScheduleSettingStruct = new MLWFundamentalSSClass.ScheduleSetting();
        private MLWErrorDefineClass ErrorDefineInfo = new MLWErrorDefineClass();
        private MLWFundamentalSSClass ScheduleSettingInfo = new MLWFundamentalSSClass();

        // Used to hold the last error message
        private string LastError = System.String.Empty;

        #endregion

        #region Construction and Destruct Zone

        public MLWDialogLibrary30Class()
        {
        }

        ~MLWDialogLibrary30Class()
        {
            ErrorDefineInfo = null;
            ScheduleSettingInfo = null;
        }

        #endregion

        #region c# property

        public string LastErrorMessage
        {
            get
            {
                return LastError;
            }
            set
            {
                LastError = value;
            }
        }
        #endregion

        #region Methods

        public bool AddScheduleList(decimal ScheduleID, int ScheduleType, string ScheduleComment, decimal ScheduleInterval, DateTime ScheduleStartDateTime, bool[] ScheduleFlg)
        {
            // A new ScheduleSetting is made on each call, so the entry added here is a different
            // object from the one added by the previous call.
            ScheduleSettingStruct = new MLWFundamentalSSClass.ScheduleSetting();

            ScheduleSettingStruct.ScheduleID = ScheduleID;
            ScheduleSettingStruct.ScheduleType = ScheduleType;
            ScheduleSettingStruct.ScheduleComment = ScheduleComment;
            ScheduleSettingStruct.ScheduleInterval = ScheduleInterval;
            ScheduleSettingStruct.ScheduleStartDateTime = ScheduleStartDateTime;
            ScheduleSettingStruct.ScheduleFlg = ScheduleFlg;

            ScheduleList.Add(ScheduleSettingStruct);

            // The whole list is passed, not only the new entry; if this fails, the new entry is
            // still left in ScheduleList.
            if (ScheduleSettingInfo.SetParams(ScheduleList) == false)
            {
                LastError = ErrorDefineInfo.GetErrorMessage(ScheduleSettingInfo.ErrorCode);

                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The ref parameter hides the field of the same name, so this fills whatever list the
        /// caller passes in.
        /// </summary>
        public bool GetScheduleList(ref ArrayList ScheduleList)
        {
            if (ScheduleSettingInfo.GetParams(ref ScheduleList) == false)
            {
                LastError = ErrorDefineInfo.GetErrorMessage(ScheduleSettingInfo.ErrorCode);

                return false;
            }

            return true;
        }

        public bool SetScheduleList(ArrayList ScheduleList)
        {
            if (ScheduleSettingInfo.SetParams(ScheduleList) == false)
            {
                LastError = ErrorDefineInfo.GetErrorMessage(ScheduleSettingInfo.ErrorCode);

                return false;
            }

            return true;
        }

        public bool DeleteSchedule(decimal ScheduleID)
        {
            if (GetScheduleList(ref ScheduleList) == false)
            {
                LastError = LastErrorMessage;

                return false;
            }

            // Only the first entry with a matching ScheduleID is removed; if none matches, the
            // list is saved back unchanged and true is returned.
            foreach (MLWFundamentalSSClass.ScheduleSetting TempScheduleSettingStruct in ScheduleList)
            {
                if (TempScheduleSettingStruct.ScheduleID == ScheduleID)
                {
                    ScheduleList.Remove(TempScheduleSettingStruct);
                    // Leaving the loop right after Remove is required, since changing an ArrayList
                    // while enumerating it makes the next step of the foreach throw
                    // InvalidOperationException.
                    break;
                }
            }

            if (SetScheduleList(ScheduleList) == false)
            {
                LastError = LastErrorMessage;

                return false;
            }

            return true;
        }
        #endregion
    }
}
