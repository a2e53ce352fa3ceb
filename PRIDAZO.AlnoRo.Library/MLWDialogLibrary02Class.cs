/*
 * Loads the log data set for a report file name and index given at construction, using a new log
 * manager on each call, and keeps the message of any exception for later reading instead of
 * throwing.
 */
using System;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary02Class
    {
        private PRIDAZO.AlnoRo.LogManagerLibrary.MLWLogManagerClass LogManager;

        private long Index;
        
        private string FileName = string.Empty;

        private string LastError = string.Empty;

        public MLWDialogLibrary02Class(string ReportFileName, long ReportIndex)
        {
            FileName = ReportFileName;
            Index = ReportIndex;
        }

        ~MLWDialogLibrary02Class()
        {
            if (LogManager != null)
            {
                LogManager = null;
            }
        }

        public PRIDAZO.AlnoRo.LogManagerLibrary.MLWLogManagerDataSet GetReportData(ref PRIDAZO.AlnoRo.LogManagerLibrary.MLWLogManagerDataSet logMgrDataSet)
        {
            // Cleared first, so the caller's reference is null whenever creation or loading
            // throws.
            logMgrDataSet = null;
            try
            {
                LogManager = new PRIDAZO.AlnoRo.LogManagerLibrary.MLWLogManagerClass();
                logMgrDataSet = new PRIDAZO.AlnoRo.LogManagerLibrary.MLWLogManagerDataSet();

                // Replaces the empty set made just above with the manager's result.
                logMgrDataSet = LogManager.GetReportDataSet(FileName, Index);
            }
            catch (Exception er)
            {
                // Only the latest failure is kept, and a later successful call does not clear it.
                LastError = er.Message;
                logMgrDataSet = null;
            }

            return logMgrDataSet;
        }

        public string LastErrorMessage
        {
            get
            {
                return LastError;
            }
        }
    }
}
