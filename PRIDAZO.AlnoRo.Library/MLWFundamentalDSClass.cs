/*
 * Exposes the backup folders stored in the DirectorySetting table as a list of DirectorySetting
 * structs. GetParams re-reads the store and converts each row. SetParams checks the whole list,
 * then replaces every stored row with it. Both constructors reset ErrorCode to 0 after
 * InitSetting, so a failed load at construction does not show in ErrorCode.
 */
using System;
using System.Collections;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalDSClass.
	/// </summary>
	public class MLWFundamentalDSClass: MLWFundamentalBaseClass
	{
		private MLWDirectorySettingClass db;
		private MLWDataBaseSet mdbs;

		public MLWFundamentalDSClass()
		{
			db = new MLWDirectorySettingClass();

			InitSetting(db, ref mdbs);
			SetErrorCode(0);
		}

		public MLWFundamentalDSClass(string installPath)
		{
			db = new MLWDirectorySettingClass();

			InitSetting(installPath, db, ref mdbs);
			SetErrorCode(0);
		}

		/// <summary>
		/// On a read failure the caller's list is left as it was. Otherwise the caller gets a new
		/// list with one entry per row, in table order, with a null BackupPath turned into an empty
		/// string.
		/// </summary>
		public override bool GetParams(ref ArrayList dataArray)
		{
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return false;
			}

			dataArray = new ArrayList();

			if(mdbs != null)
			{
				mdbs.Clear();
				mdbs = null;
			}

			mdbs = db.GetDataSetCache();
			if(mdbs != null)
			{
				for(int i = 0 ;i < mdbs.DirectorySetting.Rows.Count; i++)
				{
					MLWDataBaseSet.DirectorySettingRow dRow = (MLWDataBaseSet.DirectorySettingRow)mdbs.DirectorySetting.Rows[i];

					DirectorySetting dir = new DirectorySetting();

					dir.BackupPath = string.Empty;

					if(!dRow.IsBackupPathNull()) dir.BackupPath = dRow.BackupPath;

					dataArray.Add(dir);
				}

				SetErrorCode(0);
				return true;
			}

			SetErrorCode(-9999);
			return false;
		}

		/// <summary>
		/// Rejects the call with -9999 if any path is empty; otherwise clears every stored folder
		/// and writes that out before adding the new ones, so a failed write leaves the store empty.
		/// </summary>
		public override bool SetParams(ArrayList dataArray)
		{
			for(int i = 0; i < dataArray.Count; i++)
			{
				if( ((DirectorySetting) dataArray[i]).BackupPath.Equals( string.Empty ) )
				{
					SetErrorCode(-9999);
					return false;
				}
			}

			mdbs = db.GetDataSetCache();

			// Select() returns an array snapshot of all rows, so removing them one by one does not
			// shift the indexes this loop walks.
			System.Data.DataRow[] deleteRows = mdbs.DirectorySetting.Select();

			for(int i = 0; i < deleteRows.Length; i++)
			{
				mdbs.DirectorySetting.RemoveDirectorySettingRow((MLWDataBaseSet.DirectorySettingRow)deleteRows[i]);
			}
			db.WriteDataBase();
			db.ReadDataBase();
			mdbs = db.GetDataSetCache();

			for(int i = 0; i < dataArray.Count; i++)
			{
				DirectorySetting dir = (DirectorySetting) dataArray[i];

				if( !dir.BackupPath.Equals( string.Empty ) )
				{
					mdbs.DirectorySetting.AddDirectorySettingRow(dir.BackupPath);
				}
				else
				{
					SetErrorCode(-9999);
					return false;
				}
			}

			// -9997 marks a failed final write after the new rows were added.
			if(!db.WriteDataBase())
			{
				SetErrorCode(-9997);
				return false;
			}

			SetErrorCode(0);
			return true;
		}

		public struct DirectorySetting
		{
			public string BackupPath;
		};

	}
}
