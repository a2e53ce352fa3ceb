/*
 * Reads and writes the schedule table through an MLWScheduleSettingClass. GetParams reloads the
 * cached dataset from the database and returns its schedule rows in an ArrayList, setting ExecType
 * to "none" on any row where it is null. SetParams replaces the table's rows with a caller's list
 * and writes them back, so it relies on the dataset loaded earlier. Both report the result through
 * the bool return and ErrorCode.
 */
using System;
using System.Collections;

using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	public class MLWFundamentalSSClass : MLWFundamentalBaseClass
	{

		// スケジュール情報構造体
		public struct ScheduleSetting
		{
			/// <summary>
			/// The flag array is sized to 12 by InitScheduleSetting so that it holds one entry per
			/// month. The weekday decoding uses only the first 7 entries.
			/// </summary>
			public	decimal			ScheduleID;
			public	int				ScheduleType;
			public	string			ScheduleComment;
			public	DateTime		ScheduleStartDateTime;
			public	decimal			ScheduleInterval;
			public	bool[]			ScheduleFlg;
		}

		private	MLWScheduleSettingClass			db;

		// 変更データ設定
		private	MLWDataBaseSet					mdbs;

		// スケジュールの初期化
		public	void InitScheduleSetting(ref ScheduleSetting sc)
		{
			sc.ScheduleID = -1;
			sc.ScheduleType = -1;
			sc.ScheduleComment = string.Empty;
			sc.ScheduleInterval = 0;
			sc.ScheduleStartDateTime = DateTime.Now;
			sc.ScheduleFlg = new bool[12];
		}

		public MLWFundamentalSSClass()
		{
			// スケジュール情報用
			this.db = new MLWScheduleSettingClass();
			this.InitSetting(this.db, ref this.mdbs);

			// RETURN_OK is set unconditionally, replacing whatever InitSetting may have reported.
			this.SetErrorCode(MLWDefineClass.RETURN_OK);
		}
		public MLWFundamentalSSClass(string installPath)
		{
			// スケジュール情報用
			this.db = new MLWScheduleSettingClass();
			this.InitSetting(installPath, this.db, ref this.mdbs);

			this.SetErrorCode(MLWDefineClass.RETURN_OK);
		}

		// スケジュール情報取得
		public override bool GetParams(ref ArrayList dataArray)
		{
			if (!this.db.ReadDataBase())
			{
				// データベースの読み込みに失敗
				this.SetErrorCode(MLWDefineClass.MLW_DATABASE_READ_ERROR);
				return false;
			}

			// A new list is created only after a successful read, so a read failure leaves the
			// caller's list untouched.
			dataArray = new ArrayList();

			// ベース情報取得
			if (this.mdbs != null)
			{
				this.mdbs.Clear();
				this.mdbs = null;
			}
			this.mdbs = this.db.GetDataSetCache();

			if (this.mdbs != null)
			{
				for(int i = 0; i < this.mdbs.ScheduleSetting.Rows.Count; i++)
				{
					MLWDataBaseSet.ScheduleSettingRow	mssr = (MLWDataBaseSet.ScheduleSettingRow)(this.mdbs.ScheduleSetting.Rows[i]);

					// スケジュール情報設定
					ScheduleSetting	ss = new ScheduleSetting();
					InitScheduleSetting(ref ss);

					// Combines the date part of ExecDay with the time part of ExecTime. The value
					// is then replaced by ExecDate a few lines below.
					DateTime d = new DateTime(
						mssr.ExecDay.Year,
						mssr.ExecDay.Month,
						mssr.ExecDay.Day,
						mssr.ExecTime.Hour,
						mssr.ExecTime.Minute,
						mssr.ExecTime.Second,
						mssr.ExecTime.Millisecond);

					ss.ScheduleStartDateTime = d;

					// 未設定の場合にデフォルトに設定する
					if (mssr.IsExecTypeNull())
						mssr.ExecType = Convert.ToSByte(MLWDefineClass.SS_INTERVAL_NONE);

					ss.ScheduleID = mssr.ID;
					ss.ScheduleType = mssr.ExecType;
					ss.ScheduleComment = mssr.Comment;
					ss.ScheduleStartDateTime = mssr.ExecDate;
					ss.ScheduleInterval = mssr.ExecSepValue;

					switch(mssr.ExecType)
					{
							// 分単位
						case MLWDefineClass.SS_INTERVAL_MINUTE:
							ss.ScheduleInterval = mssr.ExecSeparate;
							break;
							// 曜日
						case MLWDefineClass.SS_INTERVAL_WEEK:
							decimal weekFlg = mssr.ExecWeek;
							// Walks the mask from its lowest bit, filling flags from index 6 down.
							// For example, ExecWeek = 5 (binary 101) sets index 6 at j=0 and index
							// 4 at j=2.
							for(int j = 0; j < 7; j++)
							{
								if (weekFlg % 2 == 1)
									ss.ScheduleFlg[6 - j] = true;

								weekFlg = (decimal)(Convert.ToUInt16(weekFlg) >> 1);
							}
							break;
							// 月
						case MLWDefineClass.SS_INTERVAL_MONTH:
							decimal monthFlg = mssr.ExecMonth;
							for(int j = 0; j < 12; j++)
							{
								if (monthFlg % 2 == 1)
									ss.ScheduleFlg[11 - j] = true;

								monthFlg = (decimal)(Convert.ToUInt16(monthFlg) >> 1);
							}
							break;
						case MLWDefineClass.SS_INTERVAL_NONE:
							break;
					}
					// The list receives the row object itself, including any ExecType default
					// assigned above.
					dataArray.Add(mssr);
				}
				// データ読み取りＯＫ
				this.SetErrorCode(MLWDefineClass.RETURN_OK);
				return true;
			}
			// 指定したデータがありません
			this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
			return false;
		}
		// スケジュール情報設定
		public override bool SetParams(ArrayList dataArray)
		{
			// 一旦D削除
			this.mdbs.ScheduleSetting.Clear();

			if (dataArray.Count <= 0)
			{
				// 指定したデータがありません
				this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
				return false;
			}

			for(int i = 0; i < dataArray.Count; i++)
			{
				MLWDataBaseSet.ScheduleSettingRow	schRow = (MLWDataBaseSet.ScheduleSettingRow)dataArray[i];
				// Any entry with type "none" stops the loop at once, and that entry and all later
				// ones are not added.
				if (schRow.ExecType != MLWDefineClass.SS_INTERVAL_NONE)
					this.mdbs.ScheduleSetting.AddScheduleSettingRow(schRow);
				else
				{
					// 指定したデータがありません
					this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
					return false;
				}
			}

			// データベースに書き込む
			if(!this.db.WriteDataBase())
			{
				this.SetErrorCode(MLWDefineClass.MLW_DATABASE_WRITE_ERROR);
				return false;
			}

			this.SetErrorCode(MLWDefineClass.RETURN_OK);
			return true;
		}
	}
}
