/*
 * Registers the current process as a client of a remote task manager and then acts on the task
 * list the manager holds: this process's own row, its progress, locks, other tasks' rows and named
 * shared memory. RegisterTask must run first, because every other call passes the TaskAccessKey it
 * stores, and that key stays empty until registration succeeds. The properties each fetch this
 * client's data set, change one column and send the whole set back, throwing on failure. The
 * methods instead catch exceptions and report failure by returning false or null, leaving the
 * message in LastError for GetLastErrorMessage. The instance passes itself to the remote side as
 * the callback object.
 */
using System;
using System.Diagnostics;

using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;

//**************************************************************
// MSSSタスクマネージャ クライアント
//**************************************************************
namespace PRIDAZO.SecureStorage.TaskManagerClientLibrary
{
    /// <summary>
    /// Every member goes through the one RemoteObject created in the constructor, and the shared
    /// fields TaskAccessKey and LastError tie the calls together: RegisterTask fills the key, and
    /// each failure path overwrites the message.
    /// </summary>
    public class MSSSTaskManagerClientClass : MarshalByRefObject, IMSSSRemoteTaskManagerClient
    {

        /// <summary>
        /// ロックタイプ enum
        /// </summary>
        public enum LockType
        {
            /// <summary>
            /// Nothing maps to the empty first entry of LockTypeName, and LockWait rejects it with
            /// an exception that it catches itself. The values 0 to 3 are used directly as indexes
            /// into that array, so the array order must follow these numbers.
            /// </summary>
            Nothing = 0,
            System = 1,
            Task = 2,
            NameBase = 3,
            /// <summary>
            /// Read has the same value as Task, so LockWait builds exactly the same
            /// machine-and-process lock name for both.
            /// </summary>
            Read = Task
        }

        /// <summary>
        ///  リモートタスクマネージャサーバ側オブジェクトへの参照
        /// </summary>
        private MSSSRemoteTaskManagerClass  RemoteObject;   

        /// <summary>
        /// ロックタイプ string
        /// </summary>
        private string[] LockTypeName = new string[]  {  "",  
                                                         "_MSSS300_TaskAccess_Mtx_System_",
                                                         "_MSSS300_TaskAccess_Mtx_Task_",
                                                         "_MSSS300_TaskAccess_Mtx_NameBase_"
                                                     };
        
        // C.Back更新時のエラーフラグ
        private bool    CallBackErrorFlag;

        /// <summary>
        /// このリモートタスクマネージャのアクセスキー
        /// </summary>
        private string  TaskAccessKey = "";

        /// <summary>
        /// 最終エラー
        /// </summary>
        private string LastError = "";    




        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MSSSTaskManagerClientClass()
        {
            // 参照を行う為に、オブジェクトを生成する
            RemoteObject = new MSSSRemoteTaskManagerClass();
        }


        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MSSSTaskManagerClientClass()
        {
            // 参照を行う為のオブジェクトを削除する
            RemoteObject = null;
        }




        /// <summary>
        /// 最終エラーメッセージ取得
        /// </summary>
        /// <returns>最終エラーメッセージ</returns>
        public string GetLastErrorMessage()
        {
            // No member clears LastError after a success, so this text may belong to an earlier
            // call rather than the most recent one.
            return LastError;
        }



        /// <summary>
        /// 処理中アプリケーション名
        /// </summary>
        public string ApplicationName
        {
            // Each read is a separate remote fetch. Nothing is cached in this object, and a
            // failure throws instead of returning a default.
            get
            {
                MSSSTaskManagerClientInfoSet  ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey , 
                                                            true,
                                                            false);

                // A null set means the fetch failed. The server's message for this client's own
                // key is kept in LastError and also carried in the exception text.
                if(ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // Row 0 is treated as this client's own row. An empty table would raise an index
                // exception here, which this property does not catch.
                return ClientInfo.TaskClientInfoTable[0].ApplicationName;
            }
            // Read-modify-write: fetch this client's set, change one column, then send the whole
            // set back through UpdateClientInfo.
            set
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

               // Only this column is changed. Every other value goes back to the server exactly as
               // it was fetched a moment earlier.
               ClientInfo.TaskClientInfoTable[0].ApplicationName = value;

                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    // The update reported failure, so the server's message is stored before
                    // throwing, the same as on a failed fetch.
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }
            }
        }


        /// <summary>
        /// プログレス実行中フラグ
        /// </summary>
        public bool  ProgressRunning
        {
            // Unlike the other flags, this one lives in ProgressInfoTable row 0, the row
            // RegisterTask adds next to the task row. SendProgressInfo also overwrites it on every
            // call.
            get
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // If RegisterTask's progress row is missing from the fetched set, indexing row 0
                // throws and the exception reaches the caller.
                return ClientInfo.ProgressInfoTable[0].ProgressRunning;
            }
            set
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // The same read-modify-write as ApplicationName, except that it targets the
                // progress row.
                ClientInfo.ProgressInfoTable[0].ProgressRunning = value;

                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }
            }
        }



        /// <summary>
        /// オンラインフラグ
        /// </summary>
        public bool  OnLineFlag
        {
            // Stored in TaskClientInfoTable row 0 and read and written with the same
            // fetch-and-update pattern as the other properties.
            get
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                return ClientInfo.TaskClientInfoTable[0].OnLineFlag;
            }
            set
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                ClientInfo.TaskClientInfoTable[0].OnLineFlag = value;

                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }
            }
        }



        /// <summary>
        /// オンライン状態フラグ
        /// </summary>
        public bool  StatusFlag
        {
            // AllDeleteEndTaskInfo deletes any row whose StatusFlag is false.
            // UpdateClientInfoEvent is the code in this class that sets this flag to true.
            get
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                return ClientInfo.TaskClientInfoTable[0].StatusFlag;
            }
            set
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // Writing false through this setter makes the row eligible for deletion the next
                // time any client runs AllDeleteEndTaskInfo.
                ClientInfo.TaskClientInfoTable[0].StatusFlag = value;

                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }
            }
        }



        /// <summary>
        /// 処理が終了しているかどうかのフラグ
        /// </summary>
        public bool  EndFlag
        {
            // Both DeleteEndTaskInfo without ForceFlag and AllDeleteEndTaskInfo read this flag to
            // decide whether a row can be removed.
            get
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                return ClientInfo.TaskClientInfoTable[0].EndFlag;
            }
            set
            {
                MSSSTaskManagerClientInfoSet ClientInfo;

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // Setting this to true lets DeleteEndTaskInfo with ForceFlag false, and
                // AllDeleteEndTaskInfo, delete the row.
                ClientInfo.TaskClientInfoTable[0].EndFlag = value;

                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }
            }
        }



        /// <summary>
        /// このプロセスをタスクマネージャに登録
        /// </summary>
        /// <param name="ApplicationName">アプリケーション名</param>
        /// <returns></returns>
        public bool  RegisterTask(string ApplicationName)
        {
            MSSSTaskManagerClientInfoSet ClientInfo = null;
            bool    Result = false;
            Process CurrProcess;
            string  MachineName;

            // Finished rows are purged before this process is added. The purge uses whatever
            // TaskAccessKey holds at that point, which is empty on a first registration. If the
            // purge fails, registration stops and the purge's LastError is kept.
            try
            {
                // タスクマネージャからの削除処理
                if (AllDeleteEndTaskInfo() == false)
                {
                    return Result;
                }

                MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow ClientInfoRow;

                // The process Id and ProcessName become the first two columns of the new row.
                // LockWait later reads ProcessName back from the server's copy to build Task lock
                // names.
                CurrProcess = Process.GetCurrentProcess();

                // The machine name is upper-cased before it is stored, so a host reported as
                // "host1" is saved as "HOST1", and Task lock names built from it carry the
                // upper-case form.
                MachineName = System.Environment.MachineName.ToUpper();

                // クライアント情報リスト作成
                ClientInfo = new  MSSSTaskManagerClientInfoSet();

                // 新クライアント情報追加
                ClientInfoRow = ClientInfo.TaskClientInfoTable.
                                AddTaskClientInfoTableRow(CurrProcess.Id,
                                                          CurrProcess.ProcessName,
                                                          MachineName,
                                                          ApplicationName,
                                                          "",
                                                          "",
                                                          false,
                                                          true,
                                                          false,
                                                          false,
                                                          false);

                // Failure code (1) means the local row could not be created; code (2) further down
                // means the server returned no key.
                if (ClientInfoRow == null)
                {
                    // タスクマネージャへの登録に失敗しました。
                    LastError = "タスクマネージャへの登録に失敗しました。(1)";
                    Result = false;
                    return Result;
                }

                // One progress row is added as a child of the task row, with empty texts and zero
                // counters. This guarantees that row 0 of ProgressInfoTable exists for
                // ProgressRunning and SendProgressInfo.
                ClientInfo.ProgressInfoTable.AddProgressInfoTableRow(ClientInfoRow,
                                                                     "",
                                                                     "",
                                                                     "",
                                                                     0,
                                                                     0,
                                                                     0,
                                                                     false,
                                                                     false,
                                                                     false,
                                                                     false);

                // タスクマネージャアクセスキー取得
                TaskAccessKey = RemoteObject.AttachClient(this, ClientInfo);

                // An empty key is treated as a refused registration. A null key would throw on
                // Length, and the catch below would also turn that into false.
                if (TaskAccessKey.Length == 0)
                {
                    // タスクマネージャへの登録に失敗しました。
                    LastError = "タスクマネージャへの登録に失敗しました。(2)";
                    Result = false;
                    return Result;
                }

                // Success is reported only once the key is stored, which enables every key-based
                // member.
                Result = true;


            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }
            finally
            {
                // Only the local reference is dropped. Nothing is released on the server here.
                if (ClientInfo != null)
                {
                    ClientInfo = null;
                } 
            }

            return Result;
        }


        /// <summary>
        /// このプロセスをタスクマネージャから登録削除
        /// </summary>
        /// <returns></returns>
        public bool  UnregisterTask()
        {
            // The current TaskAccessKey is detached. Detach failures arrive as exceptions rather
            // than as a return value.
            bool Result = false;

            try
            {
                // デタッチ
                RemoteObject.DetachClient(TaskAccessKey);

                // The key field is not reset after detaching, so later calls still send the
                // detached key.
                Result = true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }


        /// <summary>
        /// ロック制御(接続中の他のクライアント）
        /// </summary>
        /// <param name="LockMode">ロックモード</param>
        /// <param name="LockName">ロック名(LockType.NameBaseのとき指定）</param>
        /// <param name="WaitTime">ロック解除待ち時間(ミリ秒）</param>
        /// <param name="TimeOutFlag">[OUT]タイムアウト発生フラグ</param>
        /// <returns></returns>
        public bool   LockWait(LockType LockMode,
                               string LockName,
                               int WaitTime,
                               out bool TimeOutFlag)
        {
            MSSSTaskManagerClientInfoSet ClientInfo = null;
            bool Result = false;
            // The out parameter gets a value before anything can fail, so every early return and
            // the catch path report TimeOutFlag as false unless the remote call set it.
            TimeOutFlag = false;

            try
            {
                // The enum's integer value indexes LockTypeName directly, so Task (2) selects the
                // third prefix. A value outside 0 to 3 throws an index exception, which the catch
                // turns into false.
                int LockModeInt = Convert.ToInt32(LockMode);
                string LockModeName;

                // ロックモード名によるMutex名の作成
                LockModeName = LockTypeName[LockModeInt];

                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                // The client's set is fetched even for modes that do not use it, so a failed fetch
                // makes every lock mode fail.
                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // モードごとに分岐
                switch (LockMode)
                {
                    // Nothing is refused by throwing, so the caller gets false with this message
                    // in LastError. System has no case, so it keeps the bare System prefix and
                    // ignores LockName.
                    case LockType.Nothing:
                        throw new System.Exception("このLockTypeは指定できません。");


                    // Task and Read append the stored machine and process names. For example,
                    // machine "HOST1" and process "App" give
                    // "_MSSS300_TaskAccess_Mtx_Task_HOST1_App", which is shared by every
                    // registration of that process name on that machine.
                    case LockType.Task:
                        // ロックモード _MSSS300_TaskAccess_Mtx_Task_マシン名_プロセス名
                        LockModeName += ClientInfo.TaskClientInfoTable[0].MachineName + "_" +
                                        ClientInfo.TaskClientInfoTable[0].ProcessName;
                        break;

                    // NameBase appends the caller's text as given. With LockName "Job1" the name
                    // becomes "_MSSS300_TaskAccess_Mtx_NameBase_Job1". A null LockName simply adds
                    // nothing to the string.
                    case LockType.NameBase:
                        // ロックモード _MSSS300_TaskAccess_Mtx_NameBase_*******
                        LockModeName += LockName;
                        break;
                }

                // ロック取得待ち
                if (RemoteObject.LockWait(TaskAccessKey,
                                          LockModeName,
                                          WaitTime,
                                          out TimeOutFlag) == false)
                {
                    // On a false return, TimeOutFlag keeps whatever value the remote LockWait
                    // assigned, and LastError takes the server's message.
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    Result = false;
                    return Result;
                }

                Result = true;


            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }
            finally
            {
                if (ClientInfo != null)
                {
                    ClientInfo = null;
                } 
            }

          return Result;
        }



        /// <summary>
        /// ロック解除(接続中の他のクライアント）
        /// </summary>
        /// <returns></returns>
        public bool LockRelease()
        {
            bool Result = false;

            try
            {
                // ロック解除
                if (RemoteObject.LockRelease(TaskAccessKey) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    Result = false;
                    return Result;
                }

                Result = true;

            }
            catch (System.Exception ex)
            {
               LastError = ex.Message;
               Result = false;
            }

            return Result;
        }

        /// <summary>
        /// プログレス情報の送信
        /// </summary>
        /// <param name="TitleMessage">タイトルメッセージ</param>
        /// <param name="ProgressMessage">プログレスメッセージ</param>
        /// <param name="StepMessage">ステップメッセージ</param>
        /// <param name="RemarksMessage">補足メッセージ</param>
        /// <param name="ProgressCount">カウンタ</param>
        /// <param name="ProgressMax">カウンタ最大値</param>
        /// <param name="StepCount">ステップ数</param>
        /// <param name="EndFlag">終了フラグ</param>
        /// <param name="ErrorFlag">エラーフラグ</param>
        /// <param name="AbortFlag">[OUT]処理中止フラグ</param>
        /// <returns></returns>
        public bool SendProgressInfo(string TitleMessage,
                                     string ProgressMessage,
                                     string StepMessage,
                                     string RemarksMessage,
                                     int    ProgressCount,
                                     int    ProgressMax,
                                     int    StepCount,
                                     bool   EndFlag,
                                     bool   ErrorFlag,
                                     out bool AbortFlag)

        {
            MSSSTaskManagerClientInfoSet ClientInfo = null;
            bool Result = false;
            AbortFlag = false;

            // AbortFlag is copied from the freshly fetched progress row before this call's update.
            // It therefore reports the value last written, for example by SetProgressAbortFlag
            // from another client.
            try
            {
                // このクライアントのクライアント情報取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

                // 中止フラグの取得
                AbortFlag = ClientInfo.ProgressInfoTable[0].ProgreesAbortFlag;

                // ステップメッセージ
                if (StepMessage.Length != 0)
                {
                    //　最後のステップメッセージを取得
                    int index = ClientInfo.ProgressStepMessageTable.Count - 1;
                    // A step message is appended to ProgressStepMessageTable only when it is
                    // non-empty. When the table already has rows, it is also compared with the
                    // last one. A null StepMessage throws on Length and ends as false.
                    if (index >= 0)
                    {
                        // 最後のステップメッセージと異なるメッセージか
                        if (StepMessage.CompareTo(ClientInfo.
                                                  ProgressStepMessageTable[index].Message) != 0)
                        {
                            // CompareTo gives 0 for equal text, so repeats are skipped. With
                            // "Copy" as the last row, sending "Copy" again adds nothing, while
                            // sending "Verify" adds a row. A message repeated after a different
                            // one is still added.
                            ClientInfo.ProgressStepMessageTable.AddProgressStepMessageTableRow(ClientInfo.TaskClientInfoTable[0],
                                                                                               StepMessage);
                        }
                    }
                    else
                    {
                        // An empty table has no previous message to compare with, so the first
                        // step message is always added.
                        ClientInfo.ProgressStepMessageTable.AddProgressStepMessageTableRow(ClientInfo.TaskClientInfoTable[0],
                                                                                           StepMessage);
                    }
                }

                // 終了フラグまたエラーフラグならば実行中フラグはFalse
                if ((EndFlag == true) || (ErrorFlag == true))
                {
                    // Running is derived as the opposite of (EndFlag or ErrorFlag). End=false with
                    // Error=false gives true, while either flag set gives false. A caller-supplied
                    // value is never used.
                    ClientInfo.ProgressInfoTable[0].ProgressRunning = false;
                }
                else
                {
                    ClientInfo.ProgressInfoTable[0].ProgressRunning = true;
                }

                // 各フィールドにセット
                ClientInfo.ProgressInfoTable[0].ProgressTitle = TitleMessage;
                // These values overwrite the progress row as given. StepMessage is not stored in
                // this row; it only goes into the step table above.
                ClientInfo.ProgressInfoTable[0].ProgressMessage = ProgressMessage;
                ClientInfo.ProgressInfoTable[0].ProgressRemarks = RemarksMessage;
                ClientInfo.ProgressInfoTable[0].ProgressNow = ProgressCount;
                ClientInfo.ProgressInfoTable[0].ProgressMax = ProgressMax;
                ClientInfo.ProgressInfoTable[0].ProgressStepCounter = StepCount;
                ClientInfo.ProgressInfoTable[0].ProgressEndFlag = EndFlag;
                ClientInfo.ProgressInfoTable[0].ProgressErrorFlag = ErrorFlag;



                // クライアント情報更新
                if (RemoteObject.UpdateClientInfo(TaskAccessKey, ClientInfo) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    // A failed update returns false without throwing, so the AbortFlag already
                    // assigned above still reaches the caller.
                    return Result;
                }

                Result = true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }
            finally
            {
                if (ClientInfo != null)
                {
                    ClientInfo = null;
                } 
            }


            // The cleanup in finally touches only the local variable.
            return Result;
        }

        /// <summary>
        /// プログレス情報の初期化
        /// </summary>
        /// <returns></returns>
        public bool ClearProgressInfo()
        {
            bool Result;

            try
            {
                // プログレス情報の初期化
                if (RemoteObject.ClearProgressInfo(TaskAccessKey) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    // Throwing to its own catch means LastError finally holds this prefixed text
                    // wrapped around the server's message, rather than the bare server message.
                    throw new System.Exception("クライアントプログレス情報初期化エラー : " + LastError);
                }

                Result = true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }


            return Result;
        }



        /// <summary>
        /// タスク情報リスト取得
        /// </summary>
        /// <returns></returns>
        public MSSSTaskManagerClientInfoSet GetTaskInfoList()
        {
            MSSSTaskManagerClientInfoSet ClientInfo;


            try
            {
                // ClinetInfoの取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            false,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                // On any failure the caller gets null, and LastError holds the prefixed message.
                ClientInfo = null;
            }

            return ClientInfo;
        }


        /// <summary>
        /// タスク情報リスト(特定アクセスキー）取得
        /// </summary>
        /// <returns></returns>
        public MSSSTaskManagerClientInfoSet GetTaskInfo(string  TargetAccessKey)
        {
            MSSSTaskManagerClientInfoSet ClientInfo = null;

            try
            {
                // ClinetInfoの取得
                ClientInfo = RemoteObject.GetClientInfoList(TargetAccessKey,
                                                            true,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                ClientInfo = null;
            }

            return ClientInfo;
        }

        /// <summary>
        /// プログレス付きタスク情報リスト取得
        /// </summary>
        /// <returns></returns>
        public MSSSTaskManagerClientInfoSet GetProgressTaskInfoList()
        {
            MSSSTaskManagerClientInfoSet ClientInfo;

            try
            {
                // ClinetInfoの取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            false,
                                                            true);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    throw new System.Exception("クライアント情報取得エラー : " + LastError);
                }

            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                ClientInfo = null;
            }

            return ClientInfo;
        }

        /// <summary>
        /// 指定したタスクの処理中止フラグのセット
        /// </summary>
        /// <param name="TargetAccessKey">アクセスキー</param>
        /// <param name="AbortFlag">処理中止フラグ</param>
        /// <returns></returns>
        public bool SetProgressAbortFlag(string   TargetAccessKey,
                                         bool     AbortFlag)
        {
            string TargetKey = "";
            bool Result = false;

            try
            {
                // アクセスキーが空文字ならばこのアクセスキー
                if (TargetAccessKey.Length == 0)
                {
                    TargetKey = TaskAccessKey;
                }
                else
                {
                    TargetKey = TargetAccessKey;
                }

                if (RemoteObject.SetProgressAbortFlag(TargetKey,
                                                      AbortFlag) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    // As in ClearProgressInfo, the catch replaces LastError with this prefixed
                    // text.
                    throw new System.Exception("クライアント情報更新エラー : " + LastError);
                }
                
                Result = true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }



        /// <summary>
        /// タスク情報(特定アクセスキー削除)
        /// </summary>
        /// <param name="TargetAccessKey">アクセスキー</param>
        /// <returns></returns>
        public bool  DeleteTaskInfo(string TargetAccessKey)
        {
            bool Result = false;

            try
            {
               // Removal goes through DetachClient, the same call UnregisterTask uses, and not
               // through the remote DeleteTaskInfo that the two methods below use.
               RemoteObject.DetachClient(TargetAccessKey);
                
               Result =  true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }


        /// <summary>
        /// タスク情報(特定アクセスキー削除)
        /// </summary>
        /// <param name="TargetAccessKey">アクセスキー</param>
        /// <param name="ForceFlag">指定がFalse時はクライアント情報の
        ///                         終了フラグがFalseならば削除しない。</param>
        /// <returns></returns>
        public bool DeleteEndTaskInfo(string TargetAccessKey,
                                      bool ForceFlag)
        {
            MSSSTaskManagerClientInfoSet ClientInfo;
            bool Result = false;

            try
            {
                // クライアント情報取得
                if (ForceFlag == false)
                {
                    // 終了フラグを取得
                    ClientInfo = RemoteObject.GetClientInfoList(TargetAccessKey,
                                                                true,
                                                                false);
                    if (ClientInfo == null)
                    {
                        // This error lookup uses this client's own key, while the delete failure
                        // below uses the target's key.
                        LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                        Result = false;
                        return Result;
                    }

                    // 該当タスクが終了していないならば削除しない。
                    if (ClientInfo.TaskClientInfoTable[0].EndFlag == false)
                    {
                        // An unfinished task is left in place and true is still returned, so the
                        // caller cannot tell "not deleted" from "deleted".
                        Result = true;
                        return Result;
                    }
                }

                // アクセスキーによるクライアント情報の削除
                if (RemoteObject.DeleteTaskInfo(TargetAccessKey) == false)
                {
                    LastError = RemoteObject.GetLastErrorMessage(TargetAccessKey);
                    Result = false;
                    return Result;
                }

                Result = true;

            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }


        /// <summary>
        /// 処理終了チェックの削除(終了・状態チェックNGのもの全部）
        /// </summary>
        /// <returns></returns>
        public bool  AllDeleteEndTaskInfo()
        {
            MSSSTaskManagerClientInfoSet ClientInfo;
            bool Result = false;

            try
            {
                // ClinetInfoの取得
                ClientInfo = RemoteObject.GetClientInfoList(TaskAccessKey,
                                                            false,
                                                            false);

                if (ClientInfo == null)
                {
                    // クライアント情報取得エラー
                    LastError = RemoteObject.GetLastErrorMessage(TaskAccessKey);
                    Result = false;
                    return Result;
                }

                string  TargetTaskAccssKey;
                foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow ClientInfoRow
                         in ClientInfo.TaskClientInfoTable)
                {
                    // A row is removed when it is not marked active or is marked finished.
                    // StatusFlag=true with EndFlag=false stays; StatusFlag=false or EndFlag=true
                    // goes. The deletion is a remote call and does not remove rows from the table
                    // this loop is walking.
                    if ((ClientInfoRow.StatusFlag == false) || (ClientInfoRow.EndFlag == true))
                    {
                        TargetTaskAccssKey = ClientInfoRow.AccessKey;

                        // アクセスキーによるクライアント情報の削除
                        if (RemoteObject.DeleteTaskInfo(TargetTaskAccssKey) == false)
                        {
                            // The loop stops at the first failed deletion. Rows deleted before it
                            // stay deleted, and false is returned with that row's message.
                            LastError = RemoteObject.GetLastErrorMessage(TargetTaskAccssKey);
                            Result = false;
                            return Result;
                        }
                    }
                }

                Result = true;
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }



        /// <summary>
        /// クライアントの情報が更新された際に呼ばれるCallBackメソッド
        /// </summary>
        /// <param name="ClientInfo">クライアント情報</param>
        public object  UpdateClientInfoEvent(ref MSSSTaskManagerClientInfoSet ClientInfo)
        {
            // The error flag is reset on every call, so it only describes the most recent
            // callback.
            CallBackErrorFlag = false;

            try
            {
                // The change is made to the caller's set through ref, marking row 0 as active. A
                // null or empty set throws, which is recorded in LastError and CallBackErrorFlag
                // instead of being thrown out.
                ClientInfo.TaskClientInfoTable[0].StatusFlag = true;
                
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                CallBackErrorFlag = true;
            }

            // The return value is always this instance, whether the update succeeded or failed.
            return this;
        }




        /// <summary>
        /// 指定した名前のグローバル共有メモリにデータをセットする。
        /// </summary>
        /// <param name="MemoryName">共有メモリ名</param>
        /// <param name="DataValue">セットするデータ</param>
        /// <returns></returns>
        public bool SetSharedMemory(string MemoryName,
                                    MSSSTaskManagerSharedMemory DataValue)
        {
            bool Result = false;

            try
            {
                // This passes the remote result straight through. A false result from the server
                // leaves LastError unchanged; only a thrown exception sets it.
                Result = RemoteObject.SetSharedMemory(MemoryName,
                                                      DataValue);
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }


        /// <summary>
        /// 指定した名前のグローバル共有メモリからデータを取得する。
        /// </summary>
        /// <param name="MemoryName">共有メモリ名</param>
        /// <returns>取得したデータ(Null値ならばエラー）</returns>
        public MSSSTaskManagerSharedMemory GetSharedMemory(string MemoryName)
        {
            MSSSTaskManagerSharedMemory DataValue = null;

            try
            {
                // Null means either that the server returned null or that the call threw.
                // LastError is updated only in the second case.
                DataValue = RemoteObject.GetSharedMemory(MemoryName);
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                DataValue = null;
            }

            return DataValue;
        }




        /// <summary>
        /// 指定した名前のグローバル共有メモリを削除する。
        /// </summary>
        /// <param name="MemoryName">共有メモリ名</param>
        /// <returns></returns>
        public bool  DeleteSharedMemory(string MemoryName)
        {
            bool Result = false;

            try
            {
                // This behaves like SetSharedMemory: the remote boolean is returned as is, and
                // only exceptions update LastError.
                Result = RemoteObject.DeleteSharedMemory(MemoryName);
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                Result = false;
            }

            return Result;
        }


    }
}
