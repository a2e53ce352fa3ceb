/*
 * Loads the single network-setting record through an MLWNetworkSettingClass, fills any empty
 * column with a default value and exposes the record through Row. Callers change Row and then call
 * SetParam, which writes through the same db object. The outcome of each step is reported both by
 * the bool return and by ErrorCode from the base class.
 */
using System;

using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	public class MLWFundamentalNSClass : MLWFundamentalBaseClass
	{
		// プロキシの使用 (NetworkSetting.Proxy)
		public enum UseProxy { NotUse, Use }

		/// <summary>
		/// Database helper shared by GetParam and SetParam. InitSetting receives it together with
		/// the cached dataset reference.
		/// </summary>
		private	MLWNetworkSettingClass			db;

		// 変更データ設定
		private	MLWDataBaseSet					mdbs;
		private	MLWDataBaseSet.NetworkSettingRow	nsRow;
		/// <summary>
		/// When true, GetParam inserts and writes a row of defaults if the table is empty. When
		/// false, an empty table is reported as MLW_DATA_NODATA.
		/// </summary>
		private	bool							bCreateInstance;

		public	MLWDataBaseSet.NetworkSettingRow	Row
		{
			get{return(this.nsRow);}
			set{this.nsRow = value;}
		}

		public MLWFundamentalNSClass(bool bCreateInstance)
		{
			this.bCreateInstance = bCreateInstance;

			// ネットワーク設定用
			this.db = new MLWNetworkSettingClass();
			this.InitSetting(this.db, ref this.mdbs);

			// GetParam runs only if InitSetting left ErrorCode at RETURN_OK, so after a failed
			// initialisation Row stays null.
			if (this.ErrorCode == MLWDefineClass.RETURN_OK)
				this.GetParam();
		}
		/// <summary>
		/// Unlike the bool constructor, this one always allows a default row to be created.
		/// </summary>
		public MLWFundamentalNSClass(string installPath)
		{
			this.bCreateInstance = true;

			// ネットワーク設定用
			this.db = new MLWNetworkSettingClass();
			this.InitSetting(installPath, this.db, ref this.mdbs);

			if (this.ErrorCode == MLWDefineClass.RETURN_OK)
				this.GetParam();
		}
		// ネットワーク情報取得
		public override bool GetParam()
		{
			// The database is read again before the cache is replaced, so each call reflects the
			// stored state rather than earlier in-memory edits.
			if (!this.db.ReadDataBase())
			{
				// データベースの読み込みに失敗
				this.SetErrorCode(MLWDefineClass.MLW_DATABASE_READ_ERROR);
				return false;
			}

			// ベース情報取得
			if (this.mdbs != null)
			{
				// The old dataset is cleared before the reference is dropped, so rows taken from
				// it earlier are left empty.
				this.mdbs.Clear();
				this.mdbs = null;
			}
			this.mdbs = this.db.GetDataSetCache();

			// Only the first row is used. Any further rows are ignored.
			if (this.mdbs != null && this.mdbs.NetworkSetting.Rows.Count > 0)
			{
				// ベース情報設定
				this.Row = (MLWDataBaseSet.NetworkSettingRow)(this.mdbs.NetworkSetting.Rows[0]);

				// 未設定の場合にデフォルト値に設定する
				if (this.Row.IsSSLNull())
					this.Row.SSL = Convert.ToSByte(MLWDefineClass.NS_SSL.SSL);

				if (this.Row.IsHostNull())
					this.Row.Host = string.Empty;

				if (this.Row.IsPortNull())
					this.Row.Port = 0;

				if (this.Row.IsProxyNull())
					this.Row.Proxy = Convert.ToSByte(MLWDefineClass.NS_PROXY.NonExist);

				if (this.Row.IsTimeOutNull())
					this.Row.TimeOut = Convert.ToDecimal(MLWDefineClass.NS_TIMEOUT.Standard);

				if (this.Row.IsRetryNull())
					this.Row.Retry = Convert.ToInt32(MLWDefineClass.NS_RETRY.Standard);

				if (this.Row.IsIntervalNull())
					this.Row.Interval = Convert.ToDecimal(MLWDefineClass.NS_INTERVAL.Standard);

				if (this.Row.IsEncryptionNull())
					this.Row.Encryption = Convert.ToBoolean(MLWDefineClass.NS_ENCRYPTON.NonExist);

				if (this.Row.IsSplitNull())
					this.Row.Split = new decimal(10240);

				if (this.Row.IsCommitNull())
					this.Row.Commit = new decimal(50);

				if (this.Row.IsGUIRetryNull())
					this.Row.GUIRetry = 1;

				if(this.Row.IsProxyUserNameNull())
					this.Row.ProxyUserName = string.Empty;

				if(this.Row.IsProxyPasswordNull())
					this.Row.ProxyPassword = string.Empty;

				// データ読み取りＯＫ
				this.SetErrorCode(MLWDefineClass.RETURN_OK);
				return true;
			}
			else
			{
				// The inserted values match the per-column defaults above, so a newly created
				// record looks the same as one read with every column null.
				if (this.bCreateInstance)
				{
					this.mdbs.NetworkSetting.AddNetworkSettingRow(
						Convert.ToSByte(MLWDefineClass.NS_SSL.SSL),
						string.Empty,
						0,
						Convert.ToSByte(MLWDefineClass.NS_PROXY.NonExist),
						Convert.ToDecimal(MLWDefineClass.NS_TIMEOUT.Standard),
						Convert.ToInt32(MLWDefineClass.NS_RETRY.Standard),
						Convert.ToDecimal(MLWDefineClass.NS_INTERVAL.Standard),
						new decimal(10240),
						false,
						new decimal(50),
						1,
						string.Empty,
						string.Empty);

					// データベースに書き込む
					if(!this.db.WriteDataBase())
					{
						this.SetErrorCode(MLWDefineClass.MLW_DATABASE_WRITE_ERROR);
						return false;
					}

					// GetParam calls itself to reload the row that was just written. If that
					// reload does not leave RETURN_OK, the error code below replaces the one it
					// set.
					this.GetParam();
					if (this.ErrorCode == MLWDefineClass.RETURN_OK)
						return true;
				}
				// 指定したデータがありません
				this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
				return false;
			}
		}
		// ネットワーク情報設定
		public override bool SetParam()
		{
			// The checks require that GetParam has loaded at least one row, so that there is
			// something to write.
			if (this.mdbs == null)
			{
				// 指定したデータがありません
				this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
				return false;
			}

			if (this.mdbs.NetworkSetting.Rows.Count <= 0)
			{
				// 指定したデータがありません
				this.SetErrorCode(MLWDefineClass.MLW_DATA_NODATA);
				return false;
			}
				
			// データベースに書き込む
			if(!this.db.WriteDataBase())
			{
				this.SetErrorCode(MLWDefineClass.MLW_DATABASE_WRITE_ERROR);
				return false;
			}

			return true;
		}
	}
}
