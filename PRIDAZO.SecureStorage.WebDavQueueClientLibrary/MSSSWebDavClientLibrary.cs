using System;
using System.Collections;
using System.Text;
using System.IO;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.AlnoRo.StringRecordLibrary;
using PRIDAZO.SecureStorage.HashCodeLibrary;
using PRIDAZO.SecureStorage.ZipLibrary;

namespace PRIDAZO.SecureStorage.WebDavQueueClientLibrary
{
    /// <summary>
	/// バージョニングアーカイブシステムへのアップロード情報クラス
	/// </summary>
	public class MSSSVersioningInfoDataClass
	{
		/// <summary>
		/// DAV空間上でのコレクションパス
		/// </summary>
		public string DavFilePath;
		/// <summary>
		/// オリジナルドキュメントの日時情報(O:Y1999 M1:N123 D2:K3456)
		/// </summary>
		public string OriginalFileStamp;
		/// <summary>
		/// オリジナルドキュメントのハッシュ値
		/// </summary>
		public string OriginalFileHash;
		/// <summary>
		/// オリジナルドキュメントのファイルサイズ
		/// </summary>
		public long OriginalFileSize;
		/// <summary>
		/// アーカイブサイズ
		/// </summary>
		public long ArchiveSize;
		/// <summary>
		/// ファイル更新ステータス
		/// </summary>
		public int UpdateType;
		/// <summary>
		/// ファイルの属性
		/// </summary>
		public int FileAttributes;
		/// <summary>
		/// コレクションか否かのフラグ
		/// </summary>
		public bool Collection;
		/// <summary>
		/// アクティビティー名
		/// </summary>
		public string ActivityName;
		/// <summary>
		/// アーカイブ形式
		/// </summary>
		public string ArchiveMode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSVersioningInfoDataClass()
		{
			DavFilePath = "";
			OriginalFileStamp = "";
			OriginalFileHash = "";
			OriginalFileSize = 0;
			ArchiveSize = 0;
            // The update status is kept as a plain int, so NEW_FILE is converted here, and readers
            // must convert it back to VersionUpdateType.
            UpdateType = Convert.ToInt32(MSSSWebDavClass.VersionUpdateType.NEW_FILE);
			FileAttributes = 0;
			Collection = false;
			ActivityName = "";
			ArchiveMode = "";
		}
	}

	// MSSSClientのイベント情報を通知するデリゲート
    public delegate void MSSSBackGroundErrorEvent(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo);
    /// <summary>
    /// NowCount and MaxNum are copied from the message being processed. Messages that leave them
    /// unset report 0 of 0, so a listener should not divide by MaxNum without checking it.
    /// </summary>
    public delegate void MSSSBackGroundProgressEvent(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo);

	/// <summary>
	/// キューメッセージ情報クラス(基本形)
	/// </summary>
	public class MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// キューの種類
		/// </summary>
		public MessageType QueueType;

		/// <summary>
		/// メッセージ種別(エラー種別通知用も含む)
		/// </summary>
		public enum MessageType
		{
			// WebDAVの各イベントの情報
			EndEvent = 0, 
			UploadFile = 1,
			DownloadFile = 2,
			MakeCollection = 3,
			FileCopy = 4,
			FileDelete = 5,
			TransactionCommit = 6,
			PropPatch = 7,
			FileMove = 8,
			UploadVersioningFile = 9,
			CgiCall = 10,
			UploadFileSkip = 11,
			/// <summary>
			/// OtherEvent and NullEvent are set far above the other values so that new WebDAV
			/// message kinds can be numbered without clashing with them.
			/// </summary>
			OtherEvent = 998,
			NullEvent = 999,
			/// <summary>
			/// These values fall between CgiCall and OtherEvent numerically but are declared later,
			/// so code should test by name and not by value ranges.
			/// </summary>
			Optimize = 101,
			Repair = 102,
			Notify = 103,			// 通知メッセージ（通知だけして何もしない）
			UploadTextData = 104,	// テキストデータをアップロードする
			// Names the other folders use: those the worker raises under another name are aliases
			// (a skipped upload still advances the upload progress), the rest have their own value.
			UploadFileCompleted = UploadFile,
			UploadFileProgress = UploadFileSkip,
			DeleteFileCompleted = FileDelete,
			MakeCollectionCompleted = MakeCollection,
			Download = DownloadFile,
			DAV_される_PUT = UploadFile,
			DAV_される_PUT_RETRY = UploadFileSkip,
			CacheProgress = 105,
			BackupInfoMessage = 106,
			LogClearMessage = 107,
			ABORT = 108,
			CHCECK = 109,
			Log = 110,
			DirectEvent = 111,
			BACKUPINFO_BACKGROUND_PROGRESS = 112
		};
	}

	/// <summary>
	/// キューメッセージ内容クラス:終了
	/// </summary>
	public class MSSSEndMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSEndMessageDataClass()
		{
			// Queuing this message marks the end of processing for the background queue.
			QueueType = MessageType.EndEvent;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:アップロード
	/// </summary>
	public class MSSSUploadMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// アップロードファイル名(フルパス)
		/// </summary>
		public string LocalFile;
        /// <summary>
        /// アップロード先ファイル名
        /// </summary>
        public string UploadFile;
		/// <summary>
		/// オリジナルファイル名(<−どこを基準のフォルダにするか。バックアップファイルを見分けるのに使用)
		/// </summary>
		public string OriginalFile;
		/// <summary>
		/// ソースのフルパス(フォルダおよびファイル)
		/// </summary>
		public string SourceFullPath;
		/// <summary>
		/// データベースに登録するか否かのフラグ
		/// </summary>
		public bool DataBaseFlag;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int NowCount;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int MaxNum;
		/// <summary>
		/// バージョニングアーカイブシステムへのアップロード情報
		/// </summary>
        public MSSSVersioningInfoDataClass VersioningInfo;
		/// <summary>
		/// バックアップファイルフラグ
		/// </summary>
        public bool BackupFlag;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSUploadMessageDataClass()
		{
			// The string fields start as empty strings rather than null, so later code can test
			// for "" without a null check. The other message constructors follow the same rule.
			LocalFile = "";
			UploadFile = "";
			OriginalFile = "";
			SourceFullPath = "";
			// VersioningInfo is not created here and stays null unless the sender sets it, so code
			// reading it must check for null.
			QueueType = MessageType.UploadFile;
		}
	}

    /// <summary>
    /// キューメッセージ内容クラス:アップロード省略
    /// </summary>
    public class MSSSUploadSkipMessageDataClass : MSSSBaseMessageQueueDataClass
    {
        /// <summary>
        /// アップロードファイル名(フルパス)
        /// </summary>
        public string LocalFile;
        /// <summary>
        /// オリジナルファイル名(<−どこを基準のフォルダにするか。バックアップファイルを見分けるのに使用)
        /// </summary>
        public string OriginalFile;
        /// <summary>
        /// データベースに登録するか否かのフラグ
        /// </summary>
        public bool DataBaseFlag;
        /// <summary>
        /// 進捗状況
        /// </summary>
        public int NowCount;
        /// <summary>
        /// 進捗状況
        /// </summary>
        public int MaxNum;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MSSSUploadSkipMessageDataClass()
        {
            LocalFile = "";
            OriginalFile = "";
            QueueType = MessageType.UploadFileSkip;
        }
    }

    /// <summary>
    /// キューメッセージ内容クラス:ダウンロード
    /// </summary>
    public class MSSSDownloadMessageDataClass : MSSSBaseMessageQueueDataClass
    {
        /// <summary>
        /// ダウンロードファイル名(フルパス)
        /// </summary>
        public string DownloadFile;
		/// <summary>
		/// オリジナルファイル名(<−どこを基準のフォルダにするか。バックアップファイルを見分けるのに使用)
		/// </summary>
		public string OriginalFolder;
        /// <summary>
        /// アーカイブフォーマット
        /// </summary>
		public string ArchiveMode;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSDownloadMessageDataClass()
		{
			DownloadFile = "";
			OriginalFolder = "";
			// The default archive format is taken from position 1 of
			// MSSSWebDavClass.ArchiveModeList. That list must keep at least two entries in the
			// same order, or this constructor throws or picks a different format.
			ArchiveMode = MSSSWebDavClass.ArchiveModeList[1];
			QueueType = MessageType.DownloadFile;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:コレクションの作成
	/// </summary>
	public class MSSSMakeCollectionMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// コレクション名
		/// </summary>
		public string CollectionName;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSMakeCollectionMessageDataClass()
		{
			CollectionName = "";
			QueueType = MessageType.MakeCollection;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:ファイルのコピー
	/// </summary>
	public class MSSSFileCopyMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// ファイルコピー時に使用するソースのファイル名
		/// </summary>
		public string SourceFileName;
		/// <summary>
		/// ファイルコピー時に使用する保存先のファイル名
		/// </summary>
		public string DestFileName;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int NowCount;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int MaxNum;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSFileCopyMessageDataClass()
		{
			SourceFileName = "";
			DestFileName = "";
			QueueType = MessageType.FileCopy;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:リモートファイルの削除
	/// </summary>
	public class MSSSFileDeleteMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// 削除対象のファイル名(フルパス)
		/// </summary>
		public string TargetFileName;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int NowCount;
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int MaxNum;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSFileDeleteMessageDataClass()
		{
			TargetFileName = "";
			QueueType = MessageType.FileDelete;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:トランザクションコミットによる抑止解除
	/// </summary>
	public class MSSSTranCommitMessageDataClass : MSSSBaseMessageQueueDataClass
	{
		/// <summary>
		/// 抑止解除対象のコレクション名
		/// </summary>
		public string TargetCollectionName;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSTranCommitMessageDataClass()
		{
			TargetCollectionName = "";
			QueueType = MessageType.TransactionCommit;
		}
	}

    /// <summary>
    /// キューメッセージ内容クラス:プロパティを更新
    /// </summary>
    public class MSSSPropPatchMessageDataClass : MSSSBaseMessageQueueDataClass
    {
        /// <summary>
        /// 更新対象のコレクション名
        /// </summary>
        public string TargetCollectionName;
        /// <summary>
        /// プロパティ一覧
        /// </summary>
        public string[] PropertyNames = { "" };
        /// <summary>
        /// プロパティ一覧
        /// </summary>
        public string[] PropertyValues = { "" };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MSSSPropPatchMessageDataClass()
        {
            // PropertyNames and PropertyValues each start with one empty entry rather than being
            // empty arrays. They are matched by index, so both must be kept the same length.
            TargetCollectionName = "";
            QueueType = MessageType.PropPatch;
        }
    }

	/// <summary>
	/// キューメッセージ内容クラス:ファイルの移動
	/// </summary>
	public class MSSSFileMoveMessageDataClass : MSSSBaseMessageQueueDataClass
    {
        /// <summary>
        /// ファイル移動時に使用するソースのファイル名
        /// </summary>
        public string SourceFileName;
        /// <summary>
        /// ファイル移動時に使用する保存先のファイル名
        /// </summary>
        public string DestFileName;
        /// <summary>
        /// ファイル移動時のコピー動作の有無
        /// </summary>
        public bool PureMoveFlag;
        /// <summary>
        /// 進捗状況
        /// </summary>
        public int NowCount;
        /// <summary>
        /// 進捗状況
        /// </summary>
        public int MaxNum;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSFileMoveMessageDataClass()
		{
			SourceFileName = "";
			DestFileName = "";
            // False by default, so the copy step of the move is done unless the sender sets this
            // flag.
            PureMoveFlag = false;
			QueueType = MessageType.FileMove;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:バージョニングファイルのアップロード
	/// </summary>
	public class MSSSVersioningUploadMessageDataClass : MSSSBaseMessageQueueDataClass
    {
        /// <summary>
        /// アップロードするファイル名(フルパス)
        /// </summary>
        public string VersioningFile;
        /// <summary>
        /// アップロード先のファイル名(フルパス)
        /// </summary>
        public string UploadFile;
        /// <summary>
        /// バージョニングアーカイブシステムへのアップロード情報
        /// </summary>
        public MSSSVersioningInfoDataClass VersioningInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MSSSVersioningUploadMessageDataClass()
        {
            // VersioningInfo is not set here, so a sender must fill it in before queuing or the
            // receiver will see null.
            VersioningFile = "";
            UploadFile = "";
            QueueType = MessageType.UploadVersioningFile;
        }
    }

    /// <summary>
    /// キューメッセージ内容クラス:CGIスクリプトの実行
    /// </summary>
    public class MSSSCgiCallMessageDataClass : MSSSBaseMessageQueueDataClass
    {
		/// <summary>
		/// 実行CGIの種類
		/// </summary>
		public MSSSWebDavClass.CgiScriptType CgiType;
		/// <summary>
		/// ターゲットリポジトリ
		/// </summary>
		public string TargetRepository;
		/// <summary>
		/// バックグラウンド処理の進捗状況の通知先ハンドル
		/// </summary>
		public MSSSBackGroundProgressEvent ProgressHandler;
		/// <summary>
		/// Empty by default, like EndRevision, meaning that no revision range was given.
		/// </summary>
		public string StartRevision;
		public string EndRevision;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSCgiCallMessageDataClass()
		{
			TargetRepository = "";
			StartRevision = "";
			EndRevision = "";
			// Null means no progress is reported for this script call, so code raising progress
			// events must check it before calling.
			ProgressHandler = null;
			QueueType = MessageType.CgiCall;
		}
	}

	/// <summary>
	/// キューメッセージ内容クラス:テキストデータのアップロード
	/// </summary>
	public class MSSSUploadTextMessageDataClass : MSSSBaseMessageQueueDataClass
	{
        /// <summary>
        /// アップロード先ファイル名
        /// </summary>
        public string UploadFile;
        /// <summary>
        /// 文字コード
        /// </summary>
        public Encoding TextEncode = Encoding.UTF8;
        /// <summary>
        /// テキストデータ
        /// </summary>
        public string TextData;
        /// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSUploadTextMessageDataClass()
		{
            // TextEncode keeps its UTF-8 default unless the sender replaces it, and TextData is
            // turned into bytes with that encoding.
            UploadFile = "";
            TextData = "";
			QueueType = MessageType.UploadTextData;
		}
	}

	/// <summary>
	/// ArrayListのStringにおける降順のIComparer実装クラス
	/// </summary>
	public class MSSSStrDescComparer : IComparer
	{
		/// <summary>
		/// 文字列の比較を行う
		/// </summary>
		/// <param name="x">文字列1</param>
		/// <param name="y">文字列2</param>
		public int Compare(object x, object y)
		{
			// A null x fails the type check too, so nulls are rejected with ArgumentException
			// rather than sorted to one end as the default comparer would do.
			if (!(x is String))
			{
                throw new ArgumentException("MSSSStrDescComparer String型でなければなりません。", "x");
			}
			// Both arguments are checked before comparing, so a mixed list throws as soon as a
			// non-string element is compared.
			if (!(y is String))
			{
                throw new ArgumentException("MSSSStrDescComparer String型でなければなりません。", "y");
			}
			// Arguments are swapped (y compared to x) so sorting gives descending order; for
			// example "b" sorts before "a". CompareTo is culture-sensitive, so the order follows
			// the current culture rather than plain character codes.
			return (((String)y).CompareTo((String)x));
		}
	}
}
