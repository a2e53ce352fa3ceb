/*
 * Walks a folder tree depth-first and collects into a caller-supplied list the paths of files that
 * match a search pattern and pass the backup checks. Search lists one folder's files, skips those
 * that are too large in archive mode 2 or whose path fails CheckProhibitionString, and drops those
 * hit by an enabled extension, regex or absolute-path filter, using IsFilterInPath for directory
 * filters. It then recurses into each subfolder. Skip and exclusion counts build up in public
 * fields, and every folder's file count is added to a static total and to MLWBackup.iPrg_LoopMax.
 * A false result means the walk stopped, either because a stop was requested or because of a
 * path-too-long result.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using PRIDAZO.AlnoRo.Backup;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Backup
{
	// ファイル検索

	/*
     * ファイル・ディレクトリを再帰的に検索するクラス
     */
	public class MLWFindFile
	{
		// パス名に問題がある
		private const int ErrorInvalidPath = -40;
		// ファイルサイズ超過
		private const int SkipFileSizeOver = -33;
		// パスが長すぎる
		private const int ErrorPathTooLong = -32;

		/// <summary>
		/// Files of the folder being scanned; a nested Search call overwrites it only after this
		/// folder's loop has finished.
		/// </summary>
		private String[] filesTemp;
		private MLWLogManagerClass log;

		/// <summary>
		/// Static, so this total is shared by all instances and is never reset here.
		/// </summary>
		private static int iTotalCnt;

		/// <summary>
		/// Reset at the start of every Search call; set only when the progress update asks to stop,
		/// so callers can tell a user stop from an error.
		/// </summary>
		public bool bAbort = false;

		private MLWBackupInfoParamClass mlwBackupInfoParamClass;

		/// <summary>
		/// Neither counter is reset by Search, so both add up over recursive calls and repeated
		/// searches on one instance.
		/// </summary>
		public int nExclusionCnt;
		public int nSkipCnt;

		public MLWFindFile( MLWLogManagerClass paramLog, MLWBackupInfoParamClass paramBackupInfo)
		{
			// The log and backup parameters are kept for all later calls; iArchiveMode and the
			// filter flags are read from them on each check.
			log = paramLog;
			mlwBackupInfoParamClass = paramBackupInfo;
		}

        /// <summary>
        /// フィルター対象のディレクトリ内にファイルがある場合trueを返す
        /// </summary>
        /// <param name="filterPath">フィルター対象にしたいディレクトリ</param>
        /// <param name="checkPath">検査するファイルパス</param>
        /// <returns>指定ディレクトリ内ならtrue</returns>
        public static bool IsFilterInPath(string filterPath, string checkPath)
        {
            // Splitting on backslash keeps empty segments, so "C:\Data\" gives "C:", "Data" and
            // "".
            string[] file_path = checkPath.Split(new string[] { @"\" }, StringSplitOptions.None);
            string[] filter_path = filterPath.Split(new string[] { @"\" }, StringSplitOptions.None);
            bool return_value = false;

            // フィルターがファイルパスより長かったらfalse
            if(filter_path.Length > file_path.Length)
            {
                // A filter with more segments than the path cannot be a prefix of it.
                return return_value;
            }
            else
            {
                bool in_path = true;

                // Compares whole segments, ignoring case: "C:\Data" matches "c:\data\a.txt" but
                // not "C:\DataX\a.txt", unlike a plain string prefix test.
                for (int i = 0;i < filter_path.Length; i++)
                {
                    if(String.Compare(filter_path[i], file_path[i], true) == 0)
                    {
                        in_path = true;
                    }
                    else
                    {
                        in_path = false;
                        break;
                    }
                }

                if(in_path)
                {
                    return_value = true;
                }
                // A path equal to the filter also returns true; the caller handles that case
                // itself.
                return return_value;
            }
        }

		/*
		 * パス中の禁止文字チェック
		 */
        public int CheckProhibitionString(string sPath)
		{
			// Returns either 0 (acceptable) or ErrorInvalidPath.
			int iRet = 0;   // パス中に禁止文字はない

			char[] arrChar = { '#', '%' };

			try
			{
				// Settings are loaded on every call, and any exception here or below goes to the
				// catch, so the path is then reported as invalid.
				MLWBaseInfoClass BaseClass = new MLWBaseInfoClass();
				string sInstallPath = BaseClass.GetInstallPath();

				Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");

				MLWFundamentalESClass fundamental = new MLWFundamentalESClass(sInstallPath);

				object systemFlag = fundamental.Row["PRIDAZOSystemFlag"];

				// #%チェック
				if (sPath.IndexOfAny(arrChar) >= 0)
				{
					return ErrorInvalidPath;
				}

				// 末尾の全角スペースチェック
				if (sPath.EndsWith("　"))
				{
					return ErrorInvalidPath;
				}

                // S-JIS 変換チェック
                if (mlwBackupInfoParamClass.iArchiveMode == 2)
                {
                    UnicodeEncoding unicode = new UnicodeEncoding();
                    // Converts the UTF-16 bytes to Shift_JIS and decodes them back; characters
                    // Shift_JIS cannot hold come back replaced, so the strings differ and the path
                    // is rejected.
                    byte[] temp = Encoding.Convert(unicode, enc, unicode.GetBytes(sPath));
                    if (sPath.CompareTo(enc.GetString(temp)) != 0)
                    {
                        iRet = ErrorInvalidPath;
                    }
                }

            }
            catch
			{
				iRet = ErrorInvalidPath;
			}

			return iRet;
		}

		// 再帰的に検索し、ファイルパスを配列に格納する
		public bool Search(String dir, String file, ArrayList alFiles)
		{
            // fsArray is filled by ref; if it comes back null, all exclusion filters below are
            // skipped.
            MLWFundamentalFSClass ScFilter = new MLWFundamentalFSClass(new MLWBaseInfoClass().GetInstallPath());
            ArrayList fsArray = null;
            ScFilter.GetParams(ref fsArray);

            bAbort = false;

			try
			{
				// コピー元のフォルダを取得
				filesTemp = Directory.GetFiles(dir, file);
			}
			catch
			{
				// An unreadable folder is logged and counted as skipped, but true is returned so
				// the parent goes on with its other subfolders.
				int iRetry = ErrorInvalidPath;

				// 詳細ログ
				log.DetailLogOut( "バックアップ処理", iRetry.ToString(), MLWBackup.err.GetErrorMessage( iRetry) + " [" + dir + "]", "[" + dir + "]はフォルダ名に問題がある為バックアップ対象外としました。", MLWLogManagerClass.LogType.INFO);

				nSkipCnt++;

				return true;
			}

			// 検出ファイル数
			Int32 fileNum = filesTemp.Length;

			// 合計検出ファイル数の更新
			iTotalCnt += fileNum;
			// Counted before any filtering, so skipped and excluded files still add to the
			// progress maximum.
			MLWBackup.iPrg_LoopMax += fileNum;

			if( fileNum >= 0) 
			{
				// 上限サイズ
				long upperLimit = 2147483647;
				
				// ファイルのパスを配列に格納する
				foreach( string fPath in  filesTemp)
				{
					// Set for directory paths; it changes how an exact match against an
					// absolute-path filter is treated.
					bool bForceIgnore = false;

					if( Directory.Exists(fPath) == true ){
						bForceIgnore = true;

					}

					// 対象外ディレクトリ、ファイルチェック
					if(mlwBackupInfoParamClass.iArchiveMode == 2
						&& new System.IO.FileInfo(fPath).Length > upperLimit)
					{
                        // Only in archive mode 2 are files larger than Int32.MaxValue bytes
                        // skipped.
                        int iRetry = SkipFileSizeOver;

						// 詳細ログ
						log.DetailLogOut( "バックアップ処理", iRetry.ToString(), MLWBackup.err.GetErrorMessage( iRetry) + " [" + fPath + "]", "[" + fPath + "]はファイルサイズが大きすぎる為バックアップ対象外としました。", MLWLogManagerClass.LogType.INFO);

						nSkipCnt++;

						continue;
					}

					// ErrorPathTooLong stops the whole search with false; any other nonzero result
					// skips only this file.
					int iRet = CheckProhibitionString( fPath);
					if( iRet != 0 )
					{
						// 詳細ログ
						if( iRet == ErrorPathTooLong)
						{
							log.DetailLogOut( "バックアップ処理", iRet.ToString(), MLWBackup.err.GetErrorMessage( iRet), MLWBackup.err.GetErrorMessage( iRet), MLWLogManagerClass.LogType.ERROR);
							MLWBackup.UpdateProgress( MLWBackup.err.GetErrorMessage(iRet));
							return false;
						}
						else
						{
							log.DetailLogOut( "バックアップ処理", iRet.ToString(), MLWBackup.err.GetErrorMessage( iRet) + " [" + fPath + "]", "[" + fPath + "]はパス名に問題がある為バックアップ対象外としました。", MLWLogManagerClass.LogType.INFO);
							nSkipCnt++;
						}
					}
					else
					{
						// 除外ファイル名チェック
						if( fsArray != null ){
							bool bExclusion = false;

                            // The first matching filter excludes the file and ends the loop;
                            // filters with bCheckFilter false are ignored.
                            foreach (MLWFundamentalFSClass.FilterSetting fs in fsArray)
							{
								if( fs.bCheckFilter )
                                {
                                    // フィルタ: 拡張子
                                    if (mlwBackupInfoParamClass.bFilterExt == true && fs.nMode == MLWFundamentalFSClass.FilterMode.WILD)
                                    {
                                        if (fs.sFilter == string.Empty)
                                        {
                                            // An empty pattern matches nothing and moves on to the
                                            // next filter.
                                            continue;
                                        }

                                        // The extension is compared without its dot, ignoring
                                        // case: "photo.JPG" gives "JPG", which matches the filter
                                        // "jpg".
                                        if (Path.GetExtension(fPath).Replace(".", "").Equals(fs.sFilter, StringComparison.OrdinalIgnoreCase))
                                        {
                                            bExclusion = true;
                                            break;
                                        }
                                    }

                                    // フィルタ: 正規表現フィルタ
                                    if (mlwBackupInfoParamClass.bFilterRegExp == true && fs.nMode == MLWFundamentalFSClass.FilterMode.REGEXP)
                                    {
                                        if (fs.sFilter == string.Empty)
                                        {
                                            continue;
                                        }

                                        // The pattern runs over the full path, so "temp" also
                                        // excludes every file under a folder named temp.
                                        if (Regex.Matches(fPath, fs.sFilter, RegexOptions.IgnoreCase).Count > 0)
                                        {
                                            bExclusion = true;
                                            break;
                                        }
                                    }

                                    // フィルタ：絶対パス名
                                    if (fs.nMode == MLWFundamentalFSClass.FilterMode.ABS && ( fs.sFilter != string.Empty))
                                    {
                                        if (fs.nType == MLWFundamentalFSClass.FilterType.DIRECTORY){
                                            if ( IsFilterInPath(fs.sFilter, fPath) ){
                                                // A path inside the filter directory is excluded; a
                                                // path equal to the filter itself is excluded only
                                                // when it is a directory. Example: filter "C:\Data"
                                                // excludes "C:\Data\a.txt".
                                                if( ( String.Compare(fs.sFilter, fPath, true) != 0 ) || ( bForceIgnore == true ) ){
                                                    bExclusion = true;
                                                    break;
                                                }
                                            }
                                            // A directory filter that did not exclude the path
                                            // goes on to the next filter.
                                            continue;
                                        }
                                        else
                                        {
                                            // A file filter excludes only an exact,
                                            // case-insensitive match with a non-directory path.
                                            if (String.Compare(fPath, fs.sFilter, true) == 0 && (bForceIgnore == false))
                                            {
                                                bExclusion = true;
                                                break;
                                            }
                                        }
                                    }
                                }
							}

							if( bExclusion == true ){
								// Exclusions go to the report log, and the file is not added to
								// the list.
								log.ReportOut( "バックアップ処理", "0", "除外ファイル[" + fPath + "]", MLWLogManagerClass.LogType.NORMAL);

								// 除外ファイル数の更新(統計情報)
								nExclusionCnt++;

								continue;
							}
						}

						log.ReportOut( "バックアップ処理", "0", "File追加[" + fPath + "]", MLWLogManagerClass.LogType.NORMAL);

                        // A folder's files are added before any file from its subfolders.
                        alFiles.Add(fPath);

						// プログレス更新
						if( MLWBackup.UpdateProgress() ){
							// A stop request returns false, which unwinds through every recursive
							// level.
							bAbort = true;
							MLWBackup.StopLogOut();
							return false;
						}
					}
				}
			}

			// ディレクトリ内を再帰的に検索
			String[] fPath2 = Directory.GetDirectories(dir);//現在のディレクトリ内検索

			foreach (string Path2 in fPath2)
			{
				// Each subfolder is searched with the same file pattern.
				log.ReportOut( "バックアップ処理", "0", "Dir検索[" + Path2 + "]", MLWLogManagerClass.LogType.NORMAL);

				// サブディレクトリを再帰呼び出し
				if( Search (Path2, file, alFiles) == false )
				{
					// Passes a stop or path-too-long result up to the first caller.
					return false;
				}
			}

			// Also returned when files in this folder were skipped or excluded.
			return true;

		}
	}
}
