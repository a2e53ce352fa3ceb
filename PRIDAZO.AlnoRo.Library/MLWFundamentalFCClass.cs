/*
 * Manages the single FCSetting row the same way as the environment settings. GetParam reads the
 * store, turns null string columns on the first row into empty strings and exposes that row
 * through Row. When no row exists and creation is allowed, it instead adds an all-empty row,
 * writes it and calls itself to load it. SetParam writes the cache back after edits made through
 * Row.
 */
using System;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalFCClass.
	/// </summary>
	public class MLWFundamentalFCClass: MLWFundamentalBaseClass
	{
		private MLWFCSettingClass db;
		private MLWDataBaseSet mdbs;
		private MLWDataBaseSet.FCSettingRow fcRow;
		private bool bCreateInstance;

		public MLWDataBaseSet.FCSettingRow Row
		{
			get{ return fcRow; }
			set{ fcRow = value; }
		}

		public MLWFundamentalFCClass(bool bCreateInstance)
		{
			this.bCreateInstance = bCreateInstance;

			db = new MLWFCSettingClass();

			InitSetting(db, ref mdbs);
			if(ErrorCode == 0)
			{
				GetParam();
			}
		}

		public MLWFundamentalFCClass(string installPath)
		{
			bCreateInstance = true;

			db = new MLWFCSettingClass();

			InitSetting(installPath, db, ref mdbs);
			if (ErrorCode == 0)
			{
				GetParam();
			}
		}

		/// <summary>
		/// A failed read returns false and sets a nonzero ErrorCode.
		/// </summary>
		public override bool GetParam()
		{
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return false;
			}

			if(mdbs != null)
			{
				mdbs.Clear();
				mdbs = null;
			}

			mdbs = db.GetDataSetCache();
			// Only the first row is used; the defaults are set in memory and not written here.
			if(mdbs != null && mdbs.FCSetting.Rows.Count > 0)
			{
				Row = (MLWDataBaseSet.FCSettingRow)mdbs.FCSetting.Rows[0];
				
				if(Row.IsDomainFCNull()) Row.DomainFC = string.Empty;
				if(Row.IsCollectionFCNull()) Row.CollectionFC = string.Empty;
				if(Row.IsDavIdFCNull()) Row.DavIdFC = string.Empty;
				if(Row.IsDavPwdFCNull()) Row.DavPwdFC = string.Empty;
				if(Row.IsReportURLFCNull()) Row.ReportURLFC = string.Empty;

				SetErrorCode(0);
				return true;
			}


			if(bCreateInstance == true)
			{
				mdbs.FCSetting.AddFCSettingRow(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				if(!db.WriteDataBase())
				{
					SetErrorCode(-9997);
					return false;
				}

				// Success is judged by ErrorCode after the nested reload; a failed reload ends
				// with -9999.
				GetParam();
				if(ErrorCode == 0)
				{
					return true;
				}
			}

			SetErrorCode(-9999);
			return false;
		}

		/// <summary>
		/// Needs at least one loaded row; a successful write leaves ErrorCode unchanged.
		/// </summary>
		public override bool SetParam()
		{
			if(mdbs == null)
			{
				SetErrorCode(-9999);
				return false;
			}

			if(mdbs.FCSetting.Rows.Count <= 0)
			{
				SetErrorCode(-9999);
				return false;
			}

			if(!db.WriteDataBase())
			{
				SetErrorCode(-9997);
				return false;
			}

			return true;
		}
	}
}
