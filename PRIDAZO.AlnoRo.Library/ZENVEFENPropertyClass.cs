namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// 定数用
    /// </summary>
    public class ZENVEFENPropertyClass
    {
        /// <summary>
        /// FileCabinetServerのINIファイルの情報取得のintユーザキーの数
        /// </summary>
        public string[] fcInfoNames = new string[] { "SerialCode", "DavDomain", "SvnDomain", "CgiDomain", "Collection", "UserID", "Password" };
        /// <summary>
        /// アップデートパッケージのINIファイルの情報取得のintユーザキーの数
        /// </summary>
        public string[] udInfoNames = new string[] { "UpdateVersion", "UpdateUrl", "Comment" };
        /// <summary>
        /// contact記載のINIファイルの情報取得のintユーザキーの数
        /// </summary>
        public string[] ccInfoNames = new string[] {"CapacityMax","MasterName","UserNumber","Comment","Trial","BeginningDateTime","EndDateTime","Reservation01","Reservation02","Reservation03",
                                                       "RegistCode2","VersionCA","LastBackupDateTimeCA","ExecResultCA","UsedSizeCA","BackupStatus","LogUploadLevel","RecreateRepoTime",
                                                          "UsedSizeExpCA","SizeCheckMode","SizeBorderLine","EMailAddress","EMailFlags","SupportMessage","MessageAttach","EMailSendFlags",
                                                          "DCMaintenanceFlag","DCMaintenanceMode","DCMaintenanceMsg","SpecialCommand","EMailWarnTerm","SettingUpdateDate","DCUsedSize","BackupSize","CanOptimizeSize"};

        /// <summary>
        /// ccInfoNamesの添字
        /// </summary>
        public enum CCINFO_INFOSEQ { TOTAL_SIZE = 18 }

        /// <summary>
        /// アカウント情報としてサーバに送信する情報リスト
        /// </summary>
        public string[] accountInfoNames = new string[] {"SerialCode","DavDomain","SvnDomain","CgiDomain","Collection","UserID","Password","CapacityMax",
                                                              "MasterName","UserNumber","Comment","Trial","BeginningDateTime","EndDateTime","Reservation01","Reservation02","Reservation03"};
        /// <summary>
        /// アカウント状態情報としてサーバに送信する情報リスト
        /// </summary>
        public string[] accountStatusNames = new string[] {"RegistCode2","VersionCA","LastBackupDateTimeCA","ExecResultCA","UsedSizeCA","BackupStatus","EMailSendFlags",
                                                           "DCUsedSize","BackupSize","CanOptimizeSize"};
    }
}
