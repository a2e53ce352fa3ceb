using System;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// バックアップ、リストア情報クラス
    /// </summary>
    public class MLWBackupInfoParamClass
    {
        #region メンバ定義

        /// <summary>
        /// バックアップ先の最大値(バイト)
        /// </summary>
        public long    lCapacityMax = 0;

        /// <summary>
        /// 記憶容量が大きくなった時点のユーザー数
        /// </summary>
        public decimal   dUserNumber = 0;		// 記憶容量が大きくなった時点のユーザー数

        /// <summary>
        /// 体験版フラグ
        /// </summary>
        public bool    bTrial = false;  // 体験版かどうかの判断をするフラグ true:体験版 false:正規版

        /// <summary>
        /// ログ出力レベル
        /// </summary>
        public int     iLogUploadLevel = 0;	// TWM添付ログ送信時のログ出力レベル

        /// <summary>
        /// 使用容量
        /// </summary>
        public long    lUsedSizeCA = 0;    // 管理サイト側から取得したサイト使用容量

        /// <summary>
        /// 最終バックアップ状況
        /// </summary>
        public long    lBackupStatus = 0;  // BackupExec側から渡される進捗ステータス

        /// <summary>
        /// 増分チェック容量
        /// </summary>
        public long    lUsedSizeExpCA = 0;

        /// <summary>
        /// 最大容量チェックモード
        /// </summary>
        public int     iSizeCheckMode = 0;	// 最大容量を超えたときの動作 0:制限なし 1:バックアップ制限 2:リストア制限 3:両制限

        /// <summary>
        /// 容量警告の行
        /// </summary>
        public long    lSizeBorderLine = 0;  // 容量何%超えたらメールを送るか

        /// <summary>
        /// E-Mailログ表示フラグ
        /// </summary>
        public bool    bEMailLogViewFlag = false;  // E-Mailログに表示するかどうか trueなら表示

        /// <summary>
        /// EMailLog送信時間
        /// </summary>
        public int     iEMailLogTime = 0; // E-Mailログを送信する時刻

        /// <summary>
        /// E-Mailフラグ
        /// </summary>
        public int     EMailFlags = 0;  // E-Mailで警告を送信する際、送信要件を満たしていなければ警告を送信しないを選択している場合の判断フラグ

        /// <summary>
        /// E-Mail送信フラグ
        /// </summary>
        public int     EMailSendFlags = 0;

        /// <summary>
        /// E-MailAddress
        /// </summary>
        public string szEMailAddress = string.Empty;	// E-Mail送信先

        /// <summary>
        /// 最終バックアップ未実行警告日数
        /// </summary>
        public int EMailUnExecWarnTerm = 8;

        /// <summary>
        /// メール送信判断フラグ
        /// </summary>
        public bool    bMessageAttach = false;  // E-Mail送信判断フラグ

        /// <summary>
        /// 管理者通知メッセージ
        /// </summary>
        public string szSupportMessage = string.Empty;		// BackupExecに表示する警告メッセージ

        /// <summary>
        /// サイトメンテナンスフラグ
        /// </summary>
        public bool    bDCMaintenanceFlag = false;  // サイトメンテナンスフラグ情報

        /// <summary>
        /// サイトメンテナンスモード
        /// </summary>
        public string sDCMaintenanceMode = "";  // サイトメンテナンスモード

        /// <summary>
        /// サイトメンテナンスメッセージ
        /// </summary>
        public string sDCMaintenanceMsg = "";  // サイトメンテナンスメッセージ

        /// <summary>
        /// 現在のサイト使用容量
        /// </summary>
        public string sDCUsedSize = "";  // 表示最大使用サイズ(MB)

        /// <summary>
        /// 最後にバックアップしたサイズ
        /// </summary>
        public string sBackupSize = "";  // 最終バックアップサイズ(MB)

        /// <summary>
        /// 最適化可能サイズ
        /// </summary>
        public string sCanOptimizeSize = "";  // 最適化可能サイズ(MB)

        /// <summary>
        /// 管理コンソールから送る特殊コマンド
        /// </summary>
        public string sSpecialCommand = "";  	// 特殊コマンド

        /// <summary>
        /// 分割サイズ(MB)
        /// </summary>
        public int iSplitSize = 0;   // 一度バックアップ・リストアを行なう合計サイズ(MB)

        /// <summary>
        /// 分割コミット数
        /// </summary>
        public int iCommit = 0; // 一度バックアップ・リストアを行なう合計ファイル数

        /// <summary>
        /// SSL通信のみフラグ
        /// </summary>
        public byte bySSL = 1; // SSL通信のみを許可するかどうか

        /// <summary>
        /// プロトコル接続タイムアウト時間
        /// </summary>
        public int iTimeOut = 0;// プロトコルのタイムアウト時間

        /// <summary>
        /// プロトコルGUIリトライ回数
        /// </summary>
        public int iGUIRetry = 0;  // バックアップ接続エラーになった場合のリトライ回数

        /// <summary>
        /// プロトコルリトライ回数
        /// </summary>
        public int iRetry = 0; // プロトコル再試行回数

        /// <summary>
        /// プロトコル処理間隔時間
        /// </summary>
        public int iInterval = 0;  // プロトコル再試行間隔

        /// <summary>
        /// プロキシサーバーフラグ
        /// </summary>
        public bool    bGlobalProxyUse = false; // Proxy(キャッシュサーバ)を使用するかどうか

        /// <summary>
        /// プロキシサーバーアドレス
        /// </summary>
        public string szProxyAddress = string.Empty; // Proxy(キャッシュサーバ)のIPアドレス

        /// <summary>
        /// プロキシサーバーポート
        /// </summary>
        public int iProxyPort = 0; // Proxy(キャッシュサーバ)のポート

        /// <summary>
        /// プロキシサーバーユーザー名
        /// </summary>
        public string szProxyUserName = string.Empty; // Proxy(キャッシュサーバ)の認証アカウント

        /// <summary>
        /// プロキシサーバーパスワード
        /// </summary>
        public string szProxyPassword = string.Empty; // Proxy(キャッシュサーバ)の認証パスワード

        /// <summary>
        /// バックアップ世代数
        /// </summary>
        public int iKeepGenerations = 2; // バックアップ世代数

        /// <summary>
        /// 世代管理方法フラグ
        /// </summary>
        public bool    bSubVersion = true; // 世代方法方式

        /// <summary>
        /// データコレクションパスWebDAVアカウント
        /// </summary>
        public string szAccountUser = string.Empty;

        /// <summary>
        /// データコレクションパスWebDAVアカウントパスワード
        /// </summary>
        public string szAccountPassword = string.Empty;

        /// <summary>
        /// ファイル存在チェックフラグ
        /// </summary>
        public bool    bCheckDrive = false;   // ドライブのファイル存在チェック true:存在チェックを行う false:行わない

        /// <summary>
        /// 拡張子フィルタ
        /// </summary>
        public bool    bFilterExt = false;  // 拡張子フィルタ true:フィルターチェックを行う false:行わない

        /// <summary>
        /// 正規表現フィルタ
        /// </summary>
        public bool    bFilterRegExp = false;  // 正規表現フィルタ true:フィルターチェックを行う false:行わない

        /// <summary>
        /// 自動シャットダウンフラグ
        /// </summary>
        public bool    bAutoShutdown = false;

        /// <summary>
        /// 検証の有無
        /// </summary>
        public bool    bVerification = true;  // 検証の有無 true:バックアップ・リストア完了後に検証処理を行う false:行わない

        /// <summary>
        /// アーカイブビットモード
        /// </summary>
        public int    iArchiveMode = 1;   // アーカイブビットモード 0:リセットしない 1:バックアップ時のみ実行 2:リストア時のみ実行 3:両モード共に実行

        /// <summary>
        /// アンファイナイズスキップ
        /// </summary>
        public bool    bSkipUnfinish = true;  // アンファイナイズスキップ true:アンファイナイズをスキップする false:スキップしない

        /// <summary>
        /// ミラー削除フラグ
        /// </summary>
        public bool    bMirrorDelete = false; // ミラーフラグ true:ミラーモードを使用する false:使用しない

        /// <summary>
        /// サーバーに登録している設定を後から更新した際のサーバー値
        /// </summary>
        public DateTime dtSettingUpdateDate = DateTime.MinValue; // サーバ設定値変更日時

        /// <summary>
        /// クライアントインストールフォルダ
        /// </summary>
        public string szInstallPath = string.Empty;  		// クライアントインストールフォルダパス

        /// <summary>
        /// プログラム動作フォルダパス
        /// </summary>
        public string szWorkFolder = string.Empty;				// プログラム動作フォルダパス

        /// <summary>
        /// 本社サーバー接続設定URL
        /// </summary>
        public string szConnectUrl = string.Empty;				// 本社サーバー接続設定URL

        /// <summary>
        /// 本社サーバー接続設定世代毎URL
        /// </summary>
        public string szConnectVersioningUrl = string.Empty;	// 本社サーバー接続設定世代毎URL

        /// <summary>
        /// 本社サーバー接続設定機能毎URL
        /// </summary>
        public string szConnectCgiUrl = string.Empty;			// 本社サーバー接続設定機能毎URL

        /// <summary>
        /// シリアルコード
        /// </summary>
        public string szSerialCode = string.Empty;   // ライセンス登録されてあったシリアルコード

        /// <summary>
        /// コレクションIDパス
        /// </summary>
        public string szCollection = string.Empty;  // DVD-R等でリストアを行なう場合に指定する検索フォルダ名

        /// <summary>
        /// ユーザーID
        /// </summary>
        public string szUserID = string.Empty;   // LAData認証に使用

        /// <summary>
        /// ユーザー認証パスワード
        /// </summary>
        public string szPassword = string.Empty;  // LAData認証に使用

        /// <summary>
        /// マスター名
        /// </summary>
        public string szMasterName = string.Empty;

        /// <summary>
        /// コメント
        /// </summary>
        public string szComment = string.Empty;   // ユーザーが任意入力できるコメント文

        /// <summary>
        /// 適用開始日付および時刻
        /// </summary>
        public DateTime dtBeginningDateTime = DateTime.Now;   // ライセンス登録(AddUser)した日付

        /// <summary>
        /// 適用終了日付および時刻
        /// </summary>
        public DateTime dtEndDateTime = DateTime.Now;  // ライセンス登録(AddUser)した日付から1年間後

        /// <summary>
        /// 予備エリア01
        /// </summary>
        public string szReservation01 = string.Empty;  // サーバー側から情報を保存してもらうための予備エリア01

        /// <summary>
        /// 予備エリア02
        /// </summary>
        public string szReservation02 = string.Empty; // サーバー側から情報を保存してもらうための予備エリア02

        /// <summary>
        /// 予備エリア03
        /// </summary>
        public string szReservation03 = string.Empty;  // サーバー側から情報を保存してもらうための予備エリア03

        /// <summary>
        /// WebDAV認証用コード
        /// </summary>
        public string szRegistCode = string.Empty;  // WebDAVアカウント識別コード

        /// <summary>
        /// 現在のプログラムバージョン
        /// </summary>
        public string szVersionCA = string.Empty; // 管理サイト側のプログラムバージョン

        /// <summary>
        /// 最終バックアップ日付
        /// </summary>
        public DateTime dtLastBackupDateTime = DateTime.Now;   // BackupExecによるバックアップが最後に行われた日付

        /// <summary>
        /// 実行状態
        /// </summary>
        public int iExecResultCA = -1; // BackupExecによって	バックアップ・リストアが最後に実行された状態

        /// <summary>
        /// リポジトリファイル再生成時刻
        /// </summary>
        public int iRecreateRepositoryTime = 50; // リポジトリファイルを再生成する時刻

        #endregion
    }
}
