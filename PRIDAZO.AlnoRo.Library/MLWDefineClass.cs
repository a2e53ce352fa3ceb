/*
 * Holds the shared constants and enums used for settings: upper and lower limits for numeric
 * inputs, return codes, schedule types, day and month bit masks, and the numbers behind on/off and
 * mode switches. Nothing here has behaviour. The const fields are compile-time constants, so other
 * assemblies get their values copied in at build time and must be rebuilt when one changes.
 */
namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// 情報  定義クラス
    /// </summary>
    public class MLWDefineClass
    {
        /// <summary>
        /// 試行回数
        /// </summary>
        public const int Retry_Upper = 1000;
        /// <summary>
        /// Each setting has an _Upper and a _Lower constant, and in every pair below the _Upper
        /// value is the larger.
        /// </summary>
        public const int Retry_Lower = 0;

        /// <summary>
        /// 試行回数(GUI)
        /// </summary>
        public const int GUIRetry_Upper = 1000;
        public const int GUIRetry_Lower = 0;

        /// <summary>
        /// 世代管理数
        /// </summary>
        public const int ReportSaveDateMax_Upper = 3650;
        public const int ReportSaveDateMax_Lower = 1;

        /// <summary>
        /// メール未実行警告期間
        /// </summary>
        public const int EMailUnExecWarnTermt_Upper = 99;
        public const int EMailUnExecWarnTerm_Lower = 1;

        /// <summary>
        /// 分割サイズ
        /// </summary>
        public const decimal Split_Upper = 102400;
        /// <summary>
        /// The limits from here on are decimal. Assigning one to an int needs an explicit cast,
        /// while int values compare with them directly through implicit conversion.
        /// </summary>
        public const decimal Split_Lower = 1;

        /// <summary>
        /// 差分計算確定回数
        /// </summary>
        public const decimal Commit_Upper = 1000;
        public const decimal Commit_Lower = 1;

        /// <summary>
        /// タイムアウト時間(ミリ秒)
        /// </summary>
        public const decimal TimeOut_Upper = 1800000;
        /// <summary>
        /// 1800000 milliseconds is 30 minutes, the same ceiling as Interval_Upper below.
        /// </summary>
        public const decimal TimeOut_Lower = 1;

        /// <summary>
        /// インターバル時間(ミリ秒)(GUI)
        /// </summary>
        public const decimal Interval_Upper = 1800000;
        public const decimal Interval_Lower = 1;

        /// <summary>
        /// 警告検知対象文字列検索行数(GUI)
        /// </summary>
        public const decimal ReportLineMax_Upper = 100000;
        public const decimal ReportLineMax_Lower = 100;

        /// <summary>
        /// 戻り値・エラーコード (MLWErrorDefineClass.Common/DB と同じ値)
        /// </summary>
        public const int RETURN_OK = 0;
        /// <summary>
        /// Because the numbers are equal, passing any of these to
        /// MLWErrorDefineClass.GetErrorMessage gives the matching message. For example, -9998
        /// returns the database read failure text.
        /// </summary>
        public const int MLW_DATA_NODATA = -9999;
        public const int MLW_DATABASE_READ_ERROR = -9998;
        public const int MLW_DATABASE_WRITE_ERROR = -9997;

        /// <summary>
        /// スケジュールの実行間隔 (ScheduleSetting.ExecType、SC_TYPE と同じ番号、未設定は -1)
        /// </summary>
        public const int SS_INTERVAL_NONE = -1;
        /// <summary>
        /// SC_TYPE has no member for -1, so casting SS_INTERVAL_NONE to SC_TYPE gives an unnamed
        /// value, and Enum.IsDefined reports false for it.
        /// </summary>
        public const int SS_INTERVAL_MINUTE = 1;
        public const int SS_INTERVAL_WEEK = 2;
        public const int SS_INTERVAL_MONTH = 3;

        /// <summary>
        /// 復元時のパス
        /// </summary>
        public enum ES_RESTORE : int
        {
            /// <summary>
            /// 参照
            /// </summary>
            REFERENCE = 0,
            /// <summary>
            /// 作業ファイル直下
            /// </summary>
            WORKPATH = 1,
            /// <summary>
            /// 元の位置
            /// </summary>
            ORIGINAL = 2,
        }

        /// <summary>
        /// 認証
        /// </summary>
        public enum ES_LOGIN : int
        {
            NONE = 0,
            WIN = 1,
            PRIDAZO = 2,
            /// <summary>
            /// An alias with the same value 0 as NONE. Enum.ToString on 0 may return either name,
            /// so compare by value, not by name.
            /// </summary>
            ES_LOGIN_AUTHENTICATION = NONE,
        }

        /// <summary>
        /// グループ
        /// </summary>
        public enum US_GROUP : int
        {
            ADMINS = 0,
            USERS = 1,
        }

        /// <summary>
        /// 強制ファイル分割
        /// </summary>
        public enum ES_SPLIT : int
        {
            /// <summary>
            /// The trailing comments treat these counts as kilobytes: 10240 / 1024 = 10 and 2560 /
            /// 1024 = 2.5.
            /// </summary>
            BROAD = 10240,       // 10Mbyte
            NARROW = 2560,       // 2.5Mbyte
        }

        /// <summary>
        /// 格納形式
        /// </summary>
        public enum ES_ARCHIVEMODE : int
        {
            NONE = 0,       // 通常格納形式
            SEVENZIP = 1,       // 7zip形式
            COMPATIBLE = 2,       // 7zip/通常格納形式の互換
        }

        /// <summary>
        /// 暗号化機能
        /// </summary>
        public enum ES_ENCRIOEON : int
        {
            DEFAULT = 2000,
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        public enum NS_ENCRYPTON : int
        {
            OFF = 0,
            ON = 1,
            /// <summary>
            /// NonExist shares the value 0 with OFF, so once stored, a missing setting and an
            /// explicit off cannot be told apart.
            /// </summary>
            NonExist = OFF,
        }

        /// <summary>
        /// 通信の試行間隔インターバル（ミリ秒)
        /// </summary>
        public enum NS_INTERVAL : int
        {
            /// <summary>
            /// 2000 milliseconds is 2 seconds. Standard is an alias, so both names give the same
            /// number.
            /// </summary>
            DEFAULT = 2000,
            Standard = DEFAULT,
        }

        /// <summary>
        /// プロキシの使用
        /// </summary>
        public enum NS_PROXY : int
        {
            OFF = 0,
            ON = 1,
            NonExist = OFF,
        }

        /// <summary>
        /// 通信の試行回数
        /// </summary>
        public enum NS_RETRY : int
        {
            /// <summary>
            /// 30 tries lies within the Retry_Lower to Retry_Upper range of 0 to 1000.
            /// </summary>
            DEFAULT = 30,
            Standard = DEFAULT,
        }

        /// <summary>
        /// 通信方式
        /// </summary>
        public enum NS_SSL : int
        {
            HTTP = 0,
            HTTPS = 1,
            /// <summary>
            /// SSL and SSL_ENABLE are aliases of HTTPS (1), and SSL_DISABLE is an alias of HTTP
            /// (0), so this enum has only two distinct values.
            /// </summary>
            SSL = HTTPS,
            SSL_ENABLE = HTTPS,
            SSL_DISABLE = HTTP,
        }

        /// <summary>
        /// 通信のタイムアウト時間(ミリ秒)
        /// </summary>
        public enum NS_TIMEOUT : int
        {
            /// <summary>
            /// 600000 milliseconds is 10 minutes, inside the TimeOut limits of 1 to 1800000.
            /// </summary>
            DEFAULT = 600000,
            Standard = DEFAULT,
        }

        /// <summary>
        /// 体験モード
        /// </summary>
        public enum DC_FLGTRIAL : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// 差分計算
        /// </summary>
        public enum ES_PRESUMPTION : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// 世代管理
        /// </summary>
        public enum ES_SUBVERSION : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// ミラーリング
        /// </summary>
        public enum ES_MIRRORDELETE : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// 類推フィルタリング
        /// </summary>
        public enum ES_FILTEREXT : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// 差分のみ格納
        /// </summary>
        public enum ES_DAVRESTRAT : int
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// 実行日
        /// </summary>
        public enum SC_TYPE : int
        {
            ONCE = 0,
            DAY = 1,
            WEEK = 2,
            MONTH = 3
        }

        /// <summary>
        /// 設定済み曜日
        /// </summary>
        public enum SC_WEEK : int
        {
            /// <summary>
            /// Each day is its own bit, so days combine with |: MON | WED | FRI = 0x01 | 0x04 |
            /// 0x10 = 0x15 (21), and all seven days give 0x7F (127). To test for a day, use (mask
            /// &amp; (int)SC_WEEK.WED) != 0. There is no Flags attribute, so ToString on a combined
            /// value prints the number, not the day names.
            /// </summary>
            MON = 0x01,
            TUE = 0x02,
            WED = 0x04,
            THU = 0x08,
            FRI = 0x10,
            SAT = 0x20,
            SUN = 0x40,
        }

        /// <summary>
        /// 設定済み月
        /// </summary>
        public enum SC_MONTH : int
        {
            /// <summary>
            /// Twelve bits, one per month: JAN | JUL = 0x0001 | 0x0040 = 0x41 (65), and all months
            /// give 0x0FFF (4095). As with SC_WEEK, there is no Flags attribute, so combined values
            /// print as numbers.
            /// </summary>
            JAN = 0x0001,
            FEB = 0x0002,
            MAR = 0x0004,
            APR = 0x0008,
            MAY = 0x0010,
            JUN = 0x0020,
            JUL = 0x0040,
            AUG = 0x0080,
            SEP = 0x0100,
            OCT = 0x0200,
            NOV = 0x0400,
            DEC = 0x0800,
        }
    }
}
