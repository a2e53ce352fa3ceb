/*
 * Manages the single MJSDBSetting row. GetParam reads the store, defaults a null AutoAdd to true
 * on the first row and exposes that row through Row. When bCreateInstance is set and no row
 * exists, it adds a row with AutoAdd true, writes it and reloads. SetParam writes the cache back
 * after edits made through Row. Only the flag constructor exists, so the install path always comes
 * from MLWBaseInfoClass.
 */
using System;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalMDClass.
	/// </summary>
	public class MLWFundamentalMDClass: MLWFundamentalBaseClass
	{
		private MLWMJSDBSettingClass db;
		private MLWDataBaseSet mdbs;
		private MLWDataBaseSet.MJSDBSettingRow mdRow;
		
		private bool bCreateInstance;

		public MLWDataBaseSet.MJSDBSettingRow Row
		{
			get{ return mdRow; }
			set{ mdRow = value; }
		}

		public MLWFundamentalMDClass(bool bCreateInstance)
		{
			this.bCreateInstance = bCreateInstance;

			db = new MLWMJSDBSettingClass();

			InitSetting(db, ref mdbs);
			if(ErrorCode == 0)
			{
				GetParam();
			}
		}
		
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
			if(mdbs != null && mdbs.MJSDBSetting.Rows.Count > 0)
			{
				Row = (MLWDataBaseSet.MJSDBSettingRow)mdbs.MJSDBSetting.Rows[0];

				if(Row.IsAutoAddNull()) Row.AutoAdd = true;

				SetErrorCode(0);
				return true;
			}
			
			
			if(bCreateInstance == true)
			{
				mdbs.MJSDBSetting.AddMJSDBSettingRow(true);
				if(!db.WriteDataBase())
				{
					SetErrorCode(-9997);
					return false;
				}

				// Here the reload's return value decides success rather than ErrorCode; a failed
				// reload ends with -9999.
				if(GetParam())
				{
					return true;
				}
			}

			SetErrorCode(-9999);
			return false;
		}

		public override bool SetParam()
		{
			if(mdbs == null)
			{
				SetErrorCode(-9999);
				return false;
			}

			if(mdbs.MJSDBSetting.Rows.Count <= 0)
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
