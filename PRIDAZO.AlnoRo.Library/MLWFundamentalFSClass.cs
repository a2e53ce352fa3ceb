/*
 * Reads and rewrites the list of file filters kept in the FilterSetting table. GetParams returns
 * the rows as FilterSetting structs sorted by type and ID. SetParams and WriteDataBaseSet reset
 * the cached data and merge in a replacement before writing, so the store ends up holding only
 * what was passed in. The two Initialize methods read the current list, drop every entry of one
 * mode, append a fixed set for that mode and save through SetParams.
 */
using System;
using System.Collections;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalFSClass.
	/// </summary>
	public class MLWFundamentalFSClass: MLWFundamentalBaseClass
	{
		private MLWFilterSettingClass db;
		private MLWDataBaseSet mdbs;

		/// <summary>
		/// Modes are stored as their int values, and aliases share a value: RegularExp, Extension
		/// and FullPath are 0, 1 and 2. FilterOut follows the alias NoFilterPath, so it is 3.
		/// </summary>
		public enum FilterMode
		{
			RegularExp,
			Extension,
			FullPath,
			REGEXP = RegularExp, RegExpMode = RegularExp, NoFilterRegexp = RegularExp,
			EXT = Extension, WILD = Extension, NoFilterExt = Extension,
			ABS = FullPath, Path = FullPath, FilePathOnly = FullPath, NoFilterPath = FullPath,
			FilterOut,
		};
		
		/// <summary>
		/// Values: NoFilter 0, File 1, Folder and DIRECTORY 2, Partial 3, Path 4.
		/// </summary>
		public enum FilterType
		{
			NoFilter,
			File,
			Folder,
			DIRECTORY = Folder,
			Partial,
			Path,
		};

		public struct FilterSetting
		{
			public bool bCheckFilter;
			public string sFilter;
			public FilterMode nMode;
			public decimal nID;
			public FilterType nType;
			public string sComment;
		}

		public MLWFundamentalFSClass()
		{
			db = new MLWFilterSettingClass();

			InitSetting(db, ref mdbs);
			SetErrorCode(0);
		}

		public MLWFundamentalFSClass(string installPath)
		{
			db = new MLWFilterSettingClass();

			InitSetting(installPath, db, ref mdbs);
			SetErrorCode(0);
		}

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
				// An empty filter selects all rows, ordered by Type then ID.
				System.Data.DataRow[] sortDataRows = mdbs.FilterSetting.Select("","Type ASC, ID ASC");
				foreach(System.Data.DataRow dr in sortDataRows)
				{
					MLWDataBaseSet.FilterSettingRow fsRow = (MLWDataBaseSet.FilterSettingRow)dr;

					FilterSetting fs = new FilterSetting();

					fs.bCheckFilter = false;
					fs.sFilter = string.Empty;
					// These defaults are used when the Check, Filter or Mode column is null.
					fs.nMode = FilterMode.Extension;

					if(!fsRow.IsCheckNull())
					{
						fs.bCheckFilter = fsRow.Check;
					}
					if(!fsRow.IsFilterNull())
					{
						fs.sFilter = fsRow.Filter;
					}
					if(!fsRow.IsModeNull())
					{
						fs.nMode = (FilterMode) fsRow.Mode;
					}
					fs.nID = fsRow.ID;
					if(!fsRow.IsTypeNull())
					{
						fs.nType = (FilterType)fsRow.Type;
					}
					else
					{
						fs.nType = FilterType.NoFilter;
					}

					fs.sComment = string.IsNullOrEmpty( fsRow.Comment ) ? "" : fsRow.Comment;

					dataArray.Add(fs);
				}

				SetErrorCode(0);
				return true;
			}

			SetErrorCode(-9999);
			return false;
		}

		/// <summary>
		/// Returns the freshly read cache. It returns null with -9998 on a failed read, or with
		/// -9999 when no cache is available.
		/// </summary>
		public MLWDataBaseSet GetDataBaseSet()
		{
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return null;
			}

			if(mdbs != null)
			{
				mdbs.Clear();
				mdbs = null;
			}

			mdbs = db.GetDataSetCache();
			if(mdbs != null)
			{
				SetErrorCode(0);
				return mdbs;
			}

			SetErrorCode(-9999);
			return mdbs;
		}

		public override bool SetParams(ArrayList dataArray)
		{
			MLWDataBaseSet newSet = new MLWDataBaseSet();

			for( int i = 0; i < dataArray.Count; i++)
			{
				FilterSetting fs = (FilterSetting) dataArray[i];

				// nID is not passed, so the stored IDs are not taken from the structs; the Type
				// column receives the nType value.
				newSet.FilterSetting.AddFilterSettingRow(fs.sFilter, fs.bCheckFilter, (int)fs.nMode,(int)fs.nType, fs.sComment);
			}

			mdbs = db.GetDataSetCache();
			if(mdbs != null)
			{
				// Reset empties the cached set before the merge, so rows left out of dataArray are
				// removed from the store on write. When no cache exists, the write is still
				// attempted.
				mdbs.Reset();
				mdbs.Merge(newSet);
			}

			if(!db.WriteDataBase())
			{
				SetErrorCode(-9997);
				return false;
			}
			
			SetErrorCode(0);
			
			return true;
		}

		public bool WriteDataBaseSet(MLWDataBaseSet writeData)
		{
			bool ret = false;

			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return ret;
			}

			if(mdbs != null)
			{
				mdbs.Clear();
				mdbs = null;
			}

			mdbs = db.GetDataSetCache();
			if(mdbs != null)
			{
				mdbs.Reset();
				mdbs.Merge(writeData);
				ret = db.WriteDataBase();
				// A failed write returns false but leaves ErrorCode unchanged.
				if(ret) SetErrorCode(0);
				return ret;
			}

			SetErrorCode(-9999);
			return ret;
		}

		public bool InitializeSetting()
		{
			ArrayList dataArray = new ArrayList();
			string[] fileName = new string[3]{"bpl","dll","exe"};

			if(!GetParams(ref dataArray)) return false;

			// Walks backward so RemoveAt does not skip the entry that slides into a removed slot.
			// For example, three regular-expression entries and five extension entries become
			// those three plus the three listed extensions.
			for(int i = dataArray.Count - 1; i >= 0; --i)
			{
				if(((FilterSetting)dataArray[i]).nMode == FilterMode.Extension)
				{
					dataArray.RemoveAt(i);
				}
			}

			for(int i = 0; i < fileName.Length; i++)
			{
				FilterSetting fs = new FilterSetting();

				fs.nID = i;
				fs.bCheckFilter = false;
				fs.sFilter = fileName[i];
				fs.nMode = FilterMode.Extension;
				fs.sComment = "";

				dataArray.Add(fs);
			}

			return SetParams(dataArray);
		}

		/// <summary>
		/// 正規表現初期値セット
		/// </summary>
		/// <returns></returns>
		public bool InitializeRegularExpSetting()
		{
			ArrayList dataArray = new ArrayList();

			// fileName and comment are paired by index and must stay the same length, since
			// comment[i] is read for each fileName entry.
			string[] fileName = new string[]{
												@"MJSNXAC\\DATA[0-9]{4}\\TMP\\\d*[.]slg",
												@"MJSNXAC\\DATACTL\\TMP\\\d*[.]slg"
											};

			string[] comment = new string[]{
											"ACELINK NX-Pro：バックアップ不要なデータベースログファイル",
											"ACELINK NX-Pro：バックアップ不要なデータベースログファイル"
											};

			if(!GetParams(ref dataArray)) return false;

			for(int i = dataArray.Count - 1; i >= 0; --i)
			{
				if(((FilterSetting)dataArray[i]).nMode == FilterMode.RegularExp)
				{
					dataArray.RemoveAt(i);
				}
			}

			for(int i = 0; i < fileName.Length; i++)
			{
				FilterSetting fs = new FilterSetting();

				fs.nID = i;
				fs.bCheckFilter = false;
				fs.sFilter = fileName[i];
				fs.nMode = FilterMode.RegularExp;
				fs.sComment = comment[i];

				dataArray.Add(fs);
			}

			return SetParams(dataArray);
		}
	};
}
