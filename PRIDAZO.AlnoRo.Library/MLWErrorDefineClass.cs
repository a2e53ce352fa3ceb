/*
 * Defines the program's numeric error codes in five enums, each in its own band of values, and
 * maps any code to a Japanese message for display. Aliases inside the enums reuse existing
 * numbers, sometimes from another enum, so one number can have several names but only one message.
 * GetErrorMessage switches on a plain int, so callers cast enum members before passing them in.
 * Any number outside the defined set gets a fallback text rather than an exception.
 */
namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Holds no state. GetErrorMessage is an instance method, so a caller needs an instance only to
    /// look up text.
    /// </summary>
    public class MLWErrorDefineClass
    {
        //エラーコード
        #region 共通

        /// <summary>共通エラーコード定義</summary>
        public enum Common
        {
            /// <summary>
            /// Common codes are 0 for success and -54 to -32 for failures. The other bands are
            /// MJSDB from -6999 to -6995, Dav from -7999 to -7969, Authentication from -8999 to
            /// -8991 and DB from -9999 to -9997.
            /// </summary>
            NO_ERROR                = 0,    // 処理が正しく行われた
            FAIL_AUTO_SHUTDOWN      = -54,  // 自動シャットダウンが実行できませんでした。
            SKIP_FILE_UNFINISHED    = -53,  // スキップしたファイルがあるため未完了で終了しました。
            NOTFOUND_NETWORK_DRIVE  = -52,  // バックアップ対象のネットワークドライブは参照できません
            NOTFOUND_TARGET_DRIVE   = -51,  // バックアップ対象のドライブは参照できません。
            DATA_UNDEFINED          = -50,  // 対象のデータ又はオブジェクトが存在しません。
            FAIL_START_EXCLUSIVE    = -49,  // 排他制御が開始できませんでした。
            FAIL_END_EXCLUSIVE      = -48,  // 排他制御が終了できませんでした。
            FAIL_FILE_SEARCH        = -47,  // ファイル検索が失敗しました。
            FAIL_INITIALIZE         = -46,  // 初期処理が失敗しました。
            FAIL_TERMINATE          = -45,  // 終了処理が失敗しました。
            PROCESS_STOP            = -44,  // 処理を中断した
            PARAM_ERROR             = -43,  // パラメーターのエラーです。
            FAIL_MAKE_FOLDER        = -42,  // フォルダの作成ができませんでした。
            FAIL_EXEC_PROCESS       = -41,  // 外部モジュールの起動ができませんでした。

            /// <summary>
            /// These continue the same run as -54 to -41 without a gap, ending at -32.
            /// </summary>
            INVALID_FILE_NAME       = -40,  // ファイル名に禁則文字が含まれている
            INVALID_FILENAME_LENGTH = -39,  // ファイル名が長すぎる
            STARTING_BY_ANOTHER     = -38,  // 他で起動中
            NO_BACKUP_FOLDER        = -37,  // バックアップ対象フォルダが登録されていない
            FOLDER_NOT_EXIST        = -36,  // フォルダがみつからない
            FILE_NOT_EXIST          = -35,  // ファイルがみつからない
            INVALID_FOLDERNAME_LENGTH = -34,  // フォルダ名が長すぎる
            TOO_LONG_FILESIZE       = -33,  // １ファイルのサイズが２GB超えている
            INVALID_TEMPFILE_LENGTH = -32,  // ファイル名も含めたバックアップ対象ファイルのフルパスが長すぎてバックアップできない

            // 別名 (同じ値)
            COMPLTED                = NO_ERROR,
            /// <summary>
            /// Alias members take the number of another member, even one in a different enum.
            /// COMPLTED_ERROR is therefore -8999 and CHECK_ERR_CONNECT is -7986, and
            /// GetErrorMessage returns the authentication and network texts for them, not a Common
            /// text.
            /// </summary>
            COMPLTED_ERROR          = (int)Authentication.NOT_AUTHORIZED,    // 認証クラスの処理失敗
            CHECK_ERR_CONNECT       = (int)Dav.FAIL_DAV_THREAD,
            /// <summary>
            /// M38_BUSY_ERROR through M50_INTERNAL_ERROR repeat Common codes -38, -45, -46, -48,
            /// -49 and -50, so each shares that code's message.
            /// </summary>
            M38_BUSY_ERROR          = STARTING_BY_ANOTHER,
            M45_TASKMANAGER_UNREGIST = FAIL_TERMINATE,
            M46_TASKMANAGER         = FAIL_INITIALIZE,
            M48_TASKMANAGER_RELEASE = FAIL_END_EXCLUSIVE,
            M49_TASKMANAGER_LOCK    = FAIL_START_EXCLUSIVE,
            M50_INTERNAL_ERROR      = DATA_UNDEFINED,

        }

        /// <summary>DB関連エラーコード定義</summary>
        public enum DB
        {
            /// <summary>
            /// The same three numbers appear in MLWDefineClass as MLW_DATA_NODATA,
            /// MLW_DATABASE_READ_ERROR and MLW_DATABASE_WRITE_ERROR.
            /// </summary>
            NO_RECORD               = -9999,            // レコードがない
            READ_ERROR              = -9998,            // DB読み込みエラー
            WRITE_ERROR             = -9997,            // DB書き込みエラー

        }

        /// <summary>認証エラーコード範囲</summary>
        public enum Authentication
        {
            /// <summary>
            /// Authentication codes run from -8999 to -8991, one step apart, with no gaps.
            /// </summary>
            NOT_AUTHORIZED          = -8999, // 認証されていない
            NOT_ENTER_CODE          = -8998, // pcodeが未入力
            NOT_EXIST_CODE          = -8997, // pcodeが存在しない
            ALREADY_REGISTRATION    = -8996, // 既に他のpcodeから契約登録扱いの請求書ナンバーを登録している
            FAIL_GET_PROPERTY       = -8995, // プロパティを取得できなかった
            FAIL_DECRYPTION_STRING  = -8994, // 文字列の復号化に失敗
            FAIL_ENCRYPTION_STRING  = -8993, // 文字列の暗号化に失敗
            FAIL_SET_PROPPERTY      = -8992, // プロパティを設定できなかった
            EXP_LIMIT_OVER = -8991, // 体験版使用期限を過ぎている

            // 別名 (同じ値)
            CHECK_ERR_NOT_SERIAL    = NOT_ENTER_CODE,
            /// <summary>
            /// CHECK_ERR_REGIST_USER and CHECK_ERR_REGIST_MISMATCH both equal ALREADY_REGISTRATION
            /// (-8996), and both ERROR_AUTHENTICATION_INVALID_KEY and CHECK_ERR_NON_REGIST equal
            /// NOT_EXIST_CODE (-8997). ToString on one of these values may print any of its names.
            /// </summary>
            CHECK_ERR_SERIAL        = FAIL_ENCRYPTION_STRING,
            CHECK_ERR_NON_REGIST    = NOT_EXIST_CODE,
            CHECK_ERR_EXIST_PROPERTIES = FAIL_GET_PROPERTY,
            CHECK_ERR_DECODE        = FAIL_DECRYPTION_STRING,
            CHECK_ERR_UPDATE_PROPERTIES = FAIL_SET_PROPPERTY,
            CHECK_ERR_REGIST_USER   = ALREADY_REGISTRATION,
            CHECK_ERR_REGIST_MISMATCH = ALREADY_REGISTRATION,
            ERROR_AUTHENTICATION_INVALID_KEY = NOT_EXIST_CODE,
        }

        /// <summary>DAVエラーコード範囲</summary>
        public enum Dav
        {
            /// <summary>
            /// Dav codes fill -7999 to -7969 without gaps, 31 values in all.
            /// </summary>
            FAIL_DAV_INIT           = -7999,    // 通信設定の初期化に失敗
            FAIL_GET_ACTIVITY       = -7998,    // トランザクション情報が取れない
            FAIL_START_ACTIVITY     = -7997,    // トランザクションが開始できない
            FAIL_END_ACTIVITY       = -7996,    // トランザクションが終了できない
            FAIL_RESET_ACTIVITY     = -7995,    // 前回のトランザクションがレセット
                                                //できない
            FAIL_CLEAR_ACTIVITY     = -7994,    // トランザクションがクリアできない
            FAIL_GET_CAPACITY       = -7993,    // サーバ空き容量がわからない
            FAIL_MAKE_COLLECTION    = -7992,    // サーバにフォルダを作成できない
            FAIL_FILE_UPLOAD        = -7991,    // サーバにファイルを上げれない
            FAIL_THREAD_START       = -7990,    // 通信を開始できなかった
            FAIL_THREAD_STOP        = -7989,    // 通信を停止できなかった
            FAIL_THREAD_END         = -7988,    // 通信を終了できなかった
            FAIL_CAPACITY_OUT       = -7987,    // サーバの空き容量不足
            FAIL_DAV_THREAD         = -7986,    // ネットワーク障害

            FAIL_OPT_GETHIST        = -7985,    // 最適化GetHistory(例外エラー)
            FAIL_OPT_GETFILE        = -7984,    // 最適化GetBackupFileList(例外エラー)
            FAIL_OPT_EXEC           = -7983,    // 最適化ExecFile(例外エラー)
            FAIL_GET_BACKUPINFO     = -7982,    // バックアップ情報の取得に失敗
            FAIL_GET_FILELIST       = -7981,    // ファイルリスト(採取/検索)の取得に失敗
            FAIL_GET_FILEINFO       = -7980,    // ファイル情報(採取/検索)の取得に失敗
            FAIL_FILE_DOWNLOAD      = -7979,    // ファイルのダウンロードに失敗
            INVALID_FILE_HASH       = -7978,    // ハッシュ値の確認に失敗
            FAIL_REPAIR_EXEC        = -7977,    // 再構成が失敗
            FAIL_CONVER_EXEC        = -7976,    // コンバートが失敗
            FAIL_IS_EXIST           = -7975,    // ISEXIST判定失敗
            FAIL_FILE_VERIFY        = -7974,    // ベリファイ失敗
            FAIL_CREATE_CACHE       = -7973,    // キャッシュ生成失敗
            FAIL_MAKE_FILELIST      = -7972,    // 削除ファイルリスト生成失敗
            FAIL_DELETE_FILE        = -7971,    // ファイル削除失敗
            FAIL_REPAIR_CHECK       = -7970,    // リペアチェック失敗
            FAIL_DC_MAINTENANCE     = -7969,    // サーバーメインテナンス
            /// <summary>
            /// Same number as FAIL_DAV_THREAD (-7986), which Common.CHECK_ERR_CONNECT also uses, so
            /// all three names mean the network failure.
            /// </summary>
            CHECK_ERR_CONNECT       = FAIL_DAV_THREAD,    // 別名 (同じ値)

        }
        #endregion

        #region MJSDB関連
        /// <summary>MJSDB関連エラーコード</summary>
        public enum MJSDB
        {
            /// <summary>
            /// MJSDB codes run from -6999 to -6995.
            /// </summary>
            FAIL_MJSDB_EXTRACTION   = -6999,    // MJSDB情報の抽出に失敗
            FAIL_MJSDB_DOWNLOAD     = -6998,    // MJSDB(RENO、DAILY)情報のダウンロードに失敗
            FAIL_MJSDB_UPLOAD       = -6997,    // MJSDB(RENO、DAILY)情報のアップロードに失敗
            FAIL_MJSDB_PICKUP       = -6996,    // MJSDB(RENO、DAILY)の抽出で例外エラーが発生
            FAIL_SERVICE_CONTROL    = -6995,    // ASA-DBサービスの制御に失敗
        }
        #endregion

        /// <summary>
        /// エラーメッセージ取得
        /// </summary>
        public string GetErrorMessage(int nErrorCode)
        {
            // Starts empty, but every branch of the switch, including default, assigns a text, so
            // the returned string is never empty.
            string szRetMessage = string.Empty;

            // Each case label is a cast enum member, and C# rejects duplicate case values, so
            // aliases that share a number cannot have separate cases. Every distinct number
            // defined in the five enums has exactly one case here. Example: Common.M38_BUSY_ERROR
            // is -38 and returns the STARTING_BY_ANOTHER text.
            switch (nErrorCode)
            {
                #region DAV
                // The DAV cases go from -7969 down to -7999, one case per code.
                case (int)Dav.FAIL_DC_MAINTENANCE: // -7969
                    szRetMessage = "ただ今サーバメンテナンス中です。";
                    break;
                case (int)Dav.FAIL_REPAIR_CHECK: // -7970
                    szRetMessage = "復旧チェックに失敗しました。";
                    break;
                case (int)Dav.FAIL_DELETE_FILE: // -7971
                    szRetMessage = "ファイルの削除に失敗しました。";
                    break;
                case (int)Dav.FAIL_MAKE_FILELIST: // -7972
                    szRetMessage = "削除ファイルリストの生成に失敗しました。";
                    break;
                case (int)Dav.FAIL_CREATE_CACHE: // -7973
                    szRetMessage = "キャッシュの生成に失敗しました。";
                    break;
                case (int)Dav.FAIL_FILE_VERIFY: // -7974
                    szRetMessage = "ベリファイに失敗しました。";
                    break;
                case (int)Dav.FAIL_IS_EXIST: // -7975
                    szRetMessage = "IsExistに失敗しました。";
                    break;
                case (int)Dav.FAIL_CONVER_EXEC: // -7976
                    szRetMessage = "コンバート処理に失敗しました。";
                    break;
                case (int)Dav.FAIL_REPAIR_EXEC: // -7977
                    szRetMessage = "再構築処理に失敗しました。";
                    break;
                case (int)Dav.INVALID_FILE_HASH: // -7978
                    szRetMessage = "ファイルのハッシュ値が一致しません。";
                    break;
                case (int)Dav.FAIL_FILE_DOWNLOAD: // -7979
                    szRetMessage = "ファイルのダウンロードができませんでした。";
                    break;
                case (int)Dav.FAIL_GET_FILEINFO: // -7980
                    szRetMessage = "ファイル情報の取得ができませんでした。";
                    break;
                case (int)Dav.FAIL_GET_FILELIST: // -7981
                    szRetMessage = "ファイルリストの取得ができませんでした。";
                    break;
                case (int)Dav.FAIL_GET_BACKUPINFO: // -7982
                    szRetMessage = "バックアップ履歴の取得ができませんでした。";
                    break;
                case (int)Dav.FAIL_OPT_EXEC: // -7983
                    szRetMessage = "最適化処理に失敗しました。";
                    break;
                case (int)Dav.FAIL_OPT_GETFILE: // -7984
                    szRetMessage = "最適化対象ファイルの取得に失敗しました。";
                    break;
                case (int)Dav.FAIL_OPT_GETHIST: // -7985
                    szRetMessage = "最適化対象バージョンの取得に失敗しました。";
                    break;
                // -7986 is also Common.CHECK_ERR_CONNECT and Dav.CHECK_ERR_CONNECT, so all three
                // names reach this message.
                case (int)Dav.FAIL_DAV_THREAD: // -7986
                    szRetMessage = "ネットワーク障害が発生しました。";
                    break;
                case (int)Dav.FAIL_CAPACITY_OUT: // -7987
                    szRetMessage = "サーバの空き容量が不足しています。";
                    break;
                case (int)Dav.FAIL_THREAD_END: // -7988
                    szRetMessage = "通信の終了ができませんでした。";
                    break;
                case (int)Dav.FAIL_THREAD_STOP: // -7989
                    szRetMessage = "通信の停止ができませんでした。";
                    break;
                case (int)Dav.FAIL_THREAD_START: // -7990
                    szRetMessage = "通信の開始ができませんでした。";
                    break;
                case (int)Dav.FAIL_FILE_UPLOAD: // -7991
                    szRetMessage = "サーバへのファイルアップロードができませんでした。";
                    break;
                case (int)Dav.FAIL_MAKE_COLLECTION: // -7992
                    szRetMessage = "サーバにフォルダを作成することができませんでした。";
                    break;
                case (int)Dav.FAIL_GET_CAPACITY: // -7993
                    szRetMessage = "サーバ空き容量が取得できませんでした。";
                    break;
                case (int)Dav.FAIL_CLEAR_ACTIVITY: // -7994
                    szRetMessage = "トランザクションがクリアできませんでした。";
                    break;
                case (int)Dav.FAIL_RESET_ACTIVITY: // -7995
                    szRetMessage = "前回のトランザクションがリセットできませんでした。";
                    break;
                case (int)Dav.FAIL_END_ACTIVITY: // -7996
                    szRetMessage = "トランザクションが終了できませんでした。";
                    break;
                case (int)Dav.FAIL_START_ACTIVITY: // -7997
                    szRetMessage = "トランザクションが開始できませんでした。";
                    break;
                case (int)Dav.FAIL_GET_ACTIVITY: // -7998
                    szRetMessage = "トランザクション情報が取得できませんでした。";
                    break;
                case (int)Dav.FAIL_DAV_INIT: // -7999
                    szRetMessage = "通信設定の初期化に失敗しました。";
                    break;
                #endregion

                #region 認証

                // The authentication cases go from -8991 down to -8999, one case per code.
                case (int)Authentication.EXP_LIMIT_OVER: // -8991
                    szRetMessage = "体験版の試用期限が過ぎています。";
                    break;
                case (int)Authentication.FAIL_SET_PROPPERTY: // -8992
                    szRetMessage = "プロパティの設定に失敗しました。";
                    break;
                case (int)Authentication.FAIL_ENCRYPTION_STRING: // -8993
                    szRetMessage = "文字列の暗号化に失敗しました。";
                    break;
                case (int)Authentication.FAIL_DECRYPTION_STRING: // -8994
                    szRetMessage = "文字列の復号化に失敗しました。";
                    break;
                case (int)Authentication.FAIL_GET_PROPERTY: // -8995
                    szRetMessage = "プロパティの取得に失敗しました。";
                    break;
                // -8996 is also reached through CHECK_ERR_REGIST_USER and
                // CHECK_ERR_REGIST_MISMATCH.
                case (int)Authentication.ALREADY_REGISTRATION: // -8996
                    szRetMessage = "既に他のコンピュータから契約登録されています。";
                    break;
                // -8997 is also reached through CHECK_ERR_NON_REGIST and
                // ERROR_AUTHENTICATION_INVALID_KEY, so both return the missing serial code text.
                case (int)Authentication.NOT_EXIST_CODE: // -8997
                    szRetMessage = "シリアルコードが存在しません。";
                    break;
                case (int)Authentication.NOT_ENTER_CODE: // -8998
                    szRetMessage = "シリアルコードが未入力です。";
                    break;
                // -8999 is also Common.COMPLTED_ERROR, so a caller passing that alias gets the
                // authentication failure text.
                case (int)Authentication.NOT_AUTHORIZED: // -8999
                    szRetMessage = "認証に失敗しました。";
                    break;

                #endregion

                #region DB

                // These three numbers equal MLWDefineClass.MLW_DATA_NODATA,
                // MLW_DATABASE_READ_ERROR and MLW_DATABASE_WRITE_ERROR, so return codes built from
                // those constants map here too.
                case (int)DB.NO_RECORD: // -9999
                    szRetMessage = "レコードが存在しません。";
                    break;
                case (int)DB.READ_ERROR: // -9998
                    szRetMessage = "データベースの読み込みに失敗しました。";
                    break;
                case (int)DB.WRITE_ERROR: // -9997
                    szRetMessage = "データベースの更新に失敗しました。";
                    break;

                #endregion



                #region 共通
                // Zero is a success code, yet it still returns a message, so callers cannot detect
                // success by checking for an empty result. Common.COMPLTED shares this value and
                // this text.
                case (int)Common.NO_ERROR:
                    szRetMessage = "処理は正しく行われました。";
                    break;
                case (int)Common.FAIL_AUTO_SHUTDOWN:
                    szRetMessage = "自動シャットダウンを実行できませんでした。";
                    break;
                case (int)Common.SKIP_FILE_UNFINISHED: // -53
                    szRetMessage = "スキップしたファイルがあるため、バックアップは未完了状態で終了しました。";
                    break;
                case (int)Common.NOTFOUND_NETWORK_DRIVE:
                    szRetMessage = "バックアップ対象のネットワークドライブは参照できません。";
                    break;
                case (int)Common.NOTFOUND_TARGET_DRIVE:
                    szRetMessage = "バックアップ対象のドライブは参照できません。";
                    break;
                case (int)Common.DATA_UNDEFINED:
                    szRetMessage = "対象のデータ、もしくはオブジェクトが存在しません。";
                    break;
                // -49 and -48 are also M49_TASKMANAGER_LOCK and M48_TASKMANAGER_RELEASE, and -46
                // and -45 below are also M46_TASKMANAGER and M45_TASKMANAGER_UNREGIST.
                case (int)Common.FAIL_START_EXCLUSIVE:
                    szRetMessage = "排他制御が開始できませんでした。";
                    break;
                case (int)Common.FAIL_END_EXCLUSIVE:
                    szRetMessage = "排他制御が終了できませんでした。";
                    break;
                case (int)Common.FAIL_FILE_SEARCH:
                    szRetMessage = "ファイルの検索に失敗しました。";
                    break;
                case (int)Common.FAIL_INITIALIZE:
                    szRetMessage = "初期処理に失敗しました。";
                    break;
                case (int)Common.FAIL_TERMINATE:
                    szRetMessage = "終了処理に失敗しました。";
                    break;
                case (int)Common.PROCESS_STOP:
                    szRetMessage = "処理を中断しました。";
                    break;
                case (int)Common.PARAM_ERROR:
                    szRetMessage = "パラメータのエラーです。";
                    break;
                case (int)Common.FAIL_MAKE_FOLDER:
                    szRetMessage = "フォルダの作成ができませんでした。";
                    break;
                case (int)Common.FAIL_EXEC_PROCESS:
                    szRetMessage = "外部モジュールの起動ができませんでした。";
                    break;

                case (int)Common.INVALID_FILE_NAME:
                    szRetMessage = "パス名に禁則文字が含まれています。";
                    break;
                case (int)Common.INVALID_FILENAME_LENGTH:
                    szRetMessage = "パス名が長すぎます。";
                    break;
                case (int)Common.STARTING_BY_ANOTHER:
                    szRetMessage = "他で起動中です。";
                    break;
                case (int)Common.NO_BACKUP_FOLDER:
                    szRetMessage = "バックアップ対象フォルダが設定されていません。";
                    break;
                case (int)Common.FOLDER_NOT_EXIST:
                    szRetMessage = "フォルダがみつかりません。";
                    break;
                case (int)Common.FILE_NOT_EXIST:
                    szRetMessage = "ファイルがみつかりません。";
                    break;
                case (int)Common.INVALID_FOLDERNAME_LENGTH:
                    szRetMessage = "フォルダ名が長すぎます。";
                    break;
                // The -33 message tells the user that the file will be skipped. This method only
                // chooses text and skips nothing itself.
                case (int)Common.TOO_LONG_FILESIZE:
                    szRetMessage = "１ファイルのサイズが２GB超えています。このファイルはスキップされます。";
                    break;
                // The -32 message also tells the user to shorten the working folder name in the
                // extended settings.
                case (int)Common.INVALID_TEMPFILE_LENGTH:
                    szRetMessage = "バックアップ対象ファイルのパス名が長すぎるためバックアップできません。拡張設定の作業フォルダー名を短くしてください。";
                    break;



                #endregion

                #region MJSDB
                // The MJSDB cases go from -6999 down to -6995, one case per code.
                case (int)MJSDB.FAIL_MJSDB_EXTRACTION:  // -6999
                    szRetMessage = "MJSデーターベースファイル情報の抽出に失敗しました。";
                    break;
                case (int)MJSDB.FAIL_MJSDB_DOWNLOAD:  // -6998
                    szRetMessage = "MJSデータベース情報のダウンロードに失敗しました。";
                    break;
                case (int)MJSDB.FAIL_MJSDB_UPLOAD:  // -6997
                    szRetMessage = "MJSデータベース情報のアップロードに失敗しました。";
                    break;
                case (int)MJSDB.FAIL_MJSDB_PICKUP:  // -6996
                    szRetMessage = "MJSデータベース情報の抽出で例外エラーが発生しました。";
                    break;
                case (int)MJSDB.FAIL_SERVICE_CONTROL:  // -6995
                    szRetMessage = "ASA-DBサービスの制御に失敗しました。";
                    break;


                #endregion

                // Any number not matched above falls here, including positive values and numbers
                // in the gaps between bands such as -100 or -31, and gets the unknown code text
                // rather than an exception.
                default:
                    szRetMessage = "存在しないコードです。";
                    break;
            }

            // The result is always one of the literal texts above, chosen only by the numeric
            // code.
            return szRetMessage;
        }
    }
}
