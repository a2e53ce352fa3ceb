/*
 * Runs WebDAV property lookups, versioned property lookups, collection creation and server-side
 * copies, with each public method serialized by a monitor lock on MethodBlockName and by a named
 * Mutex of the same name. Every method fetches the settings set for CollectionKey from
 * AccessWebDavInfo and builds a fresh MSSSWebDavClass from its first WebDavSetting entry. It then
 * repeats the operation up to Retry + 1 times, sleeping Interval between attempts. The three
 * lookups advance a Step counter (resolve baseline, resolve label, query) that survives retries,
 * so a finished step is not redone. Failures go to the shared LastErrorInfo table under
 * CollectionKey and to LogFile when it is set, and finally releases the Mutex unless the wait
 * timed out.
 */
using System;
using System.IO;
using System.Collections;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Threading;


namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
  //------------------------------------------------------------------------------------
  // MSSSWebDav常駐ライブラリクラス
  //------------------------------------------------------------------------------------
  // アプリケーションドメインと分離しWebDavの排他をかける
  public partial class MSSSWebDavRemoteQueueClass : System.MarshalByRefObject
  {
    //----------------------------------------------------------------------------
    // コレクションのプロパティリストを取得
    //----------------------------------------------------------------------------
    public ArrayList PropFindList(
      string CollectionKey,     // [IN] 設定情報キー
      string TargetFile,        // [IN] 対象となるファイルパス
      string VersionLabel,      // [IN] 最終ベースラインに対するバージョニングラベル
      string[] PropertyNames    // [IN] 取得するプロパティ名リスト
      )
    {
      // InfoSet holds the settings for CollectionKey; only its first WebDavSetting entry is read
      // in this method.
      MSSSWebDavSettingInfoSet    InfoSet = null;
      Mutex                       Mtxs = null;       // 排他制御用オブジェクト

      // BaseLine receives the version-controlled resource found in step 0 and feeds
      // GetBaseLineCollection in step 1; VersionTarget from step 1 is appended to the base URL in
      // step 2.
      string BaseLine = "";
      string VersionTarget = "";
      string VersionInfo = "";

      // Step is the stage to run next (0 baseline, 1 label, 2 query) and is not reset between
      // retries, so a new attempt resumes at the stage that failed.
      int Step = 0;
      // RetryCnt counts failed attempts; the loop condition allows Retry + 1 attempts in total.
      int RetryCnt = 0;
      // PropList stays null unless the final query succeeds, and null is the failure result handed
      // back to the caller.
      ArrayList PropList = null;
      try
      {
        // 排他をかける
        lock( MSSSWebDavAccessManageClass.MethodBlockName )
        {
          lock( AccessWebDavInfo )
          {
            // If the lookup gives null, the next line throws, and the catch block turns that into
            // a logged error and a null result.
            InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
          }
          // The mutex wait is 60000 ms plus one TimeOut per allowed retry, with at least one
          // TimeOut: TimeOut 30000 and Retry 3 give 60000 + 90000 = 150000 ms, while Retry 0 gives
          // 60000 + 30000 = 90000 ms.
          int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry>0?InfoSet.WebDavSetting[0].Retry:1));
          // A named Mutex is visible to other processes on the machine, so it serializes access
          // beyond the monitor lock above, which only covers threads locking the same object. It
          // is created unowned and taken by WaitOne below.
          Mtxs = new Mutex( false, MSSSWebDavAccessManageClass.MethodBlockName );

          // リトライの回数とアプリケーション設定、TimeOutによってWaitOne()の待ち時間を決定する
          if( Mtxs.WaitOne( WaitTime, false ) == false )
          {
            //タイムアウトの場合は、Mutexを設定しない
            Mtxs = null;
            // Thrown inside try, so the caller gets a null result with this message stored in
            // LastErrorInfo rather than an exception. Mtxs was nulled first so finally does not
            // release a mutex this thread never owned.
            throw new Exception("排他制御がタイムアウトしました。");
          }

          // WebDAVアクセスライブラリ接続情報取得
          MSSSWebDavClass MSSSWebDav = null;

          // A non-empty ConnectVersioningUrl selects the versioning setup: WebDAVType 0 uses
          // ConnectUrl alone, and any other type passes the versioning, plain and CGI URLs
          // together.
          if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
          {
            MSSSWebDav = new MSSSWebDavClass();

            if (InfoSet.WebDavSetting[0].WebDAVType == 0)
            {
              MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
            }
            else
            {
              MSSSWebDav.SetConnectBaseURLEx( InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl , InfoSet.WebDavSetting[0].ConnectCgiUrl );
            }
            MSSSWebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
          }
          else
          {
            // Without a versioning URL the client is built from ConnectUrl and the credentials in
            // one call; the proxy, timeout, type and activity setters below apply to both
            // branches.
            MSSSWebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl
              , InfoSet.WebDavSetting[0].UserID
              , InfoSet.WebDavSetting[0].Password);
          }
          // プロキシ情報設定
          MSSSWebDav.SetProxy(GetProxySetting(InfoSet));
          // タイムアウト時間設定
          MSSSWebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
          // WebDAV種別設定
          MSSSWebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);
          // アクテビティ情報設定
          MSSSWebDav.SetActivityInfo(  InfoSet.WebDavSetting[0].ActivityName
                                     , InfoSet.WebDavSetting[0].ActivityPath
                                     , InfoSet.WebDavSetting[0].WorkspacePath);

          // 対象ファイルパス区切り文字は '/'に変換する
          TargetFile = TargetFile.Replace('\\', '/');
          
          // プロパティ情報の取得
          while (RetryCnt <= InfoSet.WebDavSetting[0].Retry)
          {
            // Sleeps before every attempt after the first, so Retry 2 means three attempts with
            // two sleeps and no sleep after the last failure.
            if (RetryCnt > 0)
            {
              Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
            }

            // バージョンコントロールされているリソースを取得
            if( Step == 0 )
            {
              // With an empty VersionLabel steps 0 and 1 both advance in the first pass,
              // VersionTarget stays empty and the query runs against the configured base URL.
              if (VersionLabel.Length > 0)
              {
                // On failure Step stays 0, so the Step 1 and Step 2 blocks are skipped for this
                // attempt and the next attempt starts from the baseline again.
                if (MSSSWebDav.GetVersionControlled("/", out BaseLine) == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }

            // ラベルからリソースを取得
            if (Step == 1)
            {
              if (VersionLabel.Length > 0)
              {
                // Searches BaseLine for the collection tagged with VersionLabel; its path comes
                // back in VersionTarget for step 2, and a failure keeps Step at 1 so step 0 is not
                // repeated.
                if (MSSSWebDav.GetBaseLineCollection(BaseLine, VersionLabel, out VersionTarget, out VersionInfo) == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }

            // ファイルプロパティ取得
            if( Step == 2)
            {

              // リソースが取得できた場合は、アクセス先を変更する
              if (VersionTarget.Length > 0)
              {
                // The URL is rebuilt from the configured URL plus VersionTarget, not from the
                // current one, so repeated attempts set the same value instead of appending the
                // target twice.
                if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectVersioningUrl + VersionTarget);
                }
                else
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl + VersionTarget);
                }
              }

              // A null list is the only failure signal checked here; the client's message is saved
              // and the loop moves on to the next attempt.
              PropList = MSSSWebDav.PropFindList(TargetFile, PropertyNames);
              if (PropList == null)
              {
                // 最終アクセスのエラー情報を保持
                lock (LastErrorInfo)
                {
                  LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                }
              }
              if (PropList != null)
              {
                // 正しく取得できたので、処理を抜ける
                break;
              }
            }

            // Reached only on failure, since a successful query breaks out first; failures in
            // steps 0 and 1 also count toward the limit.
            RetryCnt++;

            if (LogFile != null)
            {
              // Written after every failed attempt, including the last, with the incremented
              // count, so the first failure logs 1. The text comes from the message just stored in
              // LastErrorInfo.
              LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
                                "0",
                                ("PropFindList(" + TargetFile + ") : " + (string)LastErrorInfo[CollectionKey] + " : " + "リトライを行います...") + RetryCnt.ToString(),
                                MLWLogManagerClass.LogType.WARN);
            }

          }
          // アクセス後はnullで明示的に破棄をする
          MSSSWebDav = null;
        }
      }
      catch (Exception e)
      {
        // 最終アクセスのエラー情報を保持
        if( LogFile != null )
        {
          // Any exception, including the mutex timeout and a missing settings entry, ends all
          // retries at once; message, source and stack trace go to the log.
          LogFile.ReportOut( MSSSWebDavAccessManageClass.LogTaskName,
                             "0",
                             "PropFindList(" + TargetFile + ") : " + e.Message + " : " + e.Source + " : " + e.StackTrace,
                             MLWLogManagerClass.LogType.ERROR);
        }
        lock( LastErrorInfo )
        {
          // Uses the same per-key slot that failed attempts write to, so the latest failure for
          // CollectionKey replaces any earlier one.
          LastErrorInfo[CollectionKey] = e.Message;
        }
        // Makes the result null whenever the catch block runs.
        PropList = null;
      }
      finally
      {
        // Mutexを解放する
        if (Mtxs != null)
        {
          // ReleaseMutex has to run on the thread that acquired the mutex; this finally runs on
          // that same thread, after the monitor lock has already been left.
          Mtxs.ReleaseMutex();
          Mtxs = null;
        }
      }

      // Null means every attempt failed or an exception occurred; the reason is in LastErrorInfo
      // under CollectionKey.
      return( PropList );
    }


    //----------------------------------------------------------------------------
    // バージョンコントロール対象のプロパティリストを取得
    //----------------------------------------------------------------------------
    public bool VersioningPropFindList(
      string CollectionKey,        // [IN] 設定情報キー
      string VersionLabel,         // [IN] 取得対象とするベースラインの更新ラベル情報
      ref MSSSWebDavFileListSet VersionPropList // [IN] バージョン管理ファイルリスト
      )
    {
      // Same acquisition and retry scheme as PropFindList, but the final query fills the caller's
      // VersionPropList through ref and success is reported as a bool.
      MSSSWebDavSettingInfoSet    InfoSet = null;
      Mutex                       Mtxs = null;       // 排他制御用オブジェクト

      // VersionInfoLine carries the step 0 result into GetBaseLineCollection in step 1.
      string  VersionInfoLine = "";
      string  VersionTarget = "";
      string  VersionInfo = "";
      int     Step = 0;
      int     RetryCnt = 0;
      // RetryFlag holds the outcome of the latest client call and is the return value; with an
      // empty label it stays false until step 2 runs.
      bool    RetryFlag = false;

      try
      {
        // 排他をかける
        lock( MSSSWebDavAccessManageClass.MethodBlockName )
        {
          lock( AccessWebDavInfo )
          {
            // A missing entry leaves InfoSet null, so the wait-time line throws and the method
            // returns false through the catch block.
            InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
          }
          // For example Retry 5 with TimeOut 10000 waits up to 60000 + 50000 = 110000 ms for the
          // mutex.
          int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry>0?InfoSet.WebDavSetting[0].Retry:1));
          // The mutex name equals the monitor lock object, so every method here contends for one
          // machine-wide lock.
          Mtxs = new Mutex( false, MSSSWebDavAccessManageClass.MethodBlockName );

          // リトライの回数とアプリケーション設定、TimeOutによってWaitOne()の待ち時間を決定する
          if( Mtxs.WaitOne( WaitTime, false ) == false )
          {
            //タイムアウトの場合は、Mutexを設定しない
            Mtxs = null;
            // Ends the call with false; Mtxs is null so finally skips the release.
            throw new Exception("排他制御がタイムアウトしました。");
          }

          // WebDAVアクセスライブラリ接続情報取得
          MSSSWebDavClass MSSSWebDav = null;

          // Client setup matches PropFindList except that SetActivityInfo is not called in this
          // method.
          if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
          {
            MSSSWebDav = new MSSSWebDavClass();

            if (InfoSet.WebDavSetting[0].WebDAVType == 0)
            {
              MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
            }
            else
            {
              MSSSWebDav.SetConnectBaseURLEx( InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl , InfoSet.WebDavSetting[0].ConnectCgiUrl );
            }
            MSSSWebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
          }
          else
          {
            MSSSWebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl
              , InfoSet.WebDavSetting[0].UserID
              , InfoSet.WebDavSetting[0].Password);
          }
          // プロキシ情報設定
          MSSSWebDav.SetProxy(GetProxySetting(InfoSet));
          // タイムアウト時間設定
          MSSSWebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
          // WebDAV種別設定
          MSSSWebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);

          // プロパティ情報の取得
          while (RetryCnt <= InfoSet.WebDavSetting[0].Retry)
          {
            // Attempts run for RetryCnt 0 through Retry inclusive, with a sleep of Interval before
            // each attempt after the first.
            if (RetryCnt > 0)
            {
              Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
            }

            // バージョンコントロールされているリソースを取得
            if (Step == 0)
            {
              if (VersionLabel.Length > 0)
              {
                // A failed call records the client's message and leaves Step at 0, so the next
                // attempt starts from the baseline again.
                RetryFlag = MSSSWebDav.GetVersionControlled("/", out VersionInfoLine);
                if (RetryFlag == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }

            // ラベルからリソースを取得
            if (Step == 1)
            {
              if (VersionLabel.Length > 0)
              {
                // Uses the baseline from step 0; a failure keeps Step at 1, so the next attempt
                // skips straight to this lookup.
                RetryFlag = MSSSWebDav.GetBaseLineCollection(VersionInfoLine, VersionLabel, out VersionTarget, out VersionInfo);
                if (RetryFlag == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }

            // プロパティ情報を抜き出す
            if( Step == 2 )
            {

              // リソースが取得できた場合は、アクセス先を変更する
              if (VersionTarget.Length > 0)
              {
                // Points the client at the labelled collection by prefixing VersionTarget with the
                // versioning URL when one is configured, else with the plain URL.
                if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectVersioningUrl + VersionTarget);
                }
                else
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl + VersionTarget);
                }
              }

              // VersionPropList is passed by ref, so any change the client makes to it stays
              // visible to later attempts and to the caller.
              RetryFlag = MSSSWebDav.VersioningPropFindList( ref VersionPropList);
              if (RetryFlag == false)
              {
                // 最終アクセスのエラー情報を保持
                lock (LastErrorInfo)
                {
                  LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                }
              }
              if (RetryFlag == true)
              {
                // 正しく取得できたので、処理を抜ける
                break;
              }
            }

            // Counts the failed attempt; success has already left the loop through break.
            RetryCnt++;

            if (LogFile != null)
            {
              // The log names VersionLabel rather than a file path, because this query takes no
              // target file.
              LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
                                "0",
                                ("VersioningPropFindList(" + VersionLabel + ") : " + (string)LastErrorInfo[CollectionKey] + " : " + "リトライを行います...") + RetryCnt.ToString(),
                                MLWLogManagerClass.LogType.WARN);
            }
          }
          // アクセス後はnullで明示的に破棄をする
          MSSSWebDav = null;
        }
      }
      catch (Exception e)
      {
        // 最終アクセスのエラー情報を保持
        if( LogFile != null )
        {
          // Logs the exception with source and stack trace; no further attempts are made after an
          // exception.
          LogFile.ReportOut( MSSSWebDavAccessManageClass.LogTaskName,
                             "0",
                             "VersioningPropFindList(" + VersionLabel + ") : " + e.Message + " : " + e.Source + " : " + e.StackTrace,
                             MLWLogManagerClass.LogType.ERROR);
        }
        lock( LastErrorInfo )
        {
          LastErrorInfo[CollectionKey] = e.Message;
        }
        // Forces false even if an earlier call had set RetryFlag to true before the exception.
        RetryFlag = false;
      }
      finally
      {
        // Mutexを解放する
        if (Mtxs != null)
        {
          // Only reached with a non-null Mtxs when WaitOne succeeded, so the release matches an
          // acquisition.
          Mtxs.ReleaseMutex();
          Mtxs = null;
        }
      }

      // True only when the versioned property query succeeded within the allowed attempts.
      return (RetryFlag);
    }


    //----------------------------------------------------------------------------
    // バージョンコントロール対象のプロパティ情報を取得
    //----------------------------------------------------------------------------
    public bool VersioningPropFind(
      string CollectionKey,                                 //[IN] 設定情報キー
      string TargetFile,                                    //[IN] 対象ファイルパス
      string VersionLabel,                                  //[IN] 取得対象とするベースラインの更新ラベル情報
      out bool Collection,                                  //[OUT] コレクション属性
      out string OriginalStamp,                             //[OUT] オリジナルのファイルタイムスタンプ（UTC)
      out string OriginalSize,                              //[OUT] オリジナルのファイルサイズ(Byte)
      out string OriginalHash,                              //[OUT] オリジナルのハッシュ値
      out string DavFilePath,                               //[OUT] DAVの対象となる最終的なパス情報
      out string ActivityName,                              //[OUT] バージョニングコメント名
      out string ArchiveSize,                               //[OUT] ファイルサイズ(バイト)※アーカイブファイルの場合、DavFileのファイルサイズと非表示ファイルのファイルサイズの和(byte)
      out MSSSWebDavClass.VersionUpdateType UpdateType,     //[OUT] バージョニング更新種別
      out string FileAttributes,                            //[OUT] ファイル属性
      out string ArchiveMode                                //[OUT] アーカイブモード ファイルを格納する場合は"On"
      )
    {
      // Returns one resource's versioned properties through out parameters, using the same lock,
      // client setup and three-step retry as PropFindList.
      MSSSWebDavSettingInfoSet    InfoSet = null;
      Mutex                       Mtxs = null;       // 排他制御用オブジェクト

      string BaseLine = "";
      string VersionTarget = "";
      string VersionInfo = "";

      int Step = 0;
      int RetryCnt = 0;
      bool RetryFlag = false;

      // Every out parameter gets a default before try, as C# needs them assigned on all return
      // paths, the catch path included. Once the client query runs, its own out values replace
      // these defaults.
      Collection = false;
      OriginalStamp = "";
      OriginalSize = "";
      OriginalHash = "";
      DavFilePath = "";
      ActivityName = "";
      ArchiveSize = "";
      // Zero is the default value of VersionUpdateType whether or not it names a member.
      UpdateType = 0;
      FileAttributes = "";
      ArchiveMode = "";

      try
      {
        // 排他をかける
        lock( MSSSWebDavAccessManageClass.MethodBlockName )
        {
          lock( AccessWebDavInfo )
          {
            // Settings are read under the AccessWebDavInfo lock and then used outside it.
            InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
          }
          // TimeOut 20000 with Retry 0 gives 60000 + 20000 * 1 = 80000 ms, since zero retries
          // still count as one TimeOut.
          int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry>0?InfoSet.WebDavSetting[0].Retry:1));
          Mtxs = new Mutex( false, MSSSWebDavAccessManageClass.MethodBlockName );

          // リトライの回数とアプリケーション設定、TimeOutによってWaitOne()の待ち時間を決定する
          if( Mtxs.WaitOne( WaitTime, false ) == false )
          {
            //タイムアウトの場合は、Mutexを設定しない
            Mtxs = null;
            // Thrown before any WebDAV call, so the out parameters keep the defaults set above.
            throw new Exception("排他制御がタイムアウトしました。");
          }

          // WebDAVアクセスライブラリ接続情報取得
          MSSSWebDavClass MSSSWebDav = null;

          // Setup mirrors VersioningPropFindList: no activity information is set.
          if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
          {
            MSSSWebDav = new MSSSWebDavClass();

            if (InfoSet.WebDavSetting[0].WebDAVType == 0)
            {
              MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
            }
            else
            {
              MSSSWebDav.SetConnectBaseURLEx( InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl , InfoSet.WebDavSetting[0].ConnectCgiUrl );
            }
            MSSSWebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
          }
          else
          {
            MSSSWebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl
              , InfoSet.WebDavSetting[0].UserID
              , InfoSet.WebDavSetting[0].Password);
          }
          // プロキシ情報設定
          MSSSWebDav.SetProxy(GetProxySetting(InfoSet));
          // タイムアウト時間設定
          MSSSWebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
          // WebDAV種別設定
          MSSSWebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);


          // 対象ファイルパス区切り文字は '/'に変換する
          TargetFile = TargetFile.Replace('\\', '/');
          
          // プロパティ情報の取得
          while (RetryCnt <= InfoSet.WebDavSetting[0].Retry)
          {
            // No sleep before the first attempt, only between attempts.
            if (RetryCnt > 0)
            {
              Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
            }

            // バージョンコントロールされているリソースを取得
            if( Step == 0 )
            {
              if (VersionLabel.Length > 0)
              {
                // BaseLine from the root is the starting point for the label lookup in step 1.
                RetryFlag = MSSSWebDav.GetVersionControlled("/", out BaseLine);
                if (RetryFlag == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }

            // ラベルからリソースを取得
            if (Step == 1)
            {
              if (VersionLabel.Length > 0)
              {
                // On success VersionTarget names the collection for VersionLabel and Step moves to
                // 2.
                RetryFlag = MSSSWebDav.GetBaseLineCollection(BaseLine, VersionLabel, out VersionTarget, out VersionInfo);
                if (RetryFlag == false)
                {
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                }
                else
                {
                  Step++;
                }
              }
              else
              {
                Step++;
              }
            }


            // ファイルプロパティ取得
            if( Step == 2 )
            {

              // リソースが取得できた場合は、アクセス先を変更する
              if (VersionTarget.Length > 0)
              {
                // The prefix is chosen as in the setup: the versioning URL if configured, else the
                // plain URL.
                if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectVersioningUrl + VersionTarget);
                }
                else
                {
                  MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl + VersionTarget);
                }
              }

              // TargetFile had its backslashes replaced by '/' before the loop, so 'dir\a.txt' is
              // queried as 'dir/a.txt'. Each out parameter is overwritten by every attempt that
              // reaches this call.
              RetryFlag = MSSSWebDav.VersioningPropFind(TargetFile
                                                , out Collection                 //[OUT] コレクション属性
                                                , out OriginalStamp              //[OUT] オリジナルのファイルタイムスタンプ（UTC)
                                                , out OriginalSize               //[OUT] オリジナルのファイルサイズ(Byte)
                                                , out OriginalHash               //[OUT] オリジナルのハッシュ値
                                                , out DavFilePath                //[OUT] DAVの対象となる最終的なパス情報
                                                , out ActivityName               //[OUT] バージョニングコメント名
                                                , out ArchiveSize                //[OUT] ファイルサイズ(バイト)※アーカイブファイルの場合、DavFileのファイルサイズと非表示ファイルのファイルサイズの和(byte)
                                                , out UpdateType                 //[OUT] バージョニング更新種別
                                                , out FileAttributes             //[OUT] ファイル属性
                                                , out ArchiveMode                //[OUT] アーカイブモード ファイルを格納する場合は"On"
                                                 );
              if (RetryFlag == false)
              {
                // 最終アクセスのエラー情報を保持
                lock (LastErrorInfo)
                {
                  LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                }
              }
              if (RetryFlag == true)
              {
                // 正しく取得できたので、処理を抜ける
                break;
              }
            }

            // Failed attempts that never reached step 2 also count toward the Retry limit.
            RetryCnt++;

            if (LogFile != null)
            {
              // Logs the failed attempt with TargetFile, the stored message and the incremented
              // count.
              LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
                                "0",
                                ("VersioningPropFind(" + TargetFile + ") : " + (string)LastErrorInfo[CollectionKey] + " : " + "リトライを行います...") + RetryCnt.ToString(),
                                MLWLogManagerClass.LogType.WARN);
            }
          }

          // アクセス後はnullで明示的に破棄をする
          MSSSWebDav = null;
        }
      }
      catch (Exception e)
      {
        // 最終アクセスのエラー情報を保持
        if( LogFile != null )
        {
          // An exception ends the retries immediately and is logged with source and stack trace.
          LogFile.ReportOut( MSSSWebDavAccessManageClass.LogTaskName,
                             "0",
                             "VersioningPropFind(" + TargetFile + ") : " + e.Message + " : " + e.Source + " : " + e.StackTrace,
                             MLWLogManagerClass.LogType.ERROR);
        }
        lock( LastErrorInfo )
        {
          // Stored under CollectionKey like the per-attempt messages, replacing them.
          LastErrorInfo[CollectionKey] = e.Message;
        }
        // Forces false so an earlier successful step cannot leak through as success.
        RetryFlag = false;
      }
      finally
      {
        // Mutexを解放する
        if (Mtxs != null)
        {
          Mtxs.ReleaseMutex();
          Mtxs = null;
        }
      }

      // On false the out parameters hold the last attempt's values or the defaults set above.
      return( RetryFlag ) ;
    }



    //----------------------------------------------------------------------------
    // コレクションを作成
    //----------------------------------------------------------------------------
    public bool MakeCollection(
      string CollectionKey,       // [IN] 設定情報キー
      string CollectionName       // [IN] 作成対象となるファイルパス
      )
    {
      // Creates the collection when it is absent, then, when IsBaseAndSubVersionAccess is false,
      // sets the property transaction=true on it through PropPatch.
      MSSSWebDavSettingInfoSet    InfoSet = null;
      Mutex                       Mtxs = null;       // 排他制御用オブジェクト

      // Keys and valus are parallel one-element arrays of property names and values passed to
      // PropPatch.
      string[] Keys = new string[1];
      string[] valus = new string[1];

      int RetryCnt = 0;
      // IsExist becomes true once the collection is known to exist or was created, and stays true
      // across retries so later attempts only redo the PropPatch.
      bool IsExist = false;
      // ExistFlag receives the existence answer from the client; it is reset before each check.
      bool ExistFlag = false;
      bool RetryFlag = false;
      try
      {
        // 排他をかける
        lock( MSSSWebDavAccessManageClass.MethodBlockName )
        {
          lock( AccessWebDavInfo )
          {
            InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
          }
          // Same wait rule as the lookups: TimeOut 15000 with Retry 2 gives 60000 + 30000 = 90000
          // ms.
          int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry>0?InfoSet.WebDavSetting[0].Retry:1));
          Mtxs = new Mutex( false, MSSSWebDavAccessManageClass.MethodBlockName );

          // リトライの回数とアプリケーション設定、TimeOutによってWaitOne()の待ち時間を決定する
          if( Mtxs.WaitOne( WaitTime, false ) == false )
          {
            //タイムアウトの場合は、Mutexを設定しない
            Mtxs = null;
            // Reported as a false result with this message in LastErrorInfo.
            throw new Exception("排他制御がタイムアウトしました。");
          }

          // WebDAVアクセスライブラリ接続情報取得
          MSSSWebDavClass MSSSWebDav = null;

          // Like CopyFile and PropFindList, this method also sets activity information after the
          // common client setup.
          if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
          {
            MSSSWebDav = new MSSSWebDavClass();

            if (InfoSet.WebDavSetting[0].WebDAVType == 0)
            {
              MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
            }
            else
            {
              MSSSWebDav.SetConnectBaseURLEx( InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl , InfoSet.WebDavSetting[0].ConnectCgiUrl );
            }
            MSSSWebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
          }
          else
          {
            MSSSWebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl
              , InfoSet.WebDavSetting[0].UserID
              , InfoSet.WebDavSetting[0].Password);
          }

          // プロキシ情報設定
          MSSSWebDav.SetProxy(GetProxySetting(InfoSet));
          // タイムアウト時間設定
          MSSSWebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
          // WebDAV種別設定
          MSSSWebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);
          // アクテビティ情報設定
          MSSSWebDav.SetActivityInfo(  InfoSet.WebDavSetting[0].ActivityName
                                     , InfoSet.WebDavSetting[0].ActivityPath
                                     , InfoSet.WebDavSetting[0].WorkspacePath);

          // 対象ファイルパス区切り文字は '/'に変換する
          CollectionName = CollectionName.Replace('\\','/');
          // Ensures a trailing '/', so 'a\b' becomes 'a/b/'. An empty CollectionName has no last
          // character, so this index throws and the method returns false through catch.
          if (CollectionName[CollectionName.Length - 1] != '/' )
          {
            CollectionName += "/";
          }
          // コレクションと判断するためのプロパティを作成
          Keys[0] = "transaction";
          // Value written with the transaction key in the PropPatch step below.
          valus[0] = "true";

          // アクセス中にエラーが発生した場合は設定以下のリトライを行う
          while (RetryCnt <= InfoSet.WebDavSetting[0].Retry)
          {
            // Sleeps Interval before each repeat; Retry 0 means a single attempt.
            if (RetryCnt > 0)
            {
              Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
            }

            // コレクションの作成
            if( IsExist == false )
            {
              ExistFlag = false;
              // A false return means the check itself failed, which is different from the
              // collection being absent (ExistFlag false).
              if (MSSSWebDav.IsExist(CollectionName, out ExistFlag )== false )
              {
                // 最終アクセスのエラー情報を保持
                lock (LastErrorInfo)
                {
                  LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                }
                RetryFlag = false;
              }
              else if (ExistFlag == false)
              {
                // Creates the collection only when the check reported it missing; a failure keeps
                // IsExist false so the next attempt checks again.
                if (MSSSWebDav.MakeCollection(CollectionName) == false)
                {
                  // 最終アクセスのエラー情報を保持
                  lock (LastErrorInfo)
                  {
                    LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                  }
                  RetryFlag = false;
                }
                else
                {
                  IsExist = true;
                  RetryFlag = true;
                }
              }
              else
              {
                // An existing collection counts as success for this step and is not created again.
                IsExist = true;
                RetryFlag = true;
              }
            }

            // サーバーの設定がSubVersionではない場合は、ファイルタイプを設定する
            if( IsExist == true && MSSSWebDav.IsBaseAndSubVersionAccess() == false )
            {
              // Runs on every attempt once IsExist is true, so a failed PropPatch is retried
              // without another existence check. When IsBaseAndSubVersionAccess is true this block
              // is skipped and RetryFlag keeps the creation result.
              if (MSSSWebDav.PropPatch(CollectionName, Keys, valus) == false)
              {
                // 最終アクセスのエラー情報を保持
                lock (LastErrorInfo)
                {
                  LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
                }
                RetryFlag = false;
              }
              else
              {
                RetryFlag = true;
              }
            }

            // Success needs both steps when PropPatch applies; otherwise the creation step alone
            // decides.
            if (RetryFlag == true)
            {
              // 正しく取得できたので、処理を抜ける
              break;
            }
            // Counts the failed attempt before the warning, so the first failure logs 1.
            RetryCnt++;

            if (LogFile != null)
            {
              // Logs the normalized CollectionName, with its trailing '/', and the message stored
              // for this key.
              LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
                                "0",
                                ("MakeCollection(" + CollectionName + ") : " + (string)LastErrorInfo[CollectionKey] + " : " + "リトライを行います...")+ RetryCnt.ToString(),
                                MLWLogManagerClass.LogType.WARN);
            }
          }
          // アクセス後はnullで明示的に破棄をする
          MSSSWebDav = null;
        }
      }
      catch (Exception e)
      {
        // 最終アクセスのエラー情報を保持
        if( LogFile != null )
        {
          // An exception stops all retries and is logged with source and stack trace.
          LogFile.ReportOut( MSSSWebDavAccessManageClass.LogTaskName,
                             "0",
                             "MakeCollection(" + CollectionName + ") : " + e.Message + " : " + e.Source + " : " + e.StackTrace,
                             MLWLogManagerClass.LogType.ERROR);
        }
        lock( LastErrorInfo )
        {
          LastErrorInfo[CollectionKey] = e.Message;
        }
        // Forces false even if the creation step had already set RetryFlag to true.
        RetryFlag = false;
      }
      finally
      {
        // Mutexを解放する
        if (Mtxs != null)
        {
          // Released on the acquiring thread, only when the wait succeeded.
          Mtxs.ReleaseMutex();
          Mtxs = null;
        }
      }
      // True when the collection exists and, where PropPatch applies, the property was set.
      return( RetryFlag ) ;
    }

    //----------------------------------------------------------------------------
    // ファイルコピー
    //----------------------------------------------------------------------------
    public bool CopyFile(
      string CollectionKey,    // [IN] 設定情報キー
      string SourceFile,       // [IN] コピー対象となるファイルパス
      string DestFile          // [IN] コピー先となるファイルパス
      )
    {
      // Copies SourceFile to DestFile through the client with the shared lock, setup and retry
      // scheme, but without the stage counter the lookups use.
      MSSSWebDavSettingInfoSet    InfoSet = null;
      Mutex                       Mtxs = null;       // 排他制御用オブジェクト

      int RetryCnt = 0;
      bool RetryFlag = false;

      try
      {
        // 排他をかける
        lock( MSSSWebDavAccessManageClass.MethodBlockName )
        {
          lock( AccessWebDavInfo )
          {
            InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
          }
          // TimeOut 30000 with Retry 1 allows 60000 + 30000 = 90000 ms for the mutex wait.
          int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry>0?InfoSet.WebDavSetting[0].Retry:1));
          Mtxs = new Mutex( false, MSSSWebDavAccessManageClass.MethodBlockName );

          // リトライの回数とアプリケーション設定、TimeOutによってWaitOne()の待ち時間を決定する
          if( Mtxs.WaitOne( WaitTime, false ) == false )
          {
            //タイムアウトの場合は、Mutexを設定しない
            Mtxs = null;
            // Returns false with this message in LastErrorInfo; no copy is attempted.
            throw new Exception("排他制御がタイムアウトしました。");
          }

          // WebDAVアクセスライブラリ接続情報取得
          MSSSWebDavClass MSSSWebDav = null;

          // Client setup is the same as in MakeCollection, activity information included.
          if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
          {
            MSSSWebDav = new MSSSWebDavClass();

            if (InfoSet.WebDavSetting[0].WebDAVType == 0)
            {
              MSSSWebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
            }
            else
            {
              MSSSWebDav.SetConnectBaseURLEx( InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl , InfoSet.WebDavSetting[0].ConnectCgiUrl );
            }
            MSSSWebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
          }
          else
          {
            MSSSWebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl
              , InfoSet.WebDavSetting[0].UserID
              , InfoSet.WebDavSetting[0].Password);
          }

          // プロキシ情報設定
          MSSSWebDav.SetProxy(GetProxySetting(InfoSet));
          // タイムアウト時間設定
          MSSSWebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
          // WebDAV種別設定
          MSSSWebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);
          // アクテビティ情報設定
          MSSSWebDav.SetActivityInfo(  InfoSet.WebDavSetting[0].ActivityName
                                     , InfoSet.WebDavSetting[0].ActivityPath
                                     , InfoSet.WebDavSetting[0].WorkspacePath);


          // 対象ファイルパス区切り文字は '/'に変換する
          SourceFile = SourceFile.Replace('\\','/');
          // Both paths use '/' separators before the copy, so 'x\y.txt' becomes 'x/y.txt'.
          DestFile = DestFile.Replace('\\','/');

          // アクセス中にエラーが発生した場合は設定以下のリトライを行う
          while (RetryCnt <= InfoSet.WebDavSetting[0].Retry)
          {
            if (RetryCnt > 0)
            {
              // Sleeps before each repeated copy attempt, never before the first.
              Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
            }

            // 指定ファイルの複写
            if (MSSSWebDav.CopyFile( SourceFile, DestFile ) == false )
            {
              // 最終アクセスのエラー情報を保持
              lock (LastErrorInfo)
              {
                // Each failed copy overwrites the stored message, so after the last attempt it
                // holds the final failure.
                LastErrorInfo[CollectionKey] = MSSSWebDav.GetLastErrorMessage();
              }
              RetryFlag = false;
            }
            else
            {
              RetryFlag = true;
            }

            // One success ends the loop; there is no staged state to resume.
            if (RetryFlag == true)
            {
              // 正しく取得できたので、処理を抜ける
              break;
            }
            // Retry 0 means one copy attempt and no sleep.
            RetryCnt++;

            if (LogFile != null)
            {
              // The warning names both paths and the incremented attempt count.
              LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName,
                                "0",
                                ("CopyFile(" + SourceFile +"," + DestFile + ") : " + (string)LastErrorInfo[CollectionKey] + " : " + "リトライを行います...") + RetryCnt.ToString(),
                                MLWLogManagerClass.LogType.WARN);
            }
          }
          // アクセス後はnullで明示的に破棄をする
          MSSSWebDav = null;
        }
      }
      catch (Exception e)
      {
        // 最終アクセスのエラー情報を保持
        if( LogFile != null )
        {
          // An exception ends the retries immediately; source and stack trace are logged.
          LogFile.ReportOut( MSSSWebDavAccessManageClass.LogTaskName,
                             "0",
                             "CopyFile(" + SourceFile + "," + DestFile + ") : " + e.Message + " : " + e.Source + " : " + e.StackTrace,
                             MLWLogManagerClass.LogType.ERROR);
        }
        lock( LastErrorInfo )
        {
          // Replaces any per-attempt message stored for this key.
          LastErrorInfo[CollectionKey] = e.Message;
        }
        // Forces false even if RetryFlag was set to true before the exception.
        RetryFlag = false;
      }
      finally
      {
        // Mutexを解放する
        if (Mtxs != null)
        {
          // Released on the acquiring thread, only when the wait succeeded.
          Mtxs.ReleaseMutex();
          Mtxs = null;
        }
      }
      // True only when a copy attempt succeeded within Retry + 1 tries.
      return( RetryFlag ) ;
    }
  }
}
