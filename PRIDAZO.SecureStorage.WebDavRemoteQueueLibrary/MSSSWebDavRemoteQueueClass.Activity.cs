/*
 * Runs multi-step WebDAV and versioning operations against the remote store for one collection
 * key: creating an activity with its working copies, merging it back, deleting it, and reading the
 * stored activity information. Each public method reads the settings for CollectionKey from
 * AccessWebDavInfo, serializes itself against the other three methods with a lock and a named
 * system mutex, and builds a MSSSWebDavClass client from WebDavSetting[0]. It then runs a retry
 * loop in which a step counter advances only when a step succeeds, so a retry resumes at the step
 * that failed. Failure messages go to LastErrorInfo under the same key, and the mutex is released
 * in finally.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
	/// <summary>
	/// WebDAVのリモートキュー処理を行うクラス
	/// </summary>
	public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
	{
		/// <summary>
		/// 追加データを書き込む領域を作成する
		/// </summary>
		/// <param name="CollectionKey">コレクションキー</param>
		/// <param name="TargetFile">更新予定のファイル</param>
		/// <param name="ActivityName">活動領域名</param>
		/// <param name="LogMessage">ログメッセージ</param>
		/// <param name="ActivityPath">作成した活動領域</param>
		/// <param name="WorkspacePath">作成した作業領域</param>
		/// <returns></returns>
		public bool MakeActivity(string CollectionKey, string TargetFile, string ActivityName, string LogMessage, out string ActivityPath, out string WorkspacePath)
		{
			PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.MSSSWebDavSettingInfoSet WebDavInfo = null;		// WebDAV情報クラス
			System.Threading.Mutex TargetMu = null;			// 排他制御クラス
			string ActCollection = "";						// 活動記録更新子コレクション
			// These hold results that later steps consume. They are declared outside the retry
			// loop so that a pass resuming at a later step still sees the values from earlier
			// successful passes.
			string VersionCollection = "", ChceckInVersion = "", ChceckOutFile = "";
			int WriteSequence = 0;				// 書込み処理のSequence(各UPDATEリクエスト間でも保証する必要がある。)
			int Count = 0;						// 処理回数
			bool IsCollection = false;			// コレクションフラグ
			bool MethodStatus = false;			// 処理結果
			
			// The out parameters are set up front so that the caller gets empty strings when the
			// method fails before step 1 or step 7 produces them.
			ActivityPath = "";
			WorkspacePath = "";

			try
			{
				// All four methods lock this same object and then take the named mutex of the same
				// name. The lock orders threads inside this process, and the mutex orders callers
				// across processes. The lock is held through every retry and sleep, so concurrent
				// calls wait for the whole sequence to finish.
				lock (MSSSWebDavAccessManageClass.MethodBlockName)
				{
					if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
						"0", string.Format("MakeActivity({0},{1},{2})", TargetFile, ActivityName, LogMessage),
						AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeInformation);

					// If CollectionKey has no usable entry, the failure surfaces as an exception
					// on the next line and is handled by the catch block.
					lock (AccessWebDavInfo) WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];

					// The wait allows one minute plus one timeout per retry. For example, TimeOut
					// 30000 and Retry 3 give 60000 + 30000 × 3 = 150000 ms. With Retry 0 the
					// multiplier falls back to 1, giving 90000 ms.
					int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
					//排他制御
					TargetMu = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					// A timeout is turned into an exception, so the catch block records the
					// message and the method returns false.
					if (!TargetMu.WaitOne(WaitTime, false))
					{
						// The reference is cleared because this mutex was never acquired, so the
						// finally block must not call ReleaseMutex on it.
						TargetMu = null;
						throw new System.Exception("排他制御がタイムアウトしました。");
					}

					PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavClass = null;

					// バージョニングURLがある場合は、バージョニング、WebDAV、CGIの3Urlを指定する
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						// With a versioning URL configured, WebDAVType 0 still connects through
						// ConnectUrl alone, while any other type passes the versioning, WebDAV and
						// CGI URLs together. Without a versioning URL, the three-argument
						// constructor supplies the URL and credentials.
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();

						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
							WebDavClass.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						else
							WebDavClass.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl,
								WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
						
						WebDavClass.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
							WebDavInfo.WebDavSetting[0].ConnectUrl,
							WebDavInfo.WebDavSetting[0].UserID,
							WebDavInfo.WebDavSetting[0].Password);
					}
					// The proxy, timeout/retry and WebDAV type are applied on both construction
					// paths, so every request below uses them.
					WebDavClass.SetProxy(GetProxySetting(WebDavInfo));
					WebDavClass.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					WebDavClass.SetWebDavType((PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);

					// パス区切り文字をURL形式に変換する
					TargetFile = TargetFile.Replace(@"\", @"/");

					//排他制御中の処理
					while (Count <= WebDavInfo.WebDavSetting[0].Retry)
					{
						//リトライ間隔
						if (Count > 0) System.Threading.Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

						// 処理に成功していなければ、以下の処理を行う。
						if (WriteSequence == 0)
						{
							// Step 0 finds the activity collection set for the target file, which
							// becomes the parent of the new activity in step 1. The steps are
							// separate if blocks, not else-if, so a successful step falls through
							// to the next within the same pass.
							MethodStatus = WebDavClass.GetActivityCollectionSet(TargetFile, out ActCollection);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 1)
						{
							// Step 1 creates the activity named ActivityName and returns its path
							// through the ActivityPath out parameter.
							MethodStatus = WebDavClass.MakeActivity(ActCollection, ActivityName, out ActivityPath);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 2)
						{
							// Steps 2 to 5 resolve the version-controlled resource of the target,
							// get its checked-in version, check that version out into the
							// activity, and attach LogMessage to the checked-out resource.
							MethodStatus = WebDavClass.GetVersionControlled(TargetFile, out VersionCollection);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 3)
						{
							MethodStatus = WebDavClass.GetCheckedIn(VersionCollection, out ChceckInVersion);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 4)
						{
							// This checkout result (ChceckOutFile) is used only to carry the log
							// message in step 5. It is distinct from the working copy produced in
							// step 7.
							MethodStatus = WebDavClass.CheckOut(ChceckInVersion, ActivityPath, out ChceckOutFile);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 5)
						{
							MethodStatus = WebDavClass.SetUpdateLogMessage(ChceckOutFile, LogMessage);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 6)
						{
							// Step 6 reuses ChceckInVersion, so it now holds the checked-in
							// version of TargetFile itself rather than that of VersionCollection
							// from step 3.
							MethodStatus = WebDavClass.GetCheckedIn(TargetFile, out ChceckInVersion);
							if (MethodStatus) WriteSequence++;
						}
						
						if (WriteSequence == 7)
						{
							// Step 7 checks the file out into the same activity. Its result is the
							// WorkspacePath returned to the caller and recorded in step 10.
							MethodStatus = WebDavClass.CheckOut(ChceckInVersion, ActivityPath, out WorkspacePath);
							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 8)
						{
							// Steps 8 to 10 run only when IsBaseAndSubVersionAccess is true;
							// otherwise each counts as successful. A collection is created only
							// when the existence check succeeds and reports that no collection is
							// present.
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								WebDavClass.SetFileRepositoryAccess(true);
								IsCollection = false;
								MethodStatus = WebDavClass.IsExist("/" + ActivityName + "/", out IsCollection);
								if ((MethodStatus) && (!IsCollection))
									MethodStatus = WebDavClass.MakeCollection("/" + ActivityName);
							}
							else
								MethodStatus = true;

							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 9)
						{
							// Step 9 ensures that /ActivityInfo/ exists, because step 10 patches
							// properties on it and GetActivityInfo reads them back.
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								WebDavClass.SetFileRepositoryAccess(true);
								IsCollection = false;
								MethodStatus = WebDavClass.IsExist("/ActivityInfo/", out IsCollection);
								if ((MethodStatus) && (!IsCollection))
									MethodStatus = WebDavClass.MakeCollection("/ActivityInfo");
							}
							else
								MethodStatus = true;

							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 10)
						{
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								// The activity name and both paths are stored as properties, which
								// lets GetActivityInfo recover them later and lets the other
								// methods clear them.
								string[] PropKeys = { "ActivityName", "ActivityPath", "WorkspacePath" };
								string[] PropValues = { ActivityName, ActivityPath, WorkspacePath };
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
								MethodStatus = WebDavClass.PropPatch("/ActivityInfo/", PropKeys, PropValues);
							}
							else
								MethodStatus = true;

							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 11)
						{
							// The client is given the new activity details before root properties
							// are patched with repository access turned off.
							WebDavClass.SetActivityInfo(ActivityName, ActivityPath, WorkspacePath);

							WebDavClass.SetFileRepositoryAccess(false);	// .svnフォルダへのアクセス禁止
							string[] PropKeys = { "BackupComplete" };
							string[] PropValues = { "false" };
							WebDavClass.SetFileRepositoryAccess(false);	// .svnフォルダへのアクセス禁止
							// Setting BackupComplete to false on the root records that the
							// activity is open. MergeActivity writes true or false there later,
							// depending on CompleteFlag.
							MethodStatus = WebDavClass.PropPatch("/", PropKeys, PropValues);

							// Only this break leaves the loop with MethodStatus true. If all Retry
							// + 1 passes fail, the loop ends and false is returned.
							if (MethodStatus) break;	// 記録フラグを変更出来たら抜ける
						}

						// 処理に失敗したら、エラー文字列を記録する。
						if (!MethodStatus)
						{
							// A failed step stores the client's last error under the collection
							// key, and the warning logged below includes it along with the step
							// counter.
							lock (LastErrorInfo)
								LastErrorInfo[CollectionKey] = WebDavClass.GetLastErrorMessage();
						}

						//排他制御中の処理
						Count++;

						// リトライ
						if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
							string.Format("MakeActivity({0},{1},{2}) 処理カウンタ({3}) : ", TargetFile, ActivityName, LogMessage, WriteSequence) +
							LastErrorInfo[CollectionKey] +
							" : リトライを行います..." + Count.ToString(),
							AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeWarning);
					}
					WebDavClass = null;
				}
			}
			catch (System.Exception exp)
			{
				// Exceptions, including the mutex timeout and a missing settings entry, are logged
				// with their source and stack, and only the message is kept in LastErrorInfo.
				if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
					string.Format("MakeActivity({0},{1},{2}) : ", TargetFile, ActivityName, LogMessage) +
					exp.Message + " : " + exp.Source + " : " + exp.StackTrace,
					AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeError);
				// 最終アクセス時点のメッセージをセット
				lock (LastErrorInfo)
					LastErrorInfo[CollectionKey] = exp.Message;

				MethodStatus = false;
			}
			finally
			{
				//排他制御解除
				if (TargetMu != null)
				{
					// The mutex is released only when it was acquired, and it is released whether
					// the method succeeded or threw.
					TargetMu.ReleaseMutex();
					TargetMu = null;
				}
			}
			// The result is true only when the final step succeeded, or when GetActivityInfo ended
			// early because no information folder exists.
			return MethodStatus;
		}

		/// <summary>
		/// 追加データの結合要求を行う
		/// </summary>
		/// <param name="CollectionKey">コレクションキー</param>
		/// <param name="TargetFile">更新予定のファイル</param>
		/// <param name="ActivityPath">更新予定のファイルに結合する追加データ</param>
		/// <param name="StartDateTime">バックアップ開始日時</param>
		/// <param name="EndDateTime">バックアップ終了日時</param>
		/// <param name="CompleteFlag">結合完了フラグ</param>
		/// <returns></returns>
		public bool MergeActivity(string CollectionKey, string TargetFile, string ActivityPath, string StartDateTime, string EndDateTime, bool CompleteFlag)
		{
			PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.MSSSWebDavSettingInfoSet WebDavInfo = null;	// WebDAV情報クラス
			System.Threading.Mutex TargetMu = null;											// 排他制御クラス
			int WriteSequence = 0;				// 書込み処理のSequence(各UPDATEリクエスト間でも保証する必要がある。)
			int Count = 0;						// 処理回数
			bool MethodStatus = false;			// 処理結果

			// The same locking, client setup and resumable retry loop as MakeActivity, with five
			// steps that close the activity.
			try
			{
				lock (MSSSWebDavAccessManageClass.MethodBlockName)
				{
					if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
						"0", string.Format("MergeActivity({0},{1},{2})", TargetFile, ActivityPath, CompleteFlag.ToString()),
						AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeInformation);

					lock (AccessWebDavInfo) WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));

					//排他制御
					TargetMu = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (!TargetMu.WaitOne(WaitTime, false))
					{
						TargetMu = null;
						throw new System.Exception("排他制御がタイムアウトしました。");
					}

					PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavClass = null;

					// バージョニングURLがある場合は、バージョニング、WebDAV、CGIの3Urlを指定する
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();

						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
							WebDavClass.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						else
							WebDavClass.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl,
								WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);

						WebDavClass.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
							WebDavInfo.WebDavSetting[0].ConnectUrl,
							WebDavInfo.WebDavSetting[0].UserID,
							WebDavInfo.WebDavSetting[0].Password);
					}
					WebDavClass.SetProxy(GetProxySetting(WebDavInfo));
					WebDavClass.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					WebDavClass.SetWebDavType((PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);

					// パス区切り文字をURL形式に変換する
					TargetFile = TargetFile.Replace(@"\", @"/");

					//排他制御中の処理
					while (Count <= WebDavInfo.WebDavSetting[0].Retry)
					{
						//リトライ間隔
						if (Count > 0) System.Threading.Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

						// ステータスファイルを更新する。
						if (WriteSequence == 0)
						{
							// Step 0 marks the activity folder (named by the configured
							// ActivityName, not a parameter) with the backup result and its start
							// and end times. It is skipped as successful when
							// IsBaseAndSubVersionAccess is false.
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								string[] PropKeys = { "BackupComplete", "StartDateTime", "EndDateTime" };
								string[] PropValues = { "true", StartDateTime, EndDateTime };
								// For example, CompleteFlag false writes {"false", StartDateTime,
								// EndDateTime}; true writes "true" as the first value.
								if (CompleteFlag == false) PropValues[0] = "false";
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
								MethodStatus = WebDavClass.PropPatch("/" + WebDavInfo.WebDavSetting[0].ActivityName + "/", PropKeys, PropValues);
							}
							else
								MethodStatus = true;

							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 1)
						{
							// ステータスファイルを更新してから、ルートフォルダのステータスを更新する。
							WebDavClass.SetFileRepositoryAccess(false);	// .svnフォルダへのアクセス禁止
							// The client temporarily carries the configured activity details while
							// the root is patched. Only after success are they reset to empty
							// strings, so a failed pass retries with them still set.
							WebDavClass.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);
							string[] PropKeys = { "BackupComplete", "ActivityName", "StartDateTime", "EndDateTime" };
							string[] PropValues = { "true", WebDavInfo.WebDavSetting[0].ActivityName, StartDateTime, EndDateTime };
							if (CompleteFlag == false) PropValues[0] = "false";
							// The root receives the same completion flag and times, plus the
							// activity name.
							MethodStatus = WebDavClass.PropPatch("/", PropKeys, PropValues);

							if (MethodStatus)
							{
								WebDavClass.SetActivityInfo("", "", "");
								WriteSequence++;
							}
						}

						// Step 2 merges the caller's ActivityPath into TargetFile, and step 3 then
						// deletes that activity. The deletion is reached only after a successful
						// merge.
						if (WriteSequence == 2)
						{
							// 活動領域を更新対象ファイルに結合する
							MethodStatus = WebDavClass.MergeActivity(TargetFile, ActivityPath);
							if (MethodStatus) WriteSequence++;
						}

						// Steps 2 and 3 run whatever IsBaseAndSubVersionAccess returns. Only the
						// property updates around them depend on it.
						if (WriteSequence == 3)
						{
							// ネットワークディスク上の活動領域をDELETE
							MethodStatus = WebDavClass.DeleteFile(ActivityPath);
							if (MethodStatus) WriteSequence++;
						}

						if (WriteSequence == 4)
						{
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								string[] PropKeys = { "ActivityName", "ActivityPath", "WorkspacePath" };
								string[] PropValues = { "", "", "" };
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
								// Clearing the three properties to empty strings marks that no
								// activity is open, which GetActivityInfo then reports as empty
								// values.
								MethodStatus = WebDavClass.PropPatch("/ActivityInfo/", PropKeys, PropValues);
							}
							else
								MethodStatus = true;

							// Success here is the only way out of the loop with true.
							if (MethodStatus) break;	// ここまで処理できれば、処理終了
						}

						// 処理に失敗したら、エラー文字列を記録する。
						if (!MethodStatus)
						{
							lock (LastErrorInfo)
								LastErrorInfo[CollectionKey] = WebDavClass.GetLastErrorMessage();
						}

						//排他制御中の処理
						Count++;

						// リトライ
						if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
							string.Format("MergeActivity({0},{1}) 処理カウンタ({2}) : ", TargetFile, ActivityPath, WriteSequence) +
							LastErrorInfo[CollectionKey] +
							" : リトライを行います..." + Count.ToString(),
							AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeWarning);
					}
					WebDavClass = null;
				}
			}
			catch (System.Exception exp)
			{
				if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
					string.Format("MergeActivity({0},{1}) : ", TargetFile, ActivityPath) +
					exp.Message + " : " + exp.Source + " : " + exp.StackTrace,
					AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeError);
				// 最終アクセス時点のメッセージをセット
				lock (LastErrorInfo)
					LastErrorInfo[CollectionKey] = exp.Message;

				MethodStatus = false;
			}
			finally
			{
				//排他制御解除
				if (TargetMu != null)
				{
					TargetMu.ReleaseMutex();
					TargetMu = null;
				}
			}

			return MethodStatus;
		}

		/// <summary>
		/// 追加データを削除する
		/// </summary>
		/// <param name="CollectionKey">コレクションキー</param>
		/// <param name="ActivityName">活動領域名</param>
		/// <param name="ActivityPath">削除する追加データ</param>
		public bool DeleteActivity(string CollectionKey, string ActivityName, string ActivityPath)
		{
			PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.MSSSWebDavSettingInfoSet WebDavInfo = null;	// WebDAV情報構造体
			System.Threading.Mutex TargetMu = null;		// 排他制御クラス
			int WriteSequence = 0;				// 書込み処理のSequence(各UPDATEリクエスト間でも保証する必要がある。)
			int Count = 0;						// 処理回数
			bool SkipFlag = false;				// 処理スキップフラグ
			bool MethodStatus = false;			// 処理結果

			try
			{
				// Unlike the other methods, no entry log is written here, and ActivityPath is used
				// as given, with no backslash conversion.
				lock (MSSSWebDavAccessManageClass.MethodBlockName)
				{
					lock (AccessWebDavInfo) WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));

					//排他制御
					TargetMu = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (!TargetMu.WaitOne(WaitTime, false))
					{
						TargetMu = null;
						throw new System.Exception("排他制御がタイムアウトしました。");
					}

					PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavClass = null;

					// バージョニングURLがある場合は、バージョニング、WebDAV、CGIの3Urlを指定する
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();

						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
							WebDavClass.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						else
							WebDavClass.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl,
								WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);

						WebDavClass.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
							WebDavInfo.WebDavSetting[0].ConnectUrl,
							WebDavInfo.WebDavSetting[0].UserID,
							WebDavInfo.WebDavSetting[0].Password);
					}
					WebDavClass.SetProxy(GetProxySetting(WebDavInfo));
					WebDavClass.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					WebDavClass.SetWebDavType((PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);

					//排他制御中の処理
					while (Count <= WebDavInfo.WebDavSetting[0].Retry)
					{
						//リトライ間隔
						if (Count > 0) System.Threading.Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

						// 活動領域削除要求の対象ファイルが存在するかをチェック
						if (WriteSequence == 0)
						{
							bool SearchStatus = false;
							// Step 0 succeeds whether or not the activity exists. When it does
							// not, SkipFlag makes steps 1 and 2 advance without any request.
							MethodStatus = WebDavClass.IsExist(ActivityPath, out SearchStatus);
							if (MethodStatus)
							{
								// For example, when the activity has already been removed,
								// SearchStatus is false and steps 1 and 2 are skipped. Step 3
								// still clears the information folder, and the method returns
								// true.
								if (SearchStatus == false) SkipFlag = true;
								WriteSequence++;
							}
						}

						// ネットワークディスク上の活動領域をDELETE
						if (WriteSequence == 1)
						{
							if (!SkipFlag)
							{
								MethodStatus = WebDavClass.DeleteFile(ActivityPath);
								if (MethodStatus) WriteSequence++;
							}
							else
								WriteSequence++;
						}

						// ネットワークディスク上の活動記録格納フォルダをDELETE
						if (WriteSequence == 2)
						{
							if (!SkipFlag)
							{
								// The activity's folder is deleted only for base-and-sub access
								// and a non-empty ActivityName. Otherwise the step counts as
								// successful.
								if ((WebDavClass.IsBaseAndSubVersionAccess()) && (ActivityName.Length > 0))
								{
									WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
									MethodStatus = WebDavClass.DeleteFile("/" + ActivityName + "/");
								}
								else
									MethodStatus = true;

								if (MethodStatus) WriteSequence++;
							}
							else
								WriteSequence++;
						}

						// ネットワークディスク上の活動記録管理ファイルを更新する。
						if (WriteSequence == 3)
						{
							// Step 3 always runs, even when the activity was missing, so stale
							// ActivityInfo properties are cleared in either case.
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								string[] PropKeys = { "ActivityName", "ActivityPath", "WorkspacePath" };
								string[] PropValues = { "", "", "" };
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
								MethodStatus = WebDavClass.PropPatch("/ActivityInfo/", PropKeys, PropValues);
							}
							else
								MethodStatus = true;

							// Only this break returns true. After Retry + 1 failed passes, false
							// is returned.
							if (MethodStatus) break;			// ここまで処理できれば、処理終了
						}

						// 処理に失敗したら、エラー文字列を記録する。
						if (!MethodStatus)
						{
							lock (LastErrorInfo)
								LastErrorInfo[CollectionKey] = WebDavClass.GetLastErrorMessage();
						}

						//排他制御中の処理
						Count++;

						// リトライ
						if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
							string.Format("DeleteActivity({0},{1}) 処理カウンタ({2}) : ", ActivityName, ActivityPath, WriteSequence) +
							LastErrorInfo[CollectionKey] +
							" : リトライを行います..." + Count.ToString(),
							AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeWarning);
					}
					WebDavClass = null;
				}
			}
			catch (System.Exception exp)
			{
				if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
					string.Format("DeleteActivity({0},{1}) : ", ActivityName, ActivityPath) +
					exp.Message + " : " + exp.Source + " : " + exp.StackTrace,
					AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeError);
				// 最終アクセス時点のメッセージをセット
				lock (LastErrorInfo)
					LastErrorInfo[CollectionKey] = exp.Message;

				MethodStatus = false;
			}
			finally
			{
				//排他制御解除
				if (TargetMu != null)
				{
					TargetMu.ReleaseMutex();
					TargetMu = null;
				}
			}

			return MethodStatus;
		}

		/// <summary>
		/// 活動領域ルートにある情報を取得する
		/// </summary>
		/// <param name="CollectionKey">コレクションキー</param>
		/// <param name="ActivityName">活動領域名</param>
		/// <param name="ActivityPath">活動領域名のパス</param>
		/// <param name="WorkspacePath">作業領域のパス</param>
		/// <param name="OldVersionName">旧バージョンファイル</param>
		/// <param name="OldActivityName">旧活動領域名</param>
		/// <param name="OptimizeCount">最適コンパイル回数</param>
		/// <returns></returns>
		public bool GetActivityInfo(string CollectionKey, out string ActivityName, out string ActivityPath, out string WorkspacePath, out string OldVersionName, out string OldActivityName, out int OptimizeCount)
		{
			PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.MSSSWebDavSettingInfoSet WebDavInfo = null;	// WebDAV情報構造体
			System.Threading.Mutex TargetMu = null;		// 排他制御クラス
			int Sequence = 0;					// 処理のSequence
			int Count = 0;						// 処理回数
			bool IsExist = false;				// 存在フラグ
			bool MethodStatus = false;			// 処理結果

			// Every out value starts empty or zero, and these defaults are what the caller sees
			// when the folder is missing, when IsBaseAndSubVersionAccess is false, or when the
			// method fails.
			ActivityName = "";
			ActivityPath = "";
			WorkspacePath = "";
			OldVersionName = "";
			OldActivityName = "";
			OptimizeCount = 0;

			try
			{
				lock (MSSSWebDavAccessManageClass.MethodBlockName)
				{
					lock (AccessWebDavInfo) WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
					int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));

					//排他制御
					TargetMu = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
					if (!TargetMu.WaitOne(WaitTime, false))
					{
						TargetMu = null;
						throw new System.Exception("排他制御がタイムアウトしました。");
					}

					PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavClass = null;

					// バージョニングURLがある場合は、バージョニング、WebDAV、CGIの3Urlを指定する
					if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();

						if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
							WebDavClass.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
						else
							WebDavClass.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl,
								WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);

						WebDavClass.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
					}
					else
					{
						WebDavClass = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
							WebDavInfo.WebDavSetting[0].ConnectUrl,
							WebDavInfo.WebDavSetting[0].UserID,
							WebDavInfo.WebDavSetting[0].Password);
					}
					WebDavClass.SetProxy(GetProxySetting(WebDavInfo));
					WebDavClass.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
					WebDavClass.SetWebDavType((PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);

					//排他制御中の処理
					while (Count <= WebDavInfo.WebDavSetting[0].Retry)
					{
						//リトライ間隔
						if (Count > 0) System.Threading.Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

						if (Sequence == 0)
						{
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可

								// A missing /ActivityInfo/ folder is not an error. The loop breaks
								// with MethodStatus true, leaving every output at its default.
								MethodStatus = WebDavClass.IsExist("/ActivityInfo/", out IsExist);
								if ((MethodStatus) && (IsExist == false))
									break;		// 管理フォルダが無ければ処理終了
							}
							else
								MethodStatus = true;

							// When the existence check itself fails, Sequence stays at 0 and the
							// next pass repeats the check.
							if (MethodStatus) Sequence++;
						}

						if (Sequence == 1)
						{
							// 活動領域管理キーを取得する
							if (WebDavClass.IsBaseAndSubVersionAccess())
							{
								// The keys are read in this order, and the assignments below
								// depend on the same index positions.
								string[] PropKeys = { "ActivityName", "ActivityPath", "WorkspacePath", "OldVersionName", "OldActivityName", "OptimizeCount" };
								string[] PropValues = new string[PropKeys.Length];
								WebDavClass.SetFileRepositoryAccess(true);	// .svnフォルダへのアクセス許可
								// PropsFind replaces the preallocated array through its out
								// parameter. Values are copied to the outputs only on success.
								MethodStatus = WebDavClass.PropsFind("/ActivityInfo/", PropKeys, out PropValues);
								if (MethodStatus)
								{
									ActivityName = PropValues[0];
									ActivityPath = PropValues[1];
									WorkspacePath = PropValues[2];
									OldVersionName = PropValues[3];
									OldActivityName = PropValues[4];
									// An empty OptimizeCount reads as 0. A non-numeric value makes
									// Convert.ToInt32 throw, and the catch block then returns
									// false.
									if (PropValues[5].Length > 0)
										OptimizeCount = System.Convert.ToInt32(PropValues[5], 10);
									else
										OptimizeCount = 0;
								}
							}
							else
								MethodStatus = true;

							// ここまで処理できれば、処理終了
							if (MethodStatus) break;
						}

						// 処理に失敗したら、エラー文字列を記録する。
						if (!MethodStatus)
						{
							lock (LastErrorInfo)
								LastErrorInfo[CollectionKey] = WebDavClass.GetLastErrorMessage();
						}

						//排他制御中の処理
						Count++;

						// リトライするときはログへ記録
						if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
							string.Format("GetActivityInfo() 処理カウンタ({0}) : ", Sequence) +
							LastErrorInfo[CollectionKey] +
							" : リトライを行います..." + Count.ToString(),
							AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeWarning);
					}
					WebDavClass = null;
				}
			}
			catch (System.Exception exp)
			{
				if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
					"GetActivityInfo() : " +
					exp.Message + " : " + exp.Source + " : " + exp.StackTrace,
					AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.LogTypeError);
				// 最終アクセス時点のメッセージをセット
				lock (LastErrorInfo)
					LastErrorInfo[CollectionKey] = exp.Message;

				MethodStatus = false;
			}
			finally
			{
				//排他制御解除
				if (TargetMu != null)
				{
					TargetMu.ReleaseMutex();
					TargetMu = null;
				}
			}

			// Outputs already assigned from PropsFind stay set even if the method later returns
			// false.
			return MethodStatus;
		}
	}
}
