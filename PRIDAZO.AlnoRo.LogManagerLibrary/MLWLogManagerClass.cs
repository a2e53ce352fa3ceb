/*
 * Writes log entries to an XML file and report entries through MLWReportClass. Every public
 * operation is serialized by a named system mutex, so instances in different processes that build
 * the same mutex name take turns. Each log write reads the whole log file into an
 * MLWLogManagerDataSet, appends one row, trims the oldest rows to the configured limit and writes
 * the file back. DetailLogOut also deletes report files older than the configured number of days,
 * then links the new log row to the report file name and index it just wrote. Failures return
 * false or null and leave the message in LastError for GetLastErrorMessage.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.ReportLibrary;

namespace PRIDAZO.AlnoRo.LogManagerLibrary
{
	public class MLWLogManagerClass
	{
		/// <summary>
		/// The aliases share the three base values 0, 1 and 2, so INFO or ltERROR behave exactly
		/// like Normal or Error in the switches below and in the sbyte stored in each log row.
		/// </summary>
		public enum LogType:int {Normal, Warning, Error,
			NORMAL = Normal, INFO = Normal, Information = Normal, ltNORMAL = Normal,
			ltWARNING = Warning, DetailWARNING = Warning,
			ERROR = Error, ltERROR = Error, DetailERROR = Error}

		MLWBaseInfoClass			BaseInfo;
		MLWFundamentalESClass		EnvSetting;
		MLWReportClass				ReportInfo;

		/// <summary>
		/// This is a named mutex, so it is shared by every process that builds the same name, and
		/// it guards both log file access and report writes.
		/// </summary>
		Mutex MethodBlock;
		string MethodBlockName = "_MLW_LogManagerClassAccessMethodBlock_Mtx_";

		// プロパティ
		string logOutPath = string.Empty;
		string logFileName = "MLWLog.xml";
		/// <summary>
		/// Row limit for the log file, read from the ReportLineMax setting and enforced in
		/// WriteLogData.
		/// </summary>
		int logLineMax;
		string ReportOutPath = string.Empty;
		string ReportFileName = string.Empty;
		int ReportSaveDateMax;
		/// <summary>
		/// Set by the most recent report write and stored in the linked log row by DetailLogOut;
		/// ReportFileName gets its value the same way.
		/// </summary>
		long ReportIndex;
		/// <summary>
		/// Never cleared on success, so it keeps the message of the last failure even after later
		/// calls succeed.
		/// </summary>
		string LastError = string.Empty;

		// コンストラクタ
		public MLWLogManagerClass()
		{
			// 環境情報のセット
			BaseInfo = new MLWBaseInfoClass();
			EnvSetting = new MLWFundamentalESClass(true);

			string installPath = BaseInfo.GetInstallPath();

			logOutPath = installPath + @"\Log";
			ReportOutPath = installPath + @"\Log";

			// ログファイルのデフォルトラインの読み込み
			logLineMax = Convert.ToInt32(EnvSetting.Row.ReportLineMax);
			ReportSaveDateMax = EnvSetting.Row.ReportSaveDateMax;

			// Because the second argument starts with a backslash, Path.Combine returns it
			// unchanged, so this mutex name ignores the install path and ends in
			// "_Log_MLWLog.xml".
			string tempString =  Path.Combine(logOutPath, @"\Log\" + logFileName);
			// Backslashes are replaced because a backslash in a named mutex name is read as a
			// namespace separator.
			tempString = tempString.Replace('\\', '_');

			// ログファイルならびレポートファイルアクセス用のミューテクスの生成
			MethodBlock = new Mutex(false, MethodBlockName + tempString);
		}

		// コンストラクタ
		public MLWLogManagerClass(string OutFolder)
		{
			// 環境情報のセット
			BaseInfo = new MLWBaseInfoClass();
			EnvSetting = new MLWFundamentalESClass(true);

			logOutPath = OutFolder;
			ReportOutPath = OutFolder;

			// ログファイルのデフォルトラインの読み込み
			logLineMax = Convert.ToInt32(EnvSetting.Row.ReportLineMax);
			ReportSaveDateMax = EnvSetting.Row.ReportSaveDateMax;

			// Here the name follows the full path, so for folder C:\App\Log it ends in
			// "C:_App_Log_MLWLog.xml"; two instances share a lock only if they build the same
			// string.
			string tempString =  Path.Combine(logOutPath, logFileName);
			tempString = tempString.Replace('\\', '_');

			// ログファイルならびレポートファイルアクセス用のミューテクスの生成
			MethodBlock = new Mutex(false, MethodBlockName + tempString);
		}

		// コンストラクタ
		public MLWLogManagerClass(string LogFileName,string OutFolder)
		{
			// 環境情報のセット
			BaseInfo = new MLWBaseInfoClass();
			EnvSetting = new MLWFundamentalESClass(true);

			logOutPath = OutFolder;
			ReportOutPath = OutFolder;
			// Only the file name part is kept, so any directory in LogFileName is dropped and
			// OutFolder decides the location.
			logFileName = Path.GetFileName(LogFileName);

			// ログファイルのデフォルトラインの読み込み
			logLineMax = Convert.ToInt32(EnvSetting.Row.ReportLineMax);
			ReportSaveDateMax = EnvSetting.Row.ReportSaveDateMax;

			string tempString =  Path.Combine(logOutPath, logFileName);
			tempString = tempString.Replace('\\', '_');

			// ログファイルならびレポートファイルアクセス用のミューテクスの生成
			MethodBlock = new Mutex(false, MethodBlockName + tempString);
		}

		//デストラクタ
		~MLWLogManagerClass()
		{
			BaseInfo = null;
			EnvSetting = null;
			ReportInfo = null;
			MethodBlock = null;
		}

		/// <summary>
		/// 通常のログ情報を保存するメソッド
		/// </summary>
		public bool LogOut(string TaskName,string EventID,string OutMessage,LogType OutType)
		{
			// アクセスミューテクスのロック
			if (this.MethodBlock != null)
			{
				// On a 60-second timeout this returns true with nothing written; because it
				// returns before the try, the finally block never releases a mutex that was not
				// acquired.
				if( this.MethodBlock.WaitOne(60 * 1000, false) == false )	return true;
			}
						
			try
			{
				MLWLogManagerDataSet LogMgrData = new MLWLogManagerDataSet();
				Process CurrentProcess = Process.GetCurrentProcess();
			
				if(ReadLogData(ref LogMgrData) == false)	return false;

				// The enum converts to 0, 1 or 2, and the empty file name with index 0 marks a log
				// row that has no linked report.
				LogMgrData.MLWLogTable.AddMLWLogTableRow(System.DateTime.Now,Convert.ToSByte(OutType),
					CurrentProcess.Id,OutMessage,TaskName,
					EventID,string.Empty,0);

				if(WriteLogData(ref LogMgrData) == false)	return false;
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			finally 
			{
				// アクセスミューテクスの解放
				if (this.MethodBlock != null) 
					this.MethodBlock.ReleaseMutex();
			}
			
			return true;
		}

		/// <summary>
		/// レポート情報を保存するメソッド
		/// </summary>
		public bool ReportOut(string TaskName,string EventID,string OutMessage,LogType OutType)
		{
			MLWReportClass.EventType	ReportEventType;

			// アクセスミューテクスのロック
			if (this.MethodBlock != null) 
			{
				if( this.MethodBlock.WaitOne(60*1000, false) == false )	return true;
			}
			
			try 
			{
				MLWLogManagerDataSet LogMgrData = new MLWLogManagerDataSet();

				ReportEventType = MLWReportClass.EventType.N;
				// Any value outside the three cases keeps the N default set just above.
				switch (OutType)
				{
					case LogType.Normal :
						ReportEventType = MLWReportClass.EventType.N;
						break;
					case LogType.Warning :
						ReportEventType = MLWReportClass.EventType.W;
						break;
					case LogType.Error :
						ReportEventType = MLWReportClass.EventType.E;
						break;
				}
				// A fresh report object is built on each call, and WriteReport's out value
				// replaces the ReportIndex field.
				ReportInfo = new MLWReportClass(ReportOutPath);

				if(ReportInfo.WriteReport(TaskName,
										   EventID,
										   ReportEventType,
										   OutMessage,
										   out ReportIndex) == false)	
				{
					LastError = ReportInfo.GetLastErrorMessage();
					return false;
				}
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			finally 
			{
				// アクセスミューテクスの解放
				if (this.MethodBlock != null) 
					this.MethodBlock.ReleaseMutex();
			}
			return true;
		}

		/// <summary>
		/// 指定日数より古いレポートファイルの消去と
		/// ログ情報のレポートファイルへの書き込みのメソッド
		/// </summary>
		public bool DetailLogOut(string TaskName,string EventID,string LogMessage,
			string ReportMessage,LogType OutType)
		{
			MLWReportClass.EventType	ReportEventType;

			// アクセスミューテクスのロック
			if (this.MethodBlock != null) 
			{
				if( this.MethodBlock.WaitOne(60*1000, false) == false )	return true;
			}
			
			try 
			{
				// レポートの保存日数チェック
				DirectoryInfo DirInfo = new DirectoryInfo(ReportOutPath);
				// レポートファイルを取得
				FileInfo[] fi = DirInfo.GetFiles("*.dat");
					
				// 現在の日時
				DateTime SaveOutDate = DateTime.Now;
				foreach(FileInfo tmpFile in fi)
				{
					// Takes the text after the last underscore, or the whole name if there is
					// none, then strips the extension; the rest is expected to be an eight-digit
					// yyyyMMdd date.
					string tmpString = tmpFile.Name.Substring(tmpFile.Name.LastIndexOf('_') + 1);
					// 拡張子を除く
					tmpString = Path.GetFileNameWithoutExtension(tmpString);
							
					// The cutoff is now minus ReportSaveDateMax days, formatted below in the same
					// yyyyMMdd form.
					DateTime tmpOutDate = SaveOutDate.AddDays(Convert.ToDouble(ReportSaveDateMax * -1));

					string OutDateString;
					OutDateString =  string.Format("{0:0000}{1:00}{2:00}",
						tmpOutDate.Year,
						tmpOutDate.Month,
						tmpOutDate.Day);
	
					// As fixed-width yyyyMMdd numbers, integer order matches date order. A
					// non-numeric suffix throws here, and the catch turns that into a false result
					// before any report or log is written.
					int DateString = Convert.ToInt32(tmpString,10);
					// The strict comparison below keeps a file dated exactly on the cutoff day.
					int OutDate = Convert.ToInt32(OutDateString,10);
					// 指定日以前のレポートファイルがあれば削除
					if (DateString < OutDate)
					{
						File.Delete(tmpFile.FullName);
					}
				}

				// The report is written before the log row so that the row can carry the file name
				// and index returned by WriteReport.
				ReportInfo = new MLWReportClass(ReportOutPath);

				ReportEventType = MLWReportClass.EventType.N;
				switch (OutType)
				{
					case LogType.Normal :
						ReportEventType = MLWReportClass.EventType.N;
						break;
					case LogType.Warning :
						ReportEventType = MLWReportClass.EventType.W;
						break;
					case LogType.Error :
						ReportEventType = MLWReportClass.EventType.E;
						break;
				}

				// レポートファイル保存
				if(ReportInfo.WriteReport( TaskName,EventID,ReportEventType,ReportMessage,
											out ReportFileName,out ReportIndex) == false)
				{
					LastError = ReportInfo.GetLastErrorMessage();
					return false;
				}

				// The log part follows the same read, append and write sequence as LogOut, but it
				// stores LogMessage rather than ReportMessage.
				MLWLogManagerDataSet LogMgrData = new MLWLogManagerDataSet();
				Process CurrentProcess = Process.GetCurrentProcess();
			
				if(ReadLogData(ref LogMgrData) == false)	return false;

				LogMgrData.MLWLogTable.AddMLWLogTableRow(System.DateTime.Now,Convert.ToSByte(OutType),
					CurrentProcess.Id,LogMessage,TaskName,
					EventID,ReportFileName,ReportIndex);

				if(WriteLogData(ref LogMgrData) == false)	return false;
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			finally 
			{
				// アクセスミューテクスの解放
				if (this.MethodBlock != null) 
					this.MethodBlock.ReleaseMutex();
			}
			
			return true;
		}

		/// <summary>
		/// ログ情報を取得
		/// </summary>
		public MLWLogManagerDataSet GetLogDataSet()
		{
			// アクセスミューテクスのロック
			if (this.MethodBlock != null) 
			{
				// A timeout yields null without setting LastError, so GetLastErrorMessage may
				// still show an older message.
				if( this.MethodBlock.WaitOne(60*1000, false) == false )	return null;
			}
			
			MLWLogManagerDataSet LogMgrData = new MLWLogManagerDataSet();

			try 
			{
				if(ReadLogData(ref LogMgrData) == false)
				{
					LogMgrData = null;
					return null;	
				}
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				LogMgrData = null;
				return null;
			}
			finally 
			{
				// アクセスミューテクスの解放
				if (this.MethodBlock != null) 
					this.MethodBlock.ReleaseMutex();
			}

			// When no log file exists yet, this is an empty data set rather than null.
			return LogMgrData;
		}

		/// <summary>
		/// レポート情報を欲しいレポートすべてを取得してくる
		/// </summary>
		public MLWLogManagerDataSet GetReportDataSet(string ReportFileName,long ReportIndex)
		{
			// アクセスミューテクスのロック
			if (this.MethodBlock != null) 
			{
				if( this.MethodBlock.WaitOne(60*1000, false) == false )	return null;
			}
			
			// The report file is looked up under ReportOutPath, and a missing file gives an empty
			// report table rather than null.
			MLWLogManagerDataSet LogMgrData = new MLWLogManagerDataSet();
			
			try 
			{
				// レポート情報の取り込み
				if(ReadReportData(this.ReportOutPath + "\\" + ReportFileName,
								   ReportIndex,ref LogMgrData) == false)	
				{
					LogMgrData = null;
					return null;
				}

			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				LogMgrData = null;
				return null;
			}
			finally 
			{
				// アクセスミューテクスの解放
				if (this.MethodBlock != null) 
					this.MethodBlock.ReleaseMutex();
			}
			return LogMgrData;
		}

		#region 最終エラーメッセージの取得
		/// <summary>
		/// 最終エラーメッセージを取得する
		/// </summary>
		public string GetLastErrorMessage()
		{
			return LastError;
		}
		#endregion

		/// <summary>
		/// ログ情報を読み込むメソッド
		/// </summary>
		private bool ReadLogData(ref MLWLogManagerDataSet LogMgrData)
		{
			// ログファイルがない場合は、新規とする
			if(File.Exists(logOutPath + @"\" + logFileName) == false)	return true;

			// ReadXml loads the file into the data set passed in, which each caller creates empty
			// just before this call.
			try 
			{
				// ファイルからのデータ読み込み
				LogMgrData.ReadXml(logOutPath + @"\" + logFileName);
			}
			catch(Exception ex)
			{
				LastError =  ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// ログ情報を保存するメソッド
		/// </summary>
		private bool WriteLogData(ref MLWLogManagerDataSet LogMgrData)
		{
			// Rows are removed from the front, the oldest in file order, while the count exceeds
			// logLineMax. With a limit of 500 and 501 rows after an append, one row is dropped
			// before the table is written back.
			try
			{
				// 所定のレコード数を超えたログ情報を削除
				// 古い情報から削除
				while(LogMgrData.MLWLogTable.Rows.Count > logLineMax)
					LogMgrData.MLWLogTable.Rows[0].Delete();

				//ファイルへのデータ書き込み
				LogMgrData.WriteXml(logOutPath + @"\" + logFileName);
			}
			catch(Exception ex)
			{
				LastError  = ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// レポート情報を読み込むメソッド
		/// </summary>
		private bool ReadReportData(string ReportFileName,long ReportIndex,ref MLWLogManagerDataSet LogMgrData)
		{
			string RegionDateTimeString = string.Empty;
			string TaskNameString = string.Empty;
			string EventIDString = string.Empty;
			string EventTypeString = string.Empty;
			string ReportDataString = string.Empty;
			string OriginalClass = string.Empty;
			string InfomationString = string.Empty;

			// Reads the single record at ReportIndex and adds it as one row of MLWReportTable.
			ReportInfo = new MLWReportClass(ReportOutPath);

			try
			{
				// レポートファイルがない場合は、無視 
				if(File.Exists(ReportFileName) == false)	return true;
				if(ReportInfo.ReadReport(ReportFileName,ReportIndex,out RegionDateTimeString,
											out TaskNameString,out EventIDString,out EventTypeString,
											out ReportDataString,out OriginalClass,
											out InfomationString) == false)	
				{
					LastError = ReportInfo.GetLastErrorMessage();
					return false;
				}

				LogMgrData.MLWReportTable.AddMLWReportTableRow(RegionDateTimeString,TaskNameString,EventIDString,
																EventTypeString,ReportDataString,OriginalClass,
																InfomationString);
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}

			return true;
		}
		#region ミューテックス制御
		/// <summary>
		/// アクセスミューテクスのロック
		/// </summary>
		private void WaitOneMutex()
		{
			// アクセスミューテクスのロック
			if (this.MethodBlock != null)
				this.MethodBlock.WaitOne();
		}

		/// <summary>
		/// アクセスミューテクスの解放
		/// </summary>
		private void ReleaseMutex()
		{
			// アクセスミューテクスの解放
			if (this.MethodBlock != null)
				this.MethodBlock.ReleaseMutex();
		}
		#endregion
	}
}
