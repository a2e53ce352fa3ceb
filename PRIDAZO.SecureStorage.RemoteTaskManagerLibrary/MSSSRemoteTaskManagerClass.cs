/*
 * Server-side remoting object that holds a shared dataset of client records, a table of callback
 * targets keyed by access key, named locks mapped to the key that holds them, and named
 * shared-memory values. Each public method that touches this state first takes MethodBlock, a
 * named system mutex, and releases it in finally, so calls from different clients run one at a
 * time. AttachClient hands out a GUID access key, and later calls pass that key to find the
 * client's row. Most failures go through SetError, which records the message in LastError and on
 * the row, and are reported as false, "" or null. LockWait polls the lock table until it gets the
 * lock or its wait runs out, and TaskInfoCheck calls each client back and sets StatusFlag false on
 * those that do not answer, which lets LockWait take their locks.
 */
using System;
using System.Collections;
using System.Threading;

using PRIDAZO.SecureStorage.TaskManagerClientLibrary;

//**************************************************************
// MSSSリモートタスクマネージャ サーバ側オブジェクト
//**************************************************************
namespace PRIDAZO.SecureStorage.RemoteTaskManagerLibrary
{
    /// <summary>
    /// Published by MSSSTaskManagerService and reached by MSSSTaskManagerClientClass over remoting.
    /// Keeps every client's record, the locks they hold and the shared memory by name.
    /// </summary>
    public class MSSSRemoteTaskManagerClass : MarshalByRefObject
    {
        // 全クライアント情報
        private MSSSTaskManagerClientInfoSet ClientInfoList = new MSSSTaskManagerClientInfoSet();

        // アクセスキー → コールバック先クライアント
        private Hashtable ClientList = new Hashtable();

        // ロック名 → 保持しているアクセスキー
        private Hashtable LockList = new Hashtable();

        // 共有メモリ名 → データ
        private Hashtable SharedMemoryList = new Hashtable();

        // アクセスキーに結び付かない最終エラー
        private string LastError = "";

        // メソッドアクセスのロック
        private Mutex MethodBlock = new Mutex(false, MSSSTaskAccessManageClass.MethodBlockName);

        /// <summary>
        /// リースを無期限にする（サービスが止まるまで生存）
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// クライアント登録（アクセスキーを返す、エラー時は空文字）
        /// </summary>
        public string AttachClient(IMSSSRemoteTaskManagerClient Client, MSSSTaskManagerClientInfoSet ClientInfo)
        {
            // WaitOne waits without a time limit; the finally block releases the mutex even when
            // the body throws or returns early, and every method below follows the same pattern.
            MethodBlock.WaitOne();
            try
            {
                // A fresh GUID per registration, so two attaches never share a key, even for the
                // same client object.
                string AccessKey = Guid.NewGuid().ToString();

                // キーの変更は進捗・ステップの行にも伝わる
                ClientInfo.TaskClientInfoTable[0].AccessKey = AccessKey;
                // Only row 0 is used, so ClientInfo must carry at least one client row; with none,
                // the indexer throws and the caller gets "".
                ClientInfo.TaskClientInfoTable[0].OnLineFlag = true;
                // The new key cannot collide with a stored row, so Merge adds a row; AcceptChanges
                // commits it so that a later RejectChanges cannot undo it.
                ClientInfoList.Merge(ClientInfo);
                ClientInfoList.AcceptChanges();
                // The remote callback reference is kept outside the dataset; TaskInfoCheck looks
                // it up here by key.
                ClientList[AccessKey] = Client;

                return AccessKey;
            }
            catch (Exception ex)
            {
                // No row exists for this client yet, so the error is kept only in LastError, which
                // GetLastErrorMessage returns for a key it cannot find.
                LastError = ex.Message;
                return "";
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// クライアント登録解除（終了済みにしてロックを解放）
        /// </summary>
        public bool DetachClient(string AccessKey)
        {
            MethodBlock.WaitOne();
            try
            {
                // FindRow throws for an unknown key; the catch turns that into false, with the
                // message in LastError.
                MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = FindRow(AccessKey);
                // The row is kept rather than deleted; EndFlag lets LockWait hand this client's
                // locks to others, and DeleteTaskInfo removes the row itself.
                Row.EndFlag = true;
                Row.OnLineFlag = false;
                ReleaseLocks(AccessKey);
                // Without a callback entry, TaskInfoCheck no longer calls this client.
                ClientList.Remove(AccessKey);
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                return SetError(AccessKey, ex.Message);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// クライアント情報取得（空のキーは全件）
        /// </summary>
        /// <param name="OwnOnly">指定キーのクライアントのみ</param>
        /// <param name="ProgressOnly">プログレス実行中のクライアントのみ</param>
        public MSSSTaskManagerClientInfoSet GetClientInfoList(string AccessKey, bool OwnOnly, bool ProgressOnly)
        {
            MethodBlock.WaitOne();
            try
            {
                // With OwnOnly and a key, an unknown key makes FindRow throw, so the method
                // returns null instead of an empty set; with an empty key OwnOnly has no effect
                // and all rows are kept.
                if (OwnOnly && AccessKey.Length != 0)
                {
                    FindRow(AccessKey);
                }

                // Filtering works on a copy, so the shared data is untouched and the caller gets a
                // snapshot it can change freely.
                MSSSTaskManagerClientInfoSet Result = (MSSSTaskManagerClientInfoSet)ClientInfoList.Copy();
                // Select() returns an array, so rows can be deleted while the loop runs.
                foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row in Result.TaskClientInfoTable.Select())
                {
                    MSSSTaskManagerClientInfoSet.ProgressInfoTableRow[] Progress = Row.GetProgressInfoTableRows();
                    // Only the first progress row decides ProgressOnly: a client with no progress
                    // row, or whose first row has ProgressRunning false, is dropped.
                    if ((OwnOnly && AccessKey.Length != 0 && Row.AccessKey != AccessKey) ||
                        (ProgressOnly && (Progress.Length == 0 || Progress[0].ProgressRunning == false)))
                    {
                        Row.Delete();
                    }
                }
                // AcceptChanges removes the rows marked deleted from the copy before it is
                // returned.
                Result.AcceptChanges();
                return Result;
            }
            catch (Exception ex)
            {
                SetError(AccessKey, ex.Message);
                return null;
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 最終エラーメッセージ取得
        /// </summary>
        public string GetLastErrorMessage(string AccessKey)
        {
            MethodBlock.WaitOne();
            try
            {
                // FindByAccessKey returns null instead of throwing, so an unknown key, or a row
                // without ErrorFlag, falls back to LastError, which holds the latest error of any
                // caller.
                MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = ClientInfoList.TaskClientInfoTable.FindByAccessKey(AccessKey);
                if (Row != null && Row.ErrorFlag)
                {
                    return Row.LastErrorMessage;
                }
                return LastError;
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// クライアント情報更新（レコードを置き換える）
        /// </summary>
        public bool UpdateClientInfo(string AccessKey, MSSSTaskManagerClientInfoSet ClientInfo)
        {
            MethodBlock.WaitOne();
            try
            {
                // The old row is deleted and the deletion committed before the merge, so the
                // stored record becomes the one passed in; its rows must carry the key under which
                // they should be stored.
                FindRow(AccessKey).Delete();
                ClientInfoList.AcceptChanges();
                ClientInfoList.Merge(ClientInfo);
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                // RejectChanges undoes only what changed since the last AcceptChanges, that is a
                // partial merge; the deletion committed above stays.
                ClientInfoList.RejectChanges();
                return SetError(AccessKey, ex.Message);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// ロック取得待ち（他が保持中で待ち時間を過ぎればTimeOutFlagがtrue）
        /// </summary>
        public bool LockWait(string AccessKey, string LockName, int WaitTime, out bool TimeOutFlag)
        {
            // The deadline is fixed once; with a WaitTime of 0 or less, one attempt is made and
            // then TimeOutFlag is set.
            DateTime Limit = DateTime.Now.AddMilliseconds(WaitTime);
            TimeOutFlag = false;

            while (true)
            {
                // The mutex is taken for each attempt and released before sleeping, so other
                // clients can release or take locks meanwhile.
                MethodBlock.WaitOne();
                try
                {
                    MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = FindRow(AccessKey);
                    string Owner = (string)LockList[LockName];
                    MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow OwnerRow =
                        (Owner == null) ? null : ClientInfoList.TaskClientInfoTable.FindByAccessKey(Owner);

                    // 未使用・自分・終了済み・応答なしの保持者からは取得できる
                    if (OwnerRow == null || Owner == AccessKey || OwnerRow.EndFlag || OwnerRow.StatusFlag == false)
                    {
                        // A lock held by the same key is taken again, and a holder whose row is
                        // gone counts as free.
                        LockList[LockName] = AccessKey;
                        Row.LockFlag = true;
                        ClientInfoList.AcceptChanges();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    return SetError(AccessKey, ex.Message);
                }
                finally
                {
                    MethodBlock.ReleaseMutex();
                }

                // A timeout still returns true, because true only means no error; callers must
                // read TimeOutFlag. With WaitTime 500 there are about five or six attempts, 100 ms
                // apart.
                if (DateTime.Now >= Limit)
                {
                    TimeOutFlag = true;
                    return true;
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// ロック解除
        /// </summary>
        public bool LockRelease(string AccessKey)
        {
            MethodBlock.WaitOne();
            try
            {
                // Every lock this key holds is freed; there is no lock name to free just one.
                ReleaseLocks(AccessKey);
                FindRow(AccessKey).LockFlag = false;
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                return SetError(AccessKey, ex.Message);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// プログレス情報の初期化
        /// </summary>
        public bool ClearProgressInfo(string AccessKey)
        {
            MethodBlock.WaitOne();
            try
            {
                MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = FindRow(AccessKey);
                foreach (MSSSTaskManagerClientInfoSet.ProgressStepMessageTableRow Step in Row.GetProgressStepMessageTableRows())
                {
                    Step.Delete();
                }
                foreach (MSSSTaskManagerClientInfoSet.ProgressInfoTableRow Progress in Row.GetProgressInfoTableRows())
                {
                    // The array's order must match the progress table's columns: key, three empty
                    // strings, three zeros, four false flags. A schema change needs this line
                    // changed too.
                    Progress.ItemArray = new object[] { AccessKey, "", "", "", 0, 0, 0, false, false, false, false };
                }
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                return SetError(AccessKey, ex.Message);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 処理中止フラグのセット
        /// </summary>
        public bool SetProgressAbortFlag(string AccessKey, bool AbortFlag)
        {
            MethodBlock.WaitOne();
            try
            {
                foreach (MSSSTaskManagerClientInfoSet.ProgressInfoTableRow Progress in FindRow(AccessKey).GetProgressInfoTableRows())
                {
                    // Every progress row of the client gets the same flag.
                    Progress.ProgreesAbortFlag = AbortFlag;
                }
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                return SetError(AccessKey, ex.Message);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// クライアント情報の削除（既に無いものは削除済み）
        /// </summary>
        public bool DeleteTaskInfo(string AccessKey)
        {
            MethodBlock.WaitOne();
            try
            {
                // A missing row is not an error, so deleting twice succeeds; locks and the
                // callback entry are cleared in either case.
                MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = ClientInfoList.TaskClientInfoTable.FindByAccessKey(AccessKey);
                if (Row != null)
                {
                    Row.Delete();
                }
                ReleaseLocks(AccessKey);
                ClientList.Remove(AccessKey);
                ClientInfoList.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                // Only LastError is set, because the row may already be gone.
                LastError = ex.Message;
                return false;
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 共有メモリにデータをセット
        /// </summary>
        public bool SetSharedMemory(string MemoryName, MSSSTaskManagerSharedMemory DataValue)
        {
            MethodBlock.WaitOne();
            try
            {
                // Any earlier value under the name is replaced. There is no catch, so a null name
                // makes the Hashtable throw to the caller.
                SharedMemoryList[MemoryName] = DataValue;
                return true;
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 共有メモリからデータを取得（無ければnull）
        /// </summary>
        public MSSSTaskManagerSharedMemory GetSharedMemory(string MemoryName)
        {
            MethodBlock.WaitOne();
            try
            {
                // The Hashtable indexer yields null for a name that is not stored.
                return (MSSSTaskManagerSharedMemory)SharedMemoryList[MemoryName];
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 共有メモリの削除
        /// </summary>
        public bool DeleteSharedMemory(string MemoryName)
        {
            MethodBlock.WaitOne();
            try
            {
                // The result says whether the name existed; removing a missing name does nothing.
                bool Found = SharedMemoryList.ContainsKey(MemoryName);
                SharedMemoryList.Remove(MemoryName);
                return Found;
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// 登録中の各クライアントを呼び返し、応答の無いものを状態NG(StatusFlag=false)にする
        /// </summary>
        public void TaskInfoCheck()
        {
            ArrayList Keys;

            MethodBlock.WaitOne();
            try
            {
                // The keys are copied so the callbacks, which can take up to 10 seconds each, run
                // without holding the mutex.
                Keys = new ArrayList(ClientList.Keys);
            }
            finally
            {
                MethodBlock.ReleaseMutex();
            }

            foreach (string AccessKey in Keys)
            {
                MSSSRemoteTaskManagerCallBackData CallBackData = new MSSSRemoteTaskManagerCallBackData();
                bool Alive = false;

                try
                {
                    // A copy that holds only this client's row; it is null if the client was
                    // removed meanwhile, and then the status update is skipped as well.
                    CallBackData.ClientInfo = GetClientInfoList(AccessKey, true, false);
                    IMSSSRemoteTaskManagerClient Client = (IMSSSRemoteTaskManagerClient)ClientList[AccessKey];
                    if (CallBackData.ClientInfo == null || Client == null)
                    {
                        continue;
                    }
                    // StatusFlag is cleared in the copy sent out, so only a client that sets it
                    // true in its reply counts as alive.
                    CallBackData.ClientInfo.TaskClientInfoTable[0].StatusFlag = false;
                    CallBackData.MbrBeingCalled = (MarshalByRefObject)Client;
                    CallBackData.RemoteAsyncDelegateUpdateClientInfo = new UpdateClientInfoEventHandler(Client.UpdateClientInfoEvent);

                    // EndEvent is a single shared event, reset before each call, so clients are
                    // checked one after another.
                    MSSSTaskAccessManageClass.EndEvent.Reset();
                    MSSSTaskManagerClientInfoSet ClientInfo = CallBackData.ClientInfo;
                    // BeginInvoke runs the remote call on a pool thread; UpdateClientInfoCallBack
                    // receives the reply and sets EndEvent.
                    CallBackData.RemoteAsyncDelegateUpdateClientInfo.BeginInvoke(ref ClientInfo, new AsyncCallback(UpdateClientInfoCallBack), CallBackData);

                    // 応答はコールバックでClientInfoに戻る
                    Alive = MSSSTaskAccessManageClass.EndEvent.WaitOne(10000, false) &&
                            CallBackData.ErrorMessage.Length == 0 &&
                            CallBackData.ClientInfo.TaskClientInfoTable[0].StatusFlag;
                }
                catch (Exception ex)
                {
                    // Any failure while calling leaves Alive false.
                    CallBackData.ErrorMessage = ex.Message;
                }

                MethodBlock.WaitOne();
                try
                {
                    // StatusFlag is written to the shared row, where LockWait reads it; a row
                    // deleted meanwhile is skipped.
                    MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = ClientInfoList.TaskClientInfoTable.FindByAccessKey(AccessKey);
                    if (Row != null)
                    {
                        Row.StatusFlag = Alive;
                        ClientInfoList.AcceptChanges();
                    }
                }
                finally
                {
                    MethodBlock.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// UpdateClientInfoEvent の非同期呼び出し完了
        /// </summary>
        private void UpdateClientInfoCallBack(IAsyncResult ar)
        {
            MSSSRemoteTaskManagerCallBackData CallBackData = (MSSSRemoteTaskManagerCallBackData)ar.AsyncState;

            try
            {
                MSSSTaskManagerClientInfoSet ClientInfo = null;
                // EndInvoke fills the ref argument with the dataset the client sent back; the
                // method's object return value is not used.
                CallBackData.RemoteAsyncDelegateUpdateClientInfo.EndInvoke(ref ClientInfo, ar);
                CallBackData.ClientInfo = ClientInfo;
            }
            catch (Exception ex)
            {
                CallBackData.ErrorMessage = ex.Message;
            }

            // The event is set after errors too, so the waiter wakes early; a reply that arrives
            // after the 10-second wait sets it again, and the next client's Reset clears that.
            MSSSTaskAccessManageClass.EndEvent.Set();
        }

        // アクセスキーの行（無ければ例外）
        private MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow FindRow(string AccessKey)
        {
            MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = ClientInfoList.TaskClientInfoTable.FindByAccessKey(AccessKey);
            if (Row == null)
            {
                // Callers catch this exception and pass its message, which includes the key, to
                // SetError.
                throw new Exception("タスクが登録されていません。(" + AccessKey + ")");
            }
            return Row;
        }

        // アクセスキーが保持する全ロックの解放
        private void ReleaseLocks(string AccessKey)
        {
            // The keys are copied first, because a Hashtable cannot be changed while it is
            // enumerated.
            foreach (string LockName in new ArrayList(LockList.Keys))
            {
                if ((string)LockList[LockName] == AccessKey)
                {
                    LockList.Remove(LockName);
                }
            }
        }

        // エラーの記録（falseを返す）
        private bool SetError(string AccessKey, string Message)
        {
            // LastError is always set; the row is flagged only when the key is known. Returning
            // false lets callers write return SetError(...).
            LastError = Message;
            MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Row = ClientInfoList.TaskClientInfoTable.FindByAccessKey(AccessKey);
            if (Row != null)
            {
                Row.LastErrorMessage = Message;
                Row.ErrorFlag = true;
                ClientInfoList.AcceptChanges();
            }
            return false;
        }
    }
}
