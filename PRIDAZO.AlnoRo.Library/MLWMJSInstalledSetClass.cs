/*
 * Keeps a stored list of installed applications, each with an ID, name, install path and enabled
 * flag, and lets callers count, read, add and delete its entries. Every public method first calls
 * LoadData, which builds a new database object from the install path and replaces clInstalled and
 * locationData. Results are copied row by row into the PRIDAZOInstalledList struct. Add and delete
 * then write the whole data set back through the same clInstalled.
 */
namespace PRIDAZO.AlnoRo.Library 
{
    using System;
    using PRIDAZO.AlnoRo.DataBaseLibrary;
    using System.Data;

    public class MLWMJSInstalledSetClass
    {
        MLWMJSInstalledClass clInstalled;
        MLWDataBaseSet locationData;

        private readonly string InstallPath = string.Empty;

        /// <summary>
        /// The install path is fetched once here and is readonly, so every later reload reads from
        /// the same location.
        /// </summary>
        public MLWMJSInstalledSetClass()
        {
            MLWBaseInfoClass BaseInfo = new MLWBaseInfoClass();
            InstallPath = BaseInfo.GetInstallPath();
        }

		/********************************************************************
		 * Data Load
		 *******************************************************************/
		private bool	LoadData()
		{
			clInstalled = new PRIDAZO.AlnoRo.DataBaseLibrary.MLWMJSInstalledClass(); 
			clInstalled.SetInstallPath( InstallPath );
			if ( ! clInstalled.ReadDataBase() )
			{
				return false;
			}

			locationData = null;
			locationData = clInstalled.GetDataSetCache();
			return true;
		}

        /// <summary>
        /// The struct is passed by ref so the caller's array element or local variable is filled in
        /// place.
        /// </summary>
        private void DataToBuffer(MLWDataBaseSet.PRIDAZOInstalledRow row, ref PRIDAZOInstalledList MiList)
        {
            MiList.ID = row.ID;
            MiList.ApplicationName = row.ApplicationName;
            MiList.InstallPath = row.InstallPath;
            MiList.Enabled = row.Enabled;
        }

        /// <summary>
        /// Writes columns by name and leaves ID alone, so the row keeps its own key.
        /// </summary>
        private void BufferToData(PRIDAZOInstalledList MiList, ref DataRow row)
        {
            row["ApplicationName"] = MiList.ApplicationName;
            row["InstallPath"] = MiList.InstallPath;
            row["Enabled"] = MiList.Enabled;
        }

        public struct PRIDAZOInstalledList
        {
            public Decimal ID;
            public string ApplicationName;
            public string InstallPath;
            public bool Enabled;
        }

        /// <summary>
        /// Returns 0 both when loading fails and when the table is empty, so callers cannot tell
        /// the two apart.
        /// </summary>
        public int GetMiCount()
        {
            if (LoadData() == false)
            {
                return 0;
            }
            return locationData.PRIDAZOInstalled.Rows.Count;
        }

        public bool GetMiXML(int nID, ref PRIDAZOInstalledList MiList)
        {
            if (LoadData() == false)
            {
                return false;
            }
            DataRow[] selectResult;
            // The filter is built as text, for example nID 5 gives "ID=5"; only the first match is
            // used.
            selectResult = locationData.PRIDAZOInstalled.Select("ID=" + nID);
            if (selectResult == null)
            {
                return false;
            }
            if (selectResult.Length > 0)
            {
                MiList = new PRIDAZOInstalledList();
                DataToBuffer((MLWDataBaseSet.PRIDAZOInstalledRow)selectResult[0], ref MiList);
                return true;
            }
            return false;
        }

        public bool GetMdXMLs(ref PRIDAZOInstalledList[] MiList)
        {
            if (LoadData() == false)
            {
                return false;
            }
            // When the table is empty this returns false and leaves the caller's array as it was.
            int nCount = locationData.PRIDAZOInstalled.Rows.Count;
            if (nCount > 0)
            {
                MiList = new PRIDAZOInstalledList[nCount];
                DataRow[] selectResult;
                // A Select with no filter returns the table's rows, which are indexed up to the
                // row count taken above.
                selectResult = locationData.PRIDAZOInstalled.Select();
                for (int i = 0; i < nCount; i++)
                {
                    this.DataToBuffer((MLWDataBaseSet.PRIDAZOInstalledRow)selectResult[i], ref MiList[i]);
                }
                return true;
            }
            return false;
        }

        public bool AddMiXML(PRIDAZOInstalledList MiList)
        {
            if (LoadData() == false)
            {
                return false;
            }
            MLWDataBaseSet.PRIDAZOInstalledRow row;
            // The row's ID is assigned by the table, not taken from MiList.
            row = locationData.PRIDAZOInstalled.AddPRIDAZOInstalledRow(MiList.ApplicationName,
                MiList.InstallPath, MiList.Enabled);
            MiList.ID = row.ID;

            // The new row is kept only if the write succeeds; the method reports that write's
            // result.
            if (clInstalled.WriteDataBase() == true)
            {
                return true;
            }
            return false;
        }

        public bool DeleteMiXML(int PRIDAZOInstalledID)
        {
            if (LoadData() == false)
            {
                return false;
            }
            DataRow[] selectResult;
            // Same text filter as GetMiXML; false if no row matches or the write fails.
            selectResult = locationData.PRIDAZOInstalled.Select("ID=" + PRIDAZOInstalledID);
            if (selectResult != null)
            {
                if (selectResult.Length > 0)
                {
                    locationData.PRIDAZOInstalled.RemovePRIDAZOInstalledRow((MLWDataBaseSet.PRIDAZOInstalledRow)selectResult[0]);
                    if (clInstalled.WriteDataBase() == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
	}
}
