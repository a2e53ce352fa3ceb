/*
 * Five public WebDAV operations: delete, copy-then-delete move, direct move, transaction commit
 * and existence check. Each looks up the settings set for CollectionKey and serialises with both a
 * C# lock and a named system Mutex. It then builds a fresh MSSSWebDavClass from the first setting
 * entry, turns backslashes in the paths into forward slashes, and runs the remote call in a loop
 * of up to Retry+1 attempts with Interval sleeps between them. Failure text goes into
 * LastErrorInfo under CollectionKey, where callers read the reason behind a false result;
 * exceptions are logged and stored the same way, and the Mutex is released in finally.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

// 【RQ1.5対応】リモートパス形式対応

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : System.MarshalByRefObject
    {
        /// <summary>
        /// 削除処理
        /// </summary>
		public bool DeleteFile(
			string CollectionKey,
			string TargetFile)
		{
			// Becomes true only when webdav.DeleteFile succeeds; this is the returned value, and
			// the catch resets it to false.
			bool rc = false;
			MSSSWebDavSettingInfoSet WebDavInfo = null;
			MSSSWebDavClass webdav = null;
			int RetryCounter = 0;
			Mutex MethodMutex = null;
			bool complete = false;

			try
			{
				// 排他制御獲得
				lock(MSSSWebDavAccessManageClass.MethodBlockName)
				{
					// WebDAV情報を取得
					lock (AccessWebDavInfo)
					{
						// If this lookup yields null, the dereference in the next statement
						// throws, and the catch records the message under CollectionKey and
						// returns false.
						WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					}

					// メソッド内同期化処理（繰り返しを考慮し、かつ、処理開始前に判断する想定で最初に取得できるTimeOut値を採用）
					int LockCounter = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					// LockCounter is the wait in milliseconds: 60000 plus TimeOut times Retry,
					// with Retry 0 counted as 1. For example, TimeOut 30000 and Retry 3 give 60000
					// + 90000 = 150000 ms; Retry 0 gives 90000 ms. The named Mutex serialises
					// every holder of the same MethodBlockName, while the enclosing lock only
					// serialises threads of this process.
					MethodMutex = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					// WaitOne returns false when the wait times out, and the Mutex is then not
					// owned.
					if (MethodMutex.WaitOne(LockCounter, false) == false)
					{
						// Clearing the reference keeps finally from calling ReleaseMutex on a
						// Mutex this thread never acquired, which would throw.
						MethodMutex = null;
						// Thrown inside the try, so it reaches the local catch, which logs it,
						// stores it in LastErrorInfo and returns false.
						throw new Exception("排他制御がタイムアウトしました。");
					}

					// WebDAV接続準備
					webdav = null;
					// A non-empty ConnectVersioningUrl selects the configurable setup: WebDAVType
					// 0 passes only ConnectUrl, and any other type passes the versioning, base and
					// CGI URLs together. An empty one uses the three-argument constructor.
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						webdav = new MSSSWebDavClass();
						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
						{
							// OS標準機能
							webdav.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						}
						else
						{
							// cm9独自拡張機能
							webdav.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						}
						webdav.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						// 旧機能
						webdav = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl,
													WebDavInfo.WebDavSetting[0].UserID,
													WebDavInfo.WebDavSetting[0].Password);
					}
					// These settings apply to both construction paths; the integer WebDAVType from
					// the settings is cast straight to the client's enum.
					webdav.SetProxy(this.GetProxySetting(WebDavInfo));
					webdav.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					webdav.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
					webdav.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

					// Normalised once, before the loop, so every attempt and every log line uses
					// the same form, e.g. "\dir\a.txt" becomes "/dir/a.txt".
					TargetFile = TargetFile.Replace("\\","/");//20180101 リトライすると先頭の「\」で処理失敗する対応
					// リトライ実施
					while (RetryCounter <= WebDavInfo.WebDavSetting[0].Retry)
					{
						// リトライ間隔設定
						if (RetryCounter > 0)
						{
							// No sleep comes before the first attempt, so Retry 2 means 3 attempts
							// and 2 sleeps of Interval.
							Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);
						}

						// 削除処理
						if (webdav.DeleteFile(TargetFile) == false)
						{
							// エラー処理
							lock (LastErrorInfo)
							{
								// Overwritten on each failed attempt, so after the loop ends it
								// holds the message of the last attempt.
								LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
							}
							complete = false;
						}
						else
						{
							// トレースログ出力
							if (this.LogFile != null)
							{
								// A success log is written only when the client reports that the
								// delete worked.
								this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("DeleteFile({0}) : ", TargetFile) + "ファイルまたはフォルダを削除しました。",
														MLWLogManagerClass.LogType.enumLogType_Normal);
							}
							complete = true;
							rc = true;
						}
						// Breaking here skips the retry counter and the retry log line.
						if (complete == true) break;
					
						//リトライ回数アップ
						RetryCounter++;

						if (this.LogFile != null)
						{
							// Logged after every failed attempt with the counter already raised,
							// e.g. "...1" after the first failure. It is also written after the
							// final attempt, when no further attempt follows.
							this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("DeleteFile({0}) : ", TargetFile) 
								+ (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + RetryCounter.ToString(),
								MLWLogManagerClass.LogType.enumLogType_Alert);
						}
					}

					// WebDAVの切断に時間がかかるため、呼び出し元からのコールでは切断を行わないことにする。
					webdav = null;
				}
			}
			catch (Exception ex)
			{
				// トレースログ出力
				if (this.LogFile != null)
				{
					// Exceptions from the lookup, the Mutex, the client setup or the loop all end
					// here, and none of them is retried.
					this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("DeleteFile({0}) : ", TargetFile) + ex.Message + " : " + ex.Source + " : " + ex.StackTrace,
											MLWLogManagerClass.LogType.enumLogType_Error);
				}
				lock (LastErrorInfo)
				{
					LastErrorInfo[CollectionKey] = ex.Message;
				}
				rc = false;
			}
			finally
			{
				// 排他制御解放
				if (MethodMutex != null)
				{
					// Reached on success, failure and exception alike. MethodMutex is non-null
					// here only when WaitOne succeeded, so release runs only for an owned Mutex.
					MethodMutex.ReleaseMutex();
					MethodMutex = null;
				}
			}
			// False covers both exhausted retries and exceptions; LastErrorInfo[CollectionKey]
			// tells them apart by message.
			return rc;
		}

        /// <summary>
        /// 移動処理
        /// </summary>
		public bool MoveFile(
			string CollectionKey,
			string SourceFile,
			string DestFile)
		{
			// Set true once a copy has been checked as present at the destination, and never
			// reset, so it gates the source delete on every later attempt.
			bool rc = false;
			MSSSWebDavSettingInfoSet WebDavInfo = null;
			MSSSWebDavClass webdav = null;
			int RetryCounter = 0;
			Mutex MethodMutex = null;
			bool ExistFlag = false;
			// The returned value: true only when the copy is verified and the source delete also
			// succeeds.
			bool complete = false;

			try
			{
				// 排他制御獲得
				lock(MSSSWebDavAccessManageClass.MethodBlockName)
				{
					// WebDAV情報を取得
					lock (AccessWebDavInfo)
					{
						// A missing settings entry fails at the next dereference and is handled by
						// the catch, as in DeleteFile.
						WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					}

					// メソッド内同期化処理（繰り返しを考慮し、かつ、処理開始前に判断する想定で最初に取得できるTimeOut値を採用）
					int LockCounter = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					// Same wait formula and named Mutex as DeleteFile, e.g. TimeOut 10000 and
					// Retry 0 give a 70000 ms wait.
					MethodMutex = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (MethodMutex.WaitOne(LockCounter, false) == false)
					{
						MethodMutex = null;
						throw new Exception("排他制御がタイムアウトしました。");
					}

					// WebDAV接続準備
					webdav = null;
					// Client construction matches DeleteFile: a non-empty ConnectVersioningUrl
					// takes the configurable path, and an empty one the constructor path.
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						webdav = new MSSSWebDavClass();
						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
						{
							// OS標準機能
							webdav.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						}
						else
						{
							// cm9独自拡張機能
							webdav.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						}
						webdav.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						// 旧機能
						webdav = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl,
													WebDavInfo.WebDavSetting[0].UserID,
													WebDavInfo.WebDavSetting[0].Password);
					}
					webdav.SetProxy(this.GetProxySetting(WebDavInfo));
					webdav.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					webdav.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
					webdav.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

					// Both the source and destination paths are normalised, since both are sent to
					// the server and also used in the log text.
					SourceFile = SourceFile.Replace("\\","/");//20180101 リトライすると先頭の「\」で処理失敗する対応
					DestFile = DestFile.Replace("\\","/");
					// リトライ実施
					while (RetryCounter <= WebDavInfo.WebDavSetting[0].Retry)
					{
						// リトライ間隔設定
						if (RetryCounter > 0)
						{
							Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);
						}

						// 移動（コピー）処理
						if (webdav.CopyFile(SourceFile, DestFile) == false)
						{
							// エラー処理
							lock (LastErrorInfo)
							{
								LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
							}
							complete = false;
						}
						else
						{
							// IsExist's return value reports whether the query itself worked, and
							// ExistFlag carries the answer, so both must be checked.
							if (webdav.IsExist(DestFile, out ExistFlag) == false)
							{
								// エラー処理
								lock (LastErrorInfo)
								{
									LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
								}
								complete = false;
							}
							else
							{
								// The query worked but found nothing at DestFile, so the attempt
								// counts as failed with a composed message naming both paths.
								if (ExistFlag == false)
								{
									// エラー処理
									LastErrorInfo[CollectionKey] = string.Format("MoveFile({0},{1}) : ", SourceFile, DestFile) + "Copyメソッドは成功しましたが、コピー先ファイルが存在しません。";
									complete = false;
								}
								else
								{
									complete = true;
									rc = true;
								}
							}
						}
						// The source is deleted only after a verified copy. Because rc stays true,
						// if the delete fails, later attempts retry the copy and then try the
						// delete again even when that copy fails.
						if (rc == true)
						{
							// 元ファイルの削除処理
							if (webdav.DeleteFile(SourceFile) == false)
							{
								// エラー処理
								lock (LastErrorInfo)
								{
									LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
								}
								complete = false;
							}
							else
							{
								complete = true;
							}
						}
						// Success means the copy was verified and the source was deleted in the
						// same attempt.
						if (complete == true) break;

						//リトライ回数アップ
						RetryCounter++;

						if (this.LogFile != null)
						{
							// The retry log reads the message stored by whichever step failed:
							// copy, existence query, absent destination or delete.
							this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("MoveFile({0},{1}) : ", SourceFile, DestFile) 
								+ (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + RetryCounter.ToString(),
								MLWLogManagerClass.LogType.enumLogType_Alert);
						}
					}

					// WebDAVの切断に時間がかかるため、呼び出し元からのコールでは切断を行わないことにする。
					webdav = null;
				}
			}
			catch (Exception ex)
			{
				// トレースログ出力
				if (this.LogFile != null)
				{
					this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("MoveFile({0},{1}) : ", SourceFile, DestFile) + ex.Message + " : " + ex.Source + " : " + ex.StackTrace,
											MLWLogManagerClass.LogType.enumLogType_Error);
				}
				lock (LastErrorInfo)
				{
					LastErrorInfo[CollectionKey] = ex.Message;
				}
				// An exception skips the source delete, and the method returns false.
				complete = false;
			}
			finally
			{
				// 排他制御解放
				if (MethodMutex != null)
				{
					MethodMutex.ReleaseMutex();
					MethodMutex = null;
				}
			}

			// Returns complete, not rc: a verified copy whose source delete kept failing still
			// reports false.
			return complete;
		}

        /// <summary>
        /// 移動処理
        /// </summary>
		public bool MoveFilePure(
			string CollectionKey,
			string SourceFile,
			string DestFile)
		{
			// Unlike MoveFile, no separate copy flag is needed, because one call moves the file
			// and the result is then checked.
			MSSSWebDavSettingInfoSet WebDavInfo = null;
			MSSSWebDavClass webdav = null;
			int RetryCounter = 0;
			Mutex MethodMutex = null;
			bool ExistFlag = false;
			bool complete = false;

			try
			{
				// 排他制御獲得
				lock(MSSSWebDavAccessManageClass.MethodBlockName)
				{
					// WebDAV情報を取得
					lock (AccessWebDavInfo)
					{
						WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					}

					// メソッド内同期化処理（繰り返しを考慮し、かつ、処理開始前に判断する想定で最初に取得できるTimeOut値を採用）
					int LockCounter = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					// The same Mutex name as the other operations, so this move waits behind any
					// delete, copy, commit or existence check that holds it.
					MethodMutex = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (MethodMutex.WaitOne(LockCounter, false) == false)
					{
						MethodMutex = null;
						throw new Exception("排他制御がタイムアウトしました。");
					}

					// WebDAV接続準備
					webdav = null;
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						webdav = new MSSSWebDavClass();
						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
						{
							// OS標準機能
							webdav.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						}
						else
						{
							// cm9独自拡張機能
							webdav.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						}
						webdav.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						// 旧機能
						webdav = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl,
													WebDavInfo.WebDavSetting[0].UserID,
													WebDavInfo.WebDavSetting[0].Password);
					}
					webdav.SetProxy(this.GetProxySetting(WebDavInfo));
					webdav.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					webdav.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
					webdav.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

					SourceFile = SourceFile.Replace("\\","/");//20180101 リトライすると先頭の「\」で処理失敗する対応
					// Both paths are normalised once, before the loop, as in MoveFile.
					DestFile = DestFile.Replace("\\","/");
					// リトライ実施
					while (RetryCounter <= WebDavInfo.WebDavSetting[0].Retry)
					{
						// リトライ間隔設定
						if (RetryCounter > 0)
						{
							Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);
						}

						// 移動処理
						if (webdav.MoveFile(SourceFile, DestFile) == false)
						{
							// エラー処理
							lock (LastErrorInfo)
							{
								LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
							}
							complete = false;
						}
						else
						{
							// The move is confirmed by querying the destination, so a call that
							// reports success but leaves nothing at DestFile is still retried.
							if (webdav.IsExist(DestFile, out ExistFlag) == false)
							{
								// エラー処理
								lock (LastErrorInfo)
								{
									LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
								}
								complete = false;
							}
							else
							{
								// The query worked but the destination is absent, so a composed
								// message naming both paths is stored and the attempt fails.
								if (ExistFlag == false)
								{
									// エラー処理
									LastErrorInfo[CollectionKey] = string.Format("MoveFilePure({0},{1}) : ", SourceFile, DestFile) + "Moveメソッドは成功しましたが、移動先ファイルが存在しません。";
									complete = false;
								}
								else
								{
									complete = true;
								}
							}
						}
						// Success requires both a successful move call and confirmed presence at
						// DestFile.
						if (complete == true) break;

						//リトライ回数アップ
						RetryCounter++;

						if (this.LogFile != null)
						{
							this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("MoveFilePure({0},{1}) : ", SourceFile, DestFile) 
								+ (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + RetryCounter.ToString(),
								MLWLogManagerClass.LogType.enumLogType_Alert);
						}
					}

					// WebDAVの切断に時間がかかるため、呼び出し元からのコールでは切断を行わないことにする。
					webdav = null;
				}
			}
			catch (Exception ex)
			{
				// トレースログ出力
				if (this.LogFile != null)
				{
					this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("MoveFilePure({0},{1}) : ", SourceFile, DestFile) + ex.Message + " : " + ex.Source + " : " + ex.StackTrace,
											MLWLogManagerClass.LogType.enumLogType_Error);
				}
				lock (LastErrorInfo)
				{
					LastErrorInfo[CollectionKey] = ex.Message;
				}
				// An exception makes the result false, with the message kept in LastErrorInfo.
				complete = false;
			}
			finally
			{
				// 排他制御解放
				if (MethodMutex != null)
				{
					MethodMutex.ReleaseMutex();
					MethodMutex = null;
				}
			}

			// True only after a confirmed move; the source is not checked afterwards.
			return complete;
		}

        /// <summary>
        /// トランザクションコミット処理
        /// </summary>
		public bool TransactionCommit(
			string CollectionKey,
			string TargetCollection)
		{
			// Becomes true only when webdav.TransactionCommit succeeds; it is the returned value.
			bool rc = false;
			MSSSWebDavSettingInfoSet WebDavInfo = null;
			MSSSWebDavClass webdav = null;
			int RetryCounter = 0;
			Mutex MethodMutex = null;
			bool complete = false;

			try
			{
				// 排他制御獲得
				lock(MSSSWebDavAccessManageClass.MethodBlockName)
				{
					// WebDAV情報を取得
					lock (AccessWebDavInfo)
					{
						WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					}

					// メソッド内同期化処理（繰り返しを考慮し、かつ、処理開始前に判断する想定で最初に取得できるTimeOut値を採用）
					int LockCounter = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					// The same Mutex name and wait formula as the file operations, so a commit
					// never overlaps any of them.
					MethodMutex = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (MethodMutex.WaitOne(LockCounter, false) == false)
					{
						MethodMutex = null;
						throw new Exception("排他制御がタイムアウトしました。");
					}

					// WebDAV接続準備
					webdav = null;
					// The client is rebuilt from the settings on each call, so any WebDAVType or
					// activity setting read at this moment applies to the commit.
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						webdav = new MSSSWebDavClass();
						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
						{
							// OS標準機能
							webdav.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						}
						else
						{
							// cm9独自拡張機能
							webdav.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						}
						webdav.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						// 旧機能
						webdav = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl,
													WebDavInfo.WebDavSetting[0].UserID,
													WebDavInfo.WebDavSetting[0].Password);
					}
					webdav.SetProxy(this.GetProxySetting(WebDavInfo));
					webdav.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					webdav.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
					// The activity name and paths are handed to the client before committing, as
					// in every other operation here.
					webdav.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

					// Only the collection path is normalised, as in the file operations, e.g.
					// "\col\sub" becomes "/col/sub".
					TargetCollection = TargetCollection.Replace("\\","/");//20180101 リトライすると先頭の「\」で処理失敗する対応
					// リトライ実施
					while (RetryCounter <= WebDavInfo.WebDavSetting[0].Retry)
					{
						// リトライ間隔設定
						if (RetryCounter > 0)
						{
							Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);
						}

						// トランザクションコミット処理
						if (webdav.TransactionCommit(TargetCollection) == false)
						{
							// エラー処理
							lock (LastErrorInfo)
							{
								LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
							}
							complete = false;
						}
						else
						{
							complete = true;
							rc = true;
						}
						// Breaking here skips the retry log line on success.
						if (complete == true) break;
					
						//リトライ回数アップ
						RetryCounter++;

						if (this.LogFile != null)
						{
							this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("TransactionCommit({0}) : ", TargetCollection) 
								+ (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + RetryCounter.ToString(),
								MLWLogManagerClass.LogType.enumLogType_Alert);
						}
					}

					// WebDAVの切断に時間がかかるため、呼び出し元からのコールでは切断を行わないことにする。
					webdav = null;
				}
			}
			catch (Exception ex)
			{
				// トレースログ出力
				if (this.LogFile != null)
				{
					this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("TransactionCommit({0}) : ", TargetCollection) + ex.Message + " : " + ex.Source + " : " + ex.StackTrace,
											MLWLogManagerClass.LogType.enumLogType_Error);
				}
				lock (LastErrorInfo)
				{
					LastErrorInfo[CollectionKey] = ex.Message;
				}
				// An exception makes the result false, with its message stored under
				// CollectionKey.
				rc = false;
			}
			finally
			{
				// 排他制御解放
				if (MethodMutex != null)
				{
					MethodMutex.ReleaseMutex();
					MethodMutex = null;
				}
			}
			return rc;
		}

        /// <summary>
        /// 存在チェック処理
        /// </summary>
		public bool IsExist(
			string CollectionKey,
			string TargetFile,
			out bool ExistFlag)
		{
			// Reports whether the existence query itself succeeded, not whether the file exists.
			bool rc = false;
			MSSSWebDavSettingInfoSet WebDavInfo = null;
			MSSSWebDavClass webdav = null;
			int RetryCounter = 0;
			Mutex MethodMutex = null;

			// Set before the try so the out parameter is assigned even when the lookup or the
			// Mutex wait throws.
			ExistFlag = false;
			
			try
			{
				// 排他制御獲得
				lock(MSSSWebDavAccessManageClass.MethodBlockName)
				{
					// WebDAV情報を取得
					lock (AccessWebDavInfo)
					{
						WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					}

					// メソッド内同期化処理（繰り返しを考慮し、かつ、処理開始前に判断する想定で最初に取得できるTimeOut値を採用）
					int LockCounter = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					// Existence checks take the same named Mutex as deletes and moves, so they
					// never run during one of those operations.
					MethodMutex = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (MethodMutex.WaitOne(LockCounter, false) == false)
					{
						MethodMutex = null;
						throw new Exception("排他制御がタイムアウトしました。");
					}

					// WebDAV接続準備
					webdav = null;
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						webdav = new MSSSWebDavClass();
						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
						{
							// OS標準機能
							webdav.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						}
						else
						{
							// cm9独自拡張機能
							webdav.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						}
						webdav.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						// 旧機能
						webdav = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl,
													WebDavInfo.WebDavSetting[0].UserID,
													WebDavInfo.WebDavSetting[0].Password);
					}
					webdav.SetProxy(this.GetProxySetting(WebDavInfo));
					webdav.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					webdav.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
					webdav.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

					// Normalised once before the loop, e.g. "\a\b.txt" becomes "/a/b.txt".
					TargetFile = TargetFile.Replace("\\","/");//20180101 リトライすると先頭の「\」で処理失敗する対応
					// リトライ実施
					while (RetryCounter <= WebDavInfo.WebDavSetting[0].Retry)
					{
						// リトライ間隔設定
						if (RetryCounter > 0)
						{
							Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);
						}

						// 存在チェック処理
						rc = webdav.IsExist(TargetFile, out ExistFlag);
						if (rc == false)
						{
							// エラー処理
							lock (LastErrorInfo)
							{
								LastErrorInfo[CollectionKey] = webdav.GetLastErrorMessage();
							}
						}

						// Any successful query ends the loop, whether the file exists or not; only
						// failed queries are retried.
						if (rc == true)
						{
							break;
						}

						//リトライ回数アップ
						RetryCounter++;

						if (this.LogFile != null)
						{
							this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("IsExist({0}) : ", TargetFile) 
								+ (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + RetryCounter.ToString(),
								MLWLogManagerClass.LogType.enumLogType_Alert);
						}
					}
					// The client is dropped without disconnecting, as in the other operations.
					webdav = null;
				}
			}
			catch (Exception ex)
			{
				// トレースログ出力
				if (this.LogFile != null)
				{
					this.LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("IsExist({0}) : ", TargetFile) + ex.Message + " : " + ex.Source + " : " + ex.StackTrace,
											MLWLogManagerClass.LogType.enumLogType_Error);
				}
				lock (LastErrorInfo)
				{
					LastErrorInfo[CollectionKey] = ex.Message;
				}
				// After an exception ExistFlag keeps whatever value it last held, false if no
				// query ran.
				rc = false;
			}
			finally
			{
				// 排他制御解放
				if (MethodMutex != null)
				{
					MethodMutex.ReleaseMutex();
					MethodMutex = null;
				}
			}

			// Callers must check this result before trusting ExistFlag: true with ExistFlag false
			// means the file is absent, while false means the answer is unknown and LastErrorInfo
			// holds the reason.
			return rc;
		}
	}
}
