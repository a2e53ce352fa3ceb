//*****************************************************************************************
//  * 파 일 명 : MLWChildLibrary03Class.cs
//  * 설    명 : 로그 정보를 조회하고, 관련 데이터를 구해 주는 Class
//  *************************************************************************************
using System;
using PRIDAZO.AlnoRo.LogManagerLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWChildLibrary03Class
    {
        private MLWBaseInfoClass BaseInfo;
        private MLWLogManagerClass ClsLogManager;
        private MLWLogManagerDataSet DsLogManager = null;
        private string logFileName = string.Empty;
        private string logReadPath = string.Empty;
        private string LastError = string.Empty;

        /// <summary>
        /// MLWChildLibrary03Class 생성자 : 생성자
        /// </summary>
        public MLWChildLibrary03Class( string LogFileName, string LogReadPath )
        {
            if (BaseInfo == null)
                BaseInfo = new MLWBaseInfoClass();

            logFileName = LogFileName;
            logReadPath = LogReadPath;
        }

        /// <summary>
        /// MLWChildLibrary03Class 소멸자 : 소멸자
        /// </summary>
        ~MLWChildLibrary03Class()
        {
            if (BaseInfo != null) BaseInfo = null;
            if (ClsLogManager != null) ClsLogManager = null;
            if (DsLogManager != null) DsLogManager = null;
        }

        /// <summary>
        /// 로그 데이터를 조회하는 부분
        /// </summary>
        /// <returns>작업결과</returns>
        public MLWLogManagerDataSet GetLogData( ref MLWLogManagerDataSet DsLogManager )
        {
            // The caller's variable is cleared first, so after a failure it holds null rather than
            // older data; the field of the same name is not touched by this method.
            DsLogManager = null;
            try
            {
                ClsLogManager = new MLWLogManagerClass( logFileName, logReadPath );
                DsLogManager = ClsLogManager.GetLogDataSet();
            }
            catch (Exception ex)
            {
                // Only the message is kept, and it stays until the next failure; success does not
                // clear it.
                LastError = ex.Message;
                DsLogManager = null;
            }

            return DsLogManager;
        }

        /// <summary>
        /// 리포트 파일 정보를 구하는 부분
        /// </summary>
        /// <param name="ListViewItemIndex">파일 Index</param>
        /// <param name="ReportFileName">리포트 파일명</param>
        /// <param name="ReportIndex">리포트 Index</param>
        /// <returns>작업결과</returns>
        public bool GetReportFileInfo(int ListViewItemIndex, out string ReportFileName, out Int64 ReportIndex)
        {
            bool ret = false;
            ReportFileName = string.Empty;
            ReportIndex = 0;

            try
            {
                // The same file name and folder as GetLogData, so the rows are the ones listed.
                ClsLogManager = new MLWLogManagerClass( logFileName, logReadPath );
                DsLogManager = new MLWLogManagerDataSet();

                // The instance built just above is replaced here, so only the returned set is
                // used; a null result means the manager reported an error, which is copied for
                // callers.
                DsLogManager = ClsLogManager.GetLogDataSet();
                if (DsLogManager == null)
                {
                    LastError = ClsLogManager.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }

                // ListViewItemIndex is used directly as a row position, so the list must show rows
                // in table order; an out-of-range index throws and is caught below, returning
                // false.
                ReportFileName = DsLogManager.MLWLogTable[ListViewItemIndex].ReportFileName;
                ReportIndex = DsLogManager.MLWLogTable[ListViewItemIndex].ReportIndex;

                ret = true;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 라이브러리에서 오류 발생 시 해당 오류 메세지를 받아오는 부분
        /// </summary>
        public string LastErrorMessage
        {
            get { return LastError; }
        }
    }
}
