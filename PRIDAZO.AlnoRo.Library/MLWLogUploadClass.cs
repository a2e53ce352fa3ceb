/*
 * Sends this client's log folder files, or an HTML table built from the log records, to the
 * account's WebDAV space through a queue client configured from the backup parameter object. Each
 * upload method builds a fresh queue client, starts its background thread with BackGroundError as
 * the error callback, enqueues the work, then waits in EndQueue for the thread to finish. Failures
 * of direct calls go straight to LastError, while QueueError collects enqueue and background
 * failures until EndQueue copies it over. The instance holds one queue client at a time, so calls
 * on one instance must not overlap.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.AlnoRo.LogManagerLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// ログ送信クラス
    /// Puts this client's log files and the work report (HTML) into the account collection of
    /// the data center, through the WebDAV queue client.
    /// </summary>
    public class MLWLogUploadClass
    {
        /// <summary>
        /// ログファイルの送信先コレクション
        /// </summary>
        private const string LogCollection = "/Log";

        private MLWBackupInfoParamClass Param;
        private MSSSWebDavQueueClientClass QueueClient = null;
        private int UploadLevel = 0;
        private string LastError = string.Empty;
        /// <summary>
        /// Null means no failure yet; set by a failed enqueue or by the background callback, and
        /// reset by ConstructQueueClient before each upload.
        /// </summary>
        private string QueueError = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWLogUploadClass(MLWBackupInfoParamClass Param)
        {
            this.Param = Param;
            // Copied from the parameters and exposed through LogUploadLevel; the upload methods
            // here do not consult it.
            this.UploadLevel = Param.iLogUploadLevel;
        }

        /// <summary>
        /// ログ送信レベル（1:一度だけ送信 2:毎回送信）
        /// </summary>
        public int LogUploadLevel
        {
            get { return UploadLevel; }
            set { UploadLevel = value; }
        }

        /// <summary>
        /// インストールフォルダの Log 内のファイルをアカウントのコレクションに送信する
        /// </summary>
        public bool UploadLog()
        {
            try
            {
                // The file list is taken before any network work, so files created in Log later
                // are not sent; a missing Log folder throws and ends up in LastError.
                string[] Files = Directory.GetFiles(Path.Combine(Param.szInstallPath, "Log"));
                bool Exist;
                ConstructQueueClient();
                // A failed existence check returns before the queue thread is started; the finally
                // still drops the client.
                if (!QueueClient.IsExist(LogCollection + "/", out Exist))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    return false;
                }
                QueueClient.QueueThreadStart(BackGroundError, null);
                if (!Exist)
                    QueueClient.MakeCollection(LogCollection);
                foreach (string LogFile in Files)
                {
                    long ArchiveSize;
                    string[] ArchiveFileList;
                    // On the first failed enqueue the loop stops and the error is kept in
                    // QueueError, so EndQueue still waits for the thread before false is returned.
                    if (!QueueClient.UploadFile(LogFile, LogCollection, false, false, out ArchiveSize, out ArchiveFileList))
                    {
                        QueueError = QueueClient.GetLastErrorMessage();
                        break;
                    }
                }
                // True only when neither an enqueue nor the background thread recorded an error.
                return EndQueue();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            finally
            {
                QueueClient = null;
            }
        }

        /// <summary>
        /// 作業報告（ログ一覧）を HTML にしてアカウントのコレクションに送信する
        /// </summary>
        public bool UploadReportView(string FileName)
        {
            try
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(Path.Combine(Param.szInstallPath, "Log"));
                MLWLogManagerDataSet LogData = LogManager.GetLogDataSet();
                if (LogData == null)
                {
                    LastError = LogManager.GetLastErrorMessage();
                    return false;
                }
                // Indexed by the record's OutType: 0 normal, 1 warning, 2 error, the same values
                // the light log manager stores; any other value is written as its number.
                string[] TypeNames = { "正常", "警告", "エラー" };
                StringBuilder Html = new StringBuilder();
                Html.Append("<html><head><meta charset=\"utf-8\"><title>作業報告</title></head><body>\n");
                Html.Append("<table border=\"1\">\n<tr><th>日時</th><th>種別</th><th>処理</th><th>内容</th></tr>\n");
                // Rows are walked from last to first, so with records appended in time order the
                // newest appear at the top.
                for (int i = LogData.MLWLogTable.Count - 1; i >= 0; i--)
                {
                    MLWLogManagerDataSet.MLWLogTableRow Row = LogData.MLWLogTable[i];
                    // Task name and message pass through SecurityElement.Escape so characters such
                    // as < or & cannot break the markup; time and type text come from this code.
                    Html.AppendFormat("<tr><td>{0:yyyy/MM/dd HH:mm:ss}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>\n",
                        Row.MessageTime, Row.OutType >= 0 && Row.OutType < TypeNames.Length ? TypeNames[Row.OutType] : Row.OutType.ToString(),
                        SecurityElement.Escape(Row.TaskName), SecurityElement.Escape(Row.OutMessage));
                }
                Html.Append("</table>\n</body></html>\n");

                ConstructQueueClient();
                QueueClient.QueueThreadStart(BackGroundError, null);
                // The name is placed under the root, e.g. "report.html" becomes "/report.html"; a
                // failed enqueue is only recorded so EndQueue still stops the thread.
                if (!QueueClient.UploadTextData("/" + FileName, Encoding.UTF8, Html.ToString()))
                    QueueError = QueueClient.GetLastErrorMessage();
                return EndQueue();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            finally
            {
                QueueClient = null;
            }
        }

        /// <summary>
        /// 最終エラーメッセージ
        /// </summary>
        public string GetLastErrorMessage()
        {
            return LastError;
        }

        private void ConstructQueueClient()
        {
            // Cleared so an error left from an earlier upload cannot fail this one.
            QueueError = null;
            QueueClient = new MSSSWebDavQueueClientClass();
            QueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
        }

        /// <summary>
        /// キューの処理を待ち、処理中のエラーがあれば false を返す
        /// </summary>
        private bool EndQueue()
        {
            // The callback may write QueueError until the thread has ended, so the check must
            // follow this wait.
            QueueClient.QueueThreadEnd();
            if (QueueError != null)
            {
                LastError = QueueError;
                return false;
            }
            return true;
        }

        private void BackGroundError(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            // Only the latest background error is kept, earlier ones are overwritten; event type
            // and extra info are ignored.
            QueueError = Error;
        }
    }
}
