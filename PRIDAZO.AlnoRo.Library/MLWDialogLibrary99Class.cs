/*
 * Exposes read-only license and capacity details by passing through values from a base-info object
 * and an environment-settings row, and turns the capacity into an MB or GB text. The constructor
 * creates the three helper objects that every property reads, so properties are usable only on a
 * constructed instance.
 */
using System;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary99Class
    {
        private MLWBaseInfoClass BaseInfo;
        private MLWErrorDefineClass ErrorDefineInfo;
        private MLWFundamentalESClass EnvSettingInfo;
        private string LastError = string.Empty;

        /// <summary>
        /// The fields are still null here, so each helper is created exactly once per instance; the
        /// settings object is built with true.
        /// </summary>
        public MLWDialogLibrary99Class()
        {
            if (BaseInfo == null) { BaseInfo = new MLWBaseInfoClass(); }
            if (EnvSettingInfo == null) { EnvSettingInfo = new MLWFundamentalESClass(true); }
            if (ErrorDefineInfo == null) { ErrorDefineInfo = new MLWErrorDefineClass(); }
        }
        /// <summary>
        /// The finalizer only drops the references; it releases nothing else.
        /// </summary>
        ~MLWDialogLibrary99Class()
        {
            if (BaseInfo != null) { BaseInfo = null; }
            if (EnvSettingInfo != null) { EnvSettingInfo = null; }
            if (ErrorDefineInfo != null) { ErrorDefineInfo = null; }
        }
        public string Version
        {
            get
            {
                return this.BaseInfo.Version;
            }
        }
        public string MasterName
        {
            get
            {
                return this.EnvSettingInfo.Row.MasterNameCA;
            }
        }
        public bool Trial
        {
            get
            {
                return this.EnvSettingInfo.Row.TrialCA;
            }
        }
        public DateTime BeginningDateTime
        {
            get
            {
                return this.EnvSettingInfo.Row.BeginningDateTimeCA;
            }
        }
        public DateTime EndDateTime
        {
            get
            {
                return this.EnvSettingInfo.Row.EndDateTimeCA;
            }
        }
        public long CapacityMax
        {
            get
            {
                return this.EnvSettingInfo.Row.CapacityMaxCA;
            }
        }
        public string FormattedCapacityMax
        {
            get
            {
                // CapacityMaxCA is multiplied by 10^6 before formatting, so 2500 becomes
                // 2,500,000,000 and shows as "2.5 GB".
                return GetFormattedSizeString((long)(EnvSettingInfo.Row.CapacityMaxCA * Math.Pow(10.0, 6.0)));
            }
        }
        public string Comment
        {
            get
            {
                return this.EnvSettingInfo.Row.CommentCA;
            }
        }
        public string UserNumber
        {
            get
            {
                Decimal dSN = this.EnvSettingInfo.Row.UserNumberCA;
                // The custom format pads to at least six digits, so 42 becomes "000042".
                return string.Format("{0:000000}", dSN);
            }
        }
        /// <summary>
        /// Picks a unit by range: below 10^6 gives "0 MB", below 10^9 gives MB and below 10^12
        /// gives GB; negative values or 10^12 and above fall through and return an empty string.
        /// </summary>
        private string GetFormattedSizeString(Int64 nNormalizedSize)
        {
            string sString = "";
            if(nNormalizedSize >= 0 && nNormalizedSize < Math.Pow(10.0, 6.0))
            {
                sString = "0 MB";
            }
            if(nNormalizedSize >= Math.Pow(10.0, 6.0) && nNormalizedSize < Math.Pow(10.0, 9.0))
            {
                // Whole megabytes with group separators, so 5,400,000 shows as "5 MB".
                sString = string.Format("{0:###,###,##0} MB", nNormalizedSize / Math.Pow(10.0, 6.0));
            }
            if (nNormalizedSize >= Math.Pow(10.0, 9.0) && nNormalizedSize < Math.Pow(10.0, 12.0))
            {
                // One optional decimal, so 3,000,000,000 shows as "3 GB".
                sString = string.Format("{0:###,###,##0.#} GB", nNormalizedSize / Math.Pow(10.0, 9.0));
            }
            return sString;
        }
    }
}
