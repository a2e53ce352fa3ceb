using System;
using System.IO;

namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// Base of the settings store: each subclass keeps one table of MLWDataBaseSet in its own file
	/// &lt;InstallPath&gt;/DataBase/&lt;Table&gt;.xml.
	/// </summary>
	public class MLWDataBaseClass
	{
		/// <summary>
		/// ScheduleSetting.ExecType
		/// </summary>
		public enum ScheduleExecType
		{
			Daily,
			Weekly,
			Appoint,
			Monthly,
		}

		private const string DATABASE_FOLDER = "DataBase";

		private readonly string fileName;
		private string installPath;
		private MLWDataBaseSet dataSetCache = new MLWDataBaseSet();

		protected MLWDataBaseClass(string tableName)
		{
			fileName = tableName + ".xml";
		}

		public void SetInstallPath(string installPath)
		{
			this.installPath = installPath;
		}

		/// <summary>
		/// Reads the file into a new data set; an absent file gives an empty set. False without an
		/// install path or when the file can't be read.
		/// </summary>
		public bool ReadDataBase()
		{
			if (string.IsNullOrEmpty(installPath))
			{
				return false;
			}

			try
			{
				MLWDataBaseSet readData = new MLWDataBaseSet();
				string path = GetFilePath();
				if (File.Exists(path))
				{
					readData.ReadXml(path, System.Data.XmlReadMode.IgnoreSchema);
				}
				dataSetCache = readData;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the cached data set to the file, creating the DataBase folder.
		/// </summary>
		public bool WriteDataBase()
		{
			if (string.IsNullOrEmpty(installPath))
			{
				return false;
			}

			try
			{
				Directory.CreateDirectory(Path.Combine(installPath, DATABASE_FOLDER));
				dataSetCache.WriteXml(GetFilePath());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public MLWDataBaseSet GetDataSetCache()
		{
			return dataSetCache;
		}

		private string GetFilePath()
		{
			return Path.Combine(Path.Combine(installPath, DATABASE_FOLDER), fileName);
		}
	}
}
