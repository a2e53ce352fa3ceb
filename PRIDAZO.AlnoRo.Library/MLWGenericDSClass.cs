/*
 * Loads and saves backup settings by reading values from several parameter readers into a
 * MLWBackupInfoParamClass, and writing some of them back. It also converts directory and filter
 * settings between flat arrays and the list form their stores use. Most operations create their
 * own reader or store object and stop at the first one whose ErrorCode is nonzero, copying that
 * code into this instance's ErrorCode; success resets it to 0. The bCreateInstance flag is passed
 * to the ES, NS and FC readers. GUIFlag decides which retry count is read and whether the retry
 * count is written back.
 */
using System;
using System.Collections;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// 設定情報を保持するクラス（新NaviSphere用）
    /// </summary>
    public class MLWGenericDSClass
	{
		/// <summary>
		/// Connection インスタンスまたは Command インスタンスの作成を行うかどうかのフラグ
		/// </summary>
		private bool   bCreateInstance;
		
		/// <summary>
		/// 起動元の判断を行うフラグ
		/// </summary>
		private bool   GUIFlag;
		
		/// <summary>
		/// 最終エラーコード
		/// </summary>
		private int nErrorCode;
		
		/// <summary>
		/// エラーコードをセットする
		/// </summary>
		/// <param name="error">エラーコード値</param>
		private void SetErrorCode(int error){
			nErrorCode = error;
		}

		/// <summary>
		/// エラーコードを返す
		/// </summary>
		public int ErrorCode
		{
			get{
				return nErrorCode;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bCreateInstance">DBアクセスのインスタンスを作成するかどうか</param>
		public MLWGenericDSClass(bool bCreateInstance)
		{
			// GUIFlag keeps its default false here, so load reads Retry rather than GUIRetry, and
			// SaveData writes Retry back.
			this.bCreateInstance = bCreateInstance;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bCreateInstance">DBアクセスのインスタンスを作成するかどうか</param>
		/// <param name="GUIFlag">GUIからの起動かどうか</param>
		public MLWGenericDSClass(bool bCreateInstance, bool GUIFlag)
		{
			this.bCreateInstance = bCreateInstance;
			this.GUIFlag = GUIFlag;
		}

		/// <summary>
		/// 情報を読み込む
		/// </summary>
		/// <param name="obj">設定を格納したクラス</param>
		/// <param name="bAuthentication">認証処理を行うかどうかのフラグ</param>
		/// <returns>true：成功　false：失敗</returns>
		private bool load(ref MLWBackupInfoParamClass obj, bool bAuthentication)
		{
			// The caller's reference is replaced by a fresh object before anything is read, so on
			// any failure below the caller gets back a new, partly filled object rather than the
			// one passed in.
			obj = new MLWBackupInfoParamClass();
			// 取得する情報。パラメータマスタの値
			MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
			// 取得する情報。AccountFSのパラメータ情報
			MLWFundamentalESClass esInfo = new MLWFundamentalESClass(bCreateInstance);
			// The ES, NS and FC readers are checked in this order; the first nonzero ErrorCode is
			// copied into this instance and the later readers are not created. The
			// MLWBaseInfoClass instance above has no such check.
			if(esInfo.ErrorCode!=0)
			{
				SetErrorCode(esInfo.ErrorCode);
				return false;
			}
			// 取得する情報。NSのパラメータ情報
			MLWFundamentalNSClass nsInfo = new MLWFundamentalNSClass(bCreateInstance);
			if(nsInfo.ErrorCode!=0)
			{
				SetErrorCode(nsInfo.ErrorCode);
				return false;
			}
			// 取得する情報。OfflineFolderFSのパラメータ情報
			MLWFundamentalFCClass cmInfo = new MLWFundamentalFCClass(bCreateInstance);
			if(cmInfo.ErrorCode!=0)
			{
				SetErrorCode(cmInfo.ErrorCode);
				return false;
			}

			// パラメータマスタの値をセットする
			obj.szInstallPath = baseInfo.InstallPath;

			// ACCOUNTFSのパラメータ情報からセット
			obj.szWorkFolder = esInfo.Row.TempDir;
			obj.iSplitSize = Convert.ToInt32(nsInfo.Row.Split);
			obj.iTimeOut = Convert.ToInt32(nsInfo.Row.TimeOut);
			// Any nonzero Proxy value turns the global proxy on; SaveData writes it back as
			// exactly 1 or 0.
			if(Convert.ToSByte(nsInfo.Row.Proxy)==0)
			{
				obj.bGlobalProxyUse = false;
			}
			else
			{
				obj.bGlobalProxyUse = true;
			}
			obj.szProxyAddress = nsInfo.Row.Host;
			obj.iProxyPort = Convert.ToInt32(nsInfo.Row.Port);
			obj.szProxyUserName = nsInfo.Row.ProxyUserName;
			obj.szProxyPassword = nsInfo.Row.ProxyPassword;
			if(GUIFlag)
			{
				// GUI から起動された場合は GUIRetry の値を使用する
				obj.iRetry = nsInfo.Row.GUIRetry;
			}
			else
			{
				obj.iRetry = nsInfo.Row.Retry;
			}
			obj.iInterval = Convert.ToInt32(nsInfo.Row.Interval);
			obj.iCommit = Convert.ToInt32(nsInfo.Row.Commit);
			obj.szSerialCode = esInfo.Row.SerialCode;
			obj.iKeepGenerations = esInfo.Row.KeepGenerations;
			obj.bSubVersion = esInfo.Row.SubVersion;
			obj.bMirrorDelete = esInfo.Row.MirrorDelete;
			obj.szCollection = cmInfo.Row.CollectionFC;
			obj.szVersionCA = baseInfo.Version;
			obj.iArchiveMode = esInfo.Row.ArchiveMode;
			obj.bCheckDrive = esInfo.Row.DriveCheckFlg;
			obj.bFilterExt = esInfo.Row.FilterExt;
			obj.bFilterRegExp = esInfo.Row.FilterRegExp;
			obj.bSkipUnfinish = esInfo.Row.SkipUnfinishFlag;
			obj.bAutoShutdown = esInfo.Row.AutoShutdownFlag;
			// Only a value equal to SSL_ENABLE counts as enabled; any other stored value becomes
			// SSL_DISABLE, so bySSL holds one of the two.
			if(nsInfo.Row.SSL==Convert.ToSByte(MLWDefineClass.NS_SSL.SSL_ENABLE))
			{
				obj.bySSL = Convert.ToByte(MLWDefineClass.NS_SSL.SSL_ENABLE);
			}
			else
			{
				obj.bySSL = Convert.ToByte(MLWDefineClass.NS_SSL.SSL_DISABLE);
			}
			const string http = "http://";
			const string https = "https://";
			// CONNECT_URLをセットする
			if(!cmInfo.Row.DomainFC.StartsWith(http) && !cmInfo.Row.DomainFC.StartsWith(https))
			{
				if(obj.bySSL==1)
				{
					obj.szConnectUrl = https +　cmInfo.Row.DomainFC + cmInfo.Row.CollectionFC;
				}
				else
				{
					obj.szConnectUrl = http +　cmInfo.Row.DomainFC + cmInfo.Row.CollectionFC;
				}
			}
			else
			{
				if(obj.bySSL==1)
				{
					obj.szConnectUrl = cmInfo.Row.DomainFC.Replace(http,https) + cmInfo.Row.CollectionFC;
				}
				else
				{
					obj.szConnectUrl = cmInfo.Row.DomainFC + cmInfo.Row.CollectionFC;
				}
			}
			obj.szUserID = cmInfo.Row.DavIdFC;
			obj.szPassword = cmInfo.Row.DavPwdFC;
			// 認証サーバと情報の授受を行い、事業所情報を取得する
			MLWAuthenticationClass authentication = new MLWAuthenticationClass();
			// Authentication runs only when bAuthentication is true, and only after the URL and
			// credentials are filled in, because obj is handed over by ref and read there; obj may
			// refer to a different object afterwards. On failure ErrorCode ends holding
			// authentication.GetErrorCode(), which replaces the -8999 set just before it.
			if(bAuthentication && !authentication.CheckAuthentication(ref obj, GUIFlag))
			{
				SetErrorCode(-8999);
				this.SetErrorCode(authentication.GetErrorCode());
				return false;
			}
			// メール情報を設定する
			obj.szEMailAddress = esInfo.Row.EMailAddress;
			obj.bEMailLogViewFlag = esInfo.Row.EMailLogViewFlag;
			obj.iEMailLogTime = esInfo.Row.EMailLogViewTime;
			obj.EMailFlags = esInfo.Row.EMailRecieveFlags;
			obj.EMailUnExecWarnTerm = esInfo.Row.EMailUnExecWarnTerm;

			// EMAILの送受信を行わない場合、モードを 0 にする
			if(!esInfo.Row.EMailFlag)
			{
				// Clearing the flags before SetMailInfo means the server is sent 0 whenever mail
				// is turned off, whatever EMailRecieveFlags holds.
				obj.EMailFlags = 0;
			}

			// メールアドレスに変更が合った場合、サーバにもその旨送信する
			if(bAuthentication && !authentication.SetMailInfo(obj, obj.szEMailAddress, obj.EMailFlags))
			{
				SetErrorCode(-8999);
				this.SetErrorCode(authentication.GetErrorCode());
				return false;
			}
			SetErrorCode(0);
			return true;
		}

		/// <summary>
		/// 情報を読み込む
		/// </summary>
		/// <param name="obj">設定を格納したクラス</param>
		/// <param name="bAuthentication">認証処理を行うかどうかのフラグ</param>
		/// <returns>true：成功　false：失敗</returns>
		public bool LoadData(ref MLWBackupInfoParamClass obj, bool bAuthentication)
		{
			return load(ref obj, bAuthentication);
		}

		/// <summary>
		/// Same as the other overload, with authentication always on.
		/// </summary>
		public bool LoadData(ref MLWBackupInfoParamClass obj)
		{
			return load(ref obj, true);
		}

		/// <summary>
		/// 設定を更新する
		/// </summary>
		/// <returns></returns>
		public bool UpdateData()
		{
			return false;
		}

		/// <summary>
		/// 設定情報を取得する。
        ///   前回の設定はそれぞれ個別の引数によって取得する。
        /// </summary>
        /// <param name="pathDirectorySetting"></param>
        /// <returns></returns>
        public bool GetDirectorySetting(ref String[] pathDirectorySetting)
		{
			// On success the caller's array is replaced with one BackupPath per stored entry, in
			// the store's order, and an empty store gives an empty array. On failure the caller's
			// array is left untouched.
			ArrayList list = null;
        	MLWFundamentalDSClass ds = new MLWFundamentalDSClass();
			if(ds.GetParams(ref list))
			{
                // 引数を設定
				pathDirectorySetting = new String[list.Count];
				for(int cnt = 0; cnt < list.Count; cnt++)
				{
					MLWFundamentalDSClass.DirectorySetting item = (MLWFundamentalDSClass.DirectorySetting)list[cnt];
					pathDirectorySetting[cnt] = item.BackupPath;
				}

				this.SetErrorCode(0);				
				return true;
			}
			else
			{
				this.SetErrorCode(ds.ErrorCode);
				return false;
			}
		}

		/// <summary>
		/// 設定情報を更新する。
		///   前回の設定はそれぞれ個別の引数で更新する。
		/// </summary>
		/// <param name="pathDirectorySetting"></param>
		/// <returns></returns>
        public bool SetDirectorySetting(String[] pathDirectorySetting)
		{
            // 登録する情報を取得
			ArrayList list = new ArrayList();
			// A null array throws here; an empty array passes an empty list to SetParams.
			for(int i = 0; i < pathDirectorySetting.Length; i++)
			{
				MLWFundamentalDSClass.DirectorySetting outParam;
				outParam.BackupPath 		= pathDirectorySetting[i];
				list.Add(outParam);
			}

            // 登録
			MLWFundamentalDSClass ds = new MLWFundamentalDSClass();
			if(ds.SetParams(list))
			{
				this.SetErrorCode(0);				
				return true;
			}
			else
			{
				this.SetErrorCode(ds.ErrorCode);
				return false;
			}
		}

		/// <summary>
		/// 設定情報を取得する。
		///   前回の設定はそれぞれ個別の引数によって取得する。
		/// </summary>
		/// <param name="bFilterCheck"></param>
		/// <param name="sFilter"></param>
		/// <param name="nMode"></param>
		/// <returns></returns>
        public bool GetFilterSetting(ref bool[] bFilterCheck, ref string[] sFilter, ref MLWFundamentalFSClass.FilterMode[] nMode)
		{
			MLWFundamentalFSClass.FilterSetting[] filterSet = null;
			// If reading fails, false is returned at once and the caller's arrays are left as
			// they were.
			bool ret = GetFilterSetting(ref filterSet);
			if(!ret)
			{
				return false;
			}
			// Each FilterSetting is split into three parallel arrays of the same length. nType is
			// dropped, and the array overload of SetFilterSetting stores 0 for it.
			int index = 0;
			bFilterCheck = new bool[filterSet.Length];
			sFilter = new string[filterSet.Length];
			nMode = new MLWFundamentalFSClass.FilterMode[filterSet.Length];
			foreach(MLWFundamentalFSClass.FilterSetting i in filterSet)
			{
				bFilterCheck[index] = i.bCheckFilter;
				sFilter[index] = i.sFilter;
				nMode[index] = i.nMode;
				index++;
			}
			return ret;
		}

		/// <summary>
        /// 設定情報を取得する。
		/// </summary>
		/// <param name="filterSet"></param>
		/// <returns></returns>
        public bool GetFilterSetting(ref PRIDAZO.AlnoRo.Library.MLWFundamentalFSClass.FilterSetting[] filterSet)
		{
			// 復元対象外
			ArrayList list = null;
        	MLWFundamentalFSClass fs = new MLWFundamentalFSClass();
			if(fs.GetParams(ref list))
			{
				// Each entry is copied field by field into a new array of the same length; on
				// failure filterSet keeps the caller's value.
				filterSet = new MLWFundamentalFSClass.FilterSetting[list.Count];
				for(int cnt = 0; cnt < list.Count; cnt++)
				{
					MLWFundamentalFSClass.FilterSetting item = (MLWFundamentalFSClass.FilterSetting)list[cnt];
        			filterSet[cnt].bCheckFilter 	= item.bCheckFilter;
					filterSet[cnt].sFilter 			= item.sFilter;
					filterSet[cnt].nMode 			= item.nMode;
					filterSet[cnt].nType 			= item.nType;
				}

				this.SetErrorCode(0);				
				return true;
			}
			else
			{
				this.SetErrorCode(fs.ErrorCode);
				return false;
			}
		}

		/// <summary>
        /// 設定情報を登録する。
        ///   前回の設定はそれぞれ個別の引数によって登録する。
		/// </summary>
		/// <param name="bFilterCheck"></param>
		/// <param name="sFilter"></param>
		/// <param name="nMode"></param>
		/// <returns></returns>
        public bool SetFilterSetting(bool[] bFilterCheck, string[] sFilter, MLWFundamentalFSClass.FilterMode[] nMode)
		{
			MLWFundamentalFSClass.FilterSetting[] outParam;
			ArrayList list = new ArrayList();
			// The length of bFilterCheck sets the count; sFilter and nMode must be at least that
			// long, or indexing throws.
			outParam = new MLWFundamentalFSClass.FilterSetting[bFilterCheck.Length];
			for(int i = 0; i < bFilterCheck.Length; i++)
			{
				outParam[i].bCheckFilter	= bFilterCheck[i];
				outParam[i].sFilter			= sFilter[i];
				outParam[i].nMode			= nMode[i];
				// Settings built from the flat arrays always get nType 0.
				outParam[i].nType			= 0;
				list.Add(outParam);
			}
			return SetFilterSetting(outParam);
		}

		/// <summary>
        /// 設定情報を登録する。
		/// </summary>
		/// <param name="filterSet"></param>
		/// <returns></returns>
        public bool SetFilterSetting(MLWFundamentalFSClass.FilterSetting[] filterSet)
		{
            // 登録する情報を取得
			MLWFundamentalFSClass.FilterSetting outParam;
			ArrayList list = new ArrayList();
			for(int i = 0; i < filterSet.Length; i++)
			{
				// Each element is copied into a fresh FilterSetting before it is added, so the
				// list holds one boxed copy per element.
				outParam = new MLWFundamentalFSClass.FilterSetting();
				outParam.bCheckFilter 	= filterSet[i].bCheckFilter;
				outParam.sFilter 		= filterSet[i].sFilter;
				outParam.nMode 			= filterSet[i].nMode;
				outParam.nType 			= filterSet[i].nType;
				list.Add(outParam);
			}

            // 登録
			MLWFundamentalFSClass fs = new MLWFundamentalFSClass();
			if(fs.SetParams(list))
			{
				this.SetErrorCode(0);				
				return true;
			}
			else
			{
				this.SetErrorCode(fs.ErrorCode);
				return false;
			}
		}

		/// <summary>
		/// 情報を書き込む
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool SaveData(MLWBackupInfoParamClass obj)
		{
			// 引数が NULL の場合は処理の続行が不可能なのでエラーを返す
			if(obj==null)
			{
				SetErrorCode(-50);
				return false;
			}

			// 取得する情報。パラメータマスタの値
			MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
			// 取得する情報。AccountFSのパラメータ情報
			MLWFundamentalESClass esInfo = new MLWFundamentalESClass(bCreateInstance);
			if(esInfo.ErrorCode!=0)
			{
				SetErrorCode(esInfo.ErrorCode);
				return false;
			}

			// Only these ES fields are written; the mail, shutdown and skip settings that load
			// reads are left as stored.
			esInfo.Row.TempDir				= obj.szWorkFolder;
			esInfo.Row.SerialCode			= obj.szSerialCode;
			esInfo.Row.KeepGenerations		= obj.iKeepGenerations;
			esInfo.Row.SubVersion			= obj.bSubVersion;
			esInfo.Row.MirrorDelete			= obj.bMirrorDelete;
			esInfo.Row.ArchiveMode			= obj.iArchiveMode;
			esInfo.Row.DriveCheckFlg		= obj.bCheckDrive;
			esInfo.Row.FilterExt			= obj.bFilterExt;
			esInfo.Row.FilterRegExp			= obj.bFilterRegExp;
			// ES is saved before NS is read. If the NS steps below fail, the ES changes stay saved
			// and false is still returned.
			if(!esInfo.SetParam())
			{
				SetErrorCode(esInfo.ErrorCode);
				return false;
			}

			// 取得する情報。NSのパラメータ情報
			MLWFundamentalNSClass nsInfo = new MLWFundamentalNSClass(bCreateInstance);
			if(nsInfo.ErrorCode!=0)
			{
				SetErrorCode(nsInfo.ErrorCode);
				return false;
			}
			nsInfo.Row.Split		= obj.iSplitSize;
			nsInfo.Row.TimeOut		= obj.iTimeOut;
			nsInfo.Row.Host			= obj.szProxyAddress;
			nsInfo.Row.Port			= obj.iProxyPort;
			// A GUI-started instance leaves Retry as stored; GUIRetry, which load uses in that
			// case, is not written here.
			if(!GUIFlag)
			{
				nsInfo.Row.Retry	= obj.iRetry;
			}
			nsInfo.Row.Interval			= obj.iInterval;
			if(obj.bGlobalProxyUse)
			{
				nsInfo.Row.Proxy		= 1;
			}
			else
			{
				nsInfo.Row.Proxy		= 0;
			}
			nsInfo.Row.ProxyUserName		= obj.szProxyUserName;
			nsInfo.Row.ProxyPassword		= obj.szProxyPassword;

			// SSL, the connection URL and the FC credentials are not saved by this method.
			if(!nsInfo.SetParam())
			{
				SetErrorCode(nsInfo.ErrorCode);
				return false;
			}
			SetErrorCode(0);
			return true;
		}
	}
}
