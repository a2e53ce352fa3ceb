/*
 * Gives each settings class a shared setup and error-code pattern. InitSetting points a
 * data-access object at an install folder and reads the stored data. On success it puts a new
 * MLWDataBaseSet, merged from that object's cache, into the caller's ref argument. Failures are
 * not thrown: each one sets a negative code that callers read back through ErrorCode.
 */
using System.Collections;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using System.IO;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalBaseClass.
	/// </summary>
	/// 
	public class MLWFundamentalBaseClass
	{
		/// <summary>
		/// Starts at 0 and changes only through SetErrorCode.
		/// </summary>
		private int nErrorCode;
		public MLWFundamentalBaseClass()
		{
		}

		protected bool InitSetting(MLWDataBaseClass db, ref MLWDataBaseSet mdbs)
		{
			MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();

			db.SetInstallPath(baseInfo.InstallPath);
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return false;
			}

			mdbs = new MLWDataBaseSet();
			mdbs.Clear();
			mdbs.Merge(db.GetDataSetCache());
			return true;
		}

		/// <summary>
		/// -50 marks a missing install folder and is checked before any read is tried.
		/// </summary>
		protected bool InitSetting(string installPath, MLWDataBaseClass db, ref MLWDataBaseSet mdbs)
		{
			if(!Directory.Exists(installPath))
			{
				SetErrorCode(-50);
				return false;
			}

			db.SetInstallPath(installPath);
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return false;
			}

			mdbs = new MLWDataBaseSet();
			mdbs.Clear();
			mdbs.Merge(db.GetDataSetCache());
			return true;
		}

		public int ErrorCode { get{ return nErrorCode;} }

		protected void SetErrorCode(int error){ nErrorCode = error;}

		public virtual bool GetParam(){ return false;}

		public virtual bool SetParam(){ return false;}

		public virtual bool GetParams(ref ArrayList dataArray){ return false;}

		public virtual bool SetParams(ArrayList dataArray){ return false;}
	}
}
