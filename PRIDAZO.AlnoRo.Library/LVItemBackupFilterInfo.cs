/*
 * Holds one list-view item's backup filter data: the filter setting, full path, folder and target
 * flags, and display style.
 */
using System;
using System.Drawing;
 
using static PRIDAZO.AlnoRo.Library.MLWFundamentalFSClass;

namespace PRIDAZO.AlnoRo.Library
{
    public class LVItemBackupFilterInfo
    {
        public FilterSetting filterInfo = new FilterSetting();
        public string sFullPath;
        public Boolean bFolder;
        public Boolean bTarget;
        public Boolean bBold;
        public Color clDispColor;

        /// <summary>
        /// Starts as an unchecked, partial-match filter-out rule with ID 0 and empty text, marked
        /// as a target and drawn black, not bold.
        /// </summary>
        public LVItemBackupFilterInfo()
        {
            filterInfo.nID = 0;
            filterInfo.bCheckFilter = false;
            filterInfo.sFilter = "";
            filterInfo.nMode = FilterMode.FilterOut;
            filterInfo.nType = FilterType.Partial;

            sFullPath = "";
            bFolder = false;
            bTarget = true;
            bBold = false;
            clDispColor = Color.Black;
        }
    }
}
