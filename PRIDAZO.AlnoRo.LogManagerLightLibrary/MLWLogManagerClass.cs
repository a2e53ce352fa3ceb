/*
 * Appends log records to an XML file that the full log manager also writes, without reading any
 * settings. Each ReportOut call takes a named mutex shared across processes, loads the whole file
 * into a DataSet with a fixed schema, adds one row, trims rows by age and by count from the oldest
 * end, and rewrites the file. SetReportLimit sets the limits used by later calls.
 */
using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Threading;

namespace PRIDAZO.AlnoRo.LogManagerLightLibrary
{
	/// <summary>
	/// 設定情報を使わない軽量ログ（サービス・認証処理用）
	/// </summary>
	public class MLWLogManagerClass
	{
		/// <summary>
		/// Many names share one value so callers written with different naming styles store the
		/// same three levels, plus DEBUG.
		/// </summary>
		public enum LogType:int
		{
			INFO = 0, INF = 0, TINFO = 0, NORMAL = 0, Standard = 0, LogTypeInformation = 0, enumLogType_Normal = 0,
			WARN = 1, LogTypeWarning = 1, enumLogType_Alert = 1,
			ERROR = 2, ERR = 2, ERROR_LOG = 2, LogTypeError = 2, enumLogType_Error = 2,
			DEBUG = 3
		}

		// ログファイルの最大記録件数
		public const int LogMaxCount = 1000;

		Mutex MethodBlock;
		// LogManagerLibrary の MLWLogManagerClass と同じファイルを書くため、同じ名前のミューテクスを使う
		string MethodBlockName = "_MLW_LogManagerClassAccessMethodBlock_Mtx_";

		string logFilePath;
		int logLineMax = LogMaxCount;
		/// <summary>
		/// Starts at 0, which turns the age trim off until SetReportLimit sets a positive value.
		/// </summary>
		int logSaveDays;

		// コンストラクタ
		public MLWLogManagerClass(string OutFolder) : this("MLWLog.xml", OutFolder)
		{
		}

		// コンストラクタ
		public MLWLogManagerClass(string LogFileName, string OutFolder)
		{
			logFilePath = Path.Combine(OutFolder, Path.GetFileName(LogFileName));
			// The path is part of the mutex name, so each file has its own lock; backslashes are
			// replaced because in a Windows mutex name they are reserved for the Global and Local
			// prefixes.
			MethodBlock = new Mutex(false, MethodBlockName + logFilePath.Replace('\\', '_'));
		}

		/// <summary>
		/// 記録件数と保存日数の上限を設定する
		/// </summary>
		public void SetReportLimit(int LineMax, int SaveDays)
		{
			logLineMax = LineMax;
			logSaveDays = SaveDays;
		}

		/// <summary>
		/// ログ情報をXMLファイルに保存する
		/// </summary>
		public bool ReportOut(string TaskName, string EventID, string OutMessage, LogType OutType)
		{
			// Waits up to 60 seconds for another writer; on timeout the record is dropped and
			// false returned without entering the try, so no release is attempted.
			if (MethodBlock.WaitOne(60 * 1000, false) == false) return false;
			try
			{
				DataSet LogData = CreateLogDataSet();
				// Rows load in file order, so row 0 is the oldest as long as every writer appends.
				if (File.Exists(logFilePath)) LogData.ReadXml(logFilePath);
				DataTable LogTable = LogData.Tables["MLWLogTable"];

				LogTable.Rows.Add(DateTime.Now, Convert.ToSByte(OutType), Process.GetCurrentProcess().Id,
					OutMessage, TaskName, EventID, string.Empty, 0L);

				// 保存日数を過ぎた記録と所定の件数を超えた記録を古い順に削除
				DateTime SaveOutDate = DateTime.Now.AddDays(-logSaveDays);
				// Stops at the first row inside the window, e.g. with 7 days only leading rows
				// older than now minus 7 days are removed.
				while (LogTable.Rows.Count > 0 && logSaveDays > 0 && (DateTime)LogTable.Rows[0]["MessageTime"] < SaveOutDate)
					LogTable.Rows.RemoveAt(0);
				// E.g. 1001 rows with a limit of 1000 removes the single oldest; a limit of 0 or
				// less empties the table, new row included.
				while (LogTable.Rows.Count > logLineMax)
					LogTable.Rows.RemoveAt(0);

				LogData.WriteXml(logFilePath);
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				MethodBlock.ReleaseMutex();
			}
			return true;
		}

		private DataSet CreateLogDataSet()
		{
			DataSet LogData = new DataSet("MLWLogManagerDataSet");
			DataTable LogTable = LogData.Tables.Add("MLWLogTable");
			LogTable.Columns.Add("MessageTime", typeof(DateTime));
			LogTable.Columns.Add("OutType", typeof(sbyte));
			LogTable.Columns.Add("ProcessID", typeof(int));
			LogTable.Columns.Add("OutMessage", typeof(string));
			LogTable.Columns.Add("TaskName", typeof(string));
			LogTable.Columns.Add("EventID", typeof(string));
			LogTable.Columns.Add("ReportFileName", typeof(string));
			LogTable.Columns.Add("ReportIndex", typeof(long));
			return LogData;
		}
	}
}
