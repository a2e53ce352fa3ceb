/*
 * Packs one file into an archive inside a folder and cuts the result into numbered parts, then
 * joins those parts and unpacks them again. Archiving copies the source to a fixed work file
 * _MSSSArchive.tmp and packs it one of three ways: with the OrganicBit zip writer in Add, with
 * SevenZip, or by a plain copy. The .zip path then goes to SplitFiles. Extraction runs MergeFile,
 * unpacks into ExtractFolder, and renames the unpacked _MSSSArchive.tmp to the archive name
 * without .zip. SetInstallPath and SetSplitSize must be called first, and a file must be read back
 * with the same mode it was written with. ArchiveFile, ExtractFile and their Ex and Mode variants
 * catch failures, keep the message in LastError and return null or false.
 */
namespace PRIDAZO.SecureStorage.ZipLibrary
{
	using System;
	using System.Diagnostics;
	using System.IO;

	public class MSSSZipClass
	{
		//インストールパス名
		private string InstallPathName = "";

		//実行ファイル名
		private string ExecFileName = "MZipMaster.exe";

		//7za.dllのファイル名
		private string SevenZipDllFileName = "7za.dll";

		//実行ファイルのパス名
		private string TargetFileName = "";

		//最終更新が保持するエラーメッセージ
		private string LastError = "";

		//分割サイズ
		private int BlockSplitSize;


		//圧縮方式定数
		public enum CompressMode
		{
			/// <summary>
			/// NoCompress, DefaultZip and SevenZip take the values 0, 1 and 2 and select the copy,
			/// zip and SevenZip paths in ArchiveFileMode and ExtractFileMode.
			/// </summary>
			NoCompress = 0,
			DefaultZip,
			SevenZip,
			_enum_end_,
			/// <summary>
			/// COMMON, PHOTO and STORE are second names with the same values as DefaultZip,
			/// SevenZip and NoCompress, so they compare equal to them; _enum_end_ is 3 and, like
			/// any value other than NoCompress or SevenZip, takes the zip path.
			/// </summary>
			COMMON = DefaultZip, PHOTO = SevenZip, STORE = NoCompress
		}




		//コンストラクタ
		public MSSSZipClass()
		{
		}




		/*** 分割コピーするメソッド  ***/
		/// <summary>
		/// ファイルを複数ファイルへ分割する
		/// </summary>
		/// <param name="TargetArchiveFile">圧縮アーカイブファイルパス</param>
		/// <returns>分割ファイル一覧。失敗した場合は、string[]=nullを返す</returns>
		private string[] SplitFiles
			(
				string TargetArchiveFile
			)
		{
			//分割するファイル
			System.IO.FileStream fs =
				new System.IO.FileStream(TargetArchiveFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

			//分割ファイル数
			int FileSize = System.Convert.ToInt32(Math.Ceiling((double)fs.Length / (double)BlockSplitSize));

			//0の場合は、1を渡す
			FileSize = (FileSize == 0 ? 1 : FileSize);

			//ファイル一覧の配列
			string[] SplitFileNames = new string[FileSize];

			// The part count is the length divided by BlockSplitSize, rounded up, and at least 1.
			// With a 1,048,576-byte part size, a 2,500,000-byte archive gives 3 parts, .000000 to
			// .000002, the last holding 402,848 bytes; an empty file gives 1. BlockSplitSize must
			// be positive, because a zero size makes the quotient infinite or NaN and
			// Convert.ToInt32 throws.
			try
			{
				//圧縮ファイルの総サイズが、分割サイズ以下なら、変更しない
				switch(FileSize)
				{
					case 0:
					case 1:
						// A single part keeps the archive under its own name, so callers delete
						// the .zip only when two or more names come back.
						SplitFileNames[0] = TargetArchiveFile;
						return SplitFileNames;
				}

				// Parts are read in order from the one stream fs, so each continues where the
				// previous Read stopped; the six-digit suffixes are the names MergeFile probes.
				for (int FileNo=0; FileNo < FileSize; FileNo++)
				{
					//作成する分割ファイル
					string FileName = TargetArchiveFile + "." +FileNo.ToString("D6");
					// FileMode.Create overwrites a part left from an earlier archive with the same
					// name.
					System.IO.FileStream fsDest =
						new System.IO.FileStream(FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);

					int readSize = 0;
					byte[] wbuf = new byte[BlockSplitSize];

					// Each part receives what a single Read of up to BlockSplitSize bytes returns,
					// into a buffer allocated anew per part.
					if ((readSize = fs.Read(wbuf, 0, BlockSplitSize)) > 0)
					{
						//分割ファイルへ書き込む
						fsDest.Write(wbuf,0, readSize);
					}
					fsDest.Close();

					//ファイル一覧を追加する
					SplitFileNames[FileNo] = FileName;
				}
			}
			finally
			{
				// Runs on the single-part return as well as after the loop, so the archive is
				// closed before callers delete or keep it.
				fs.Close();
				fs = null;
			}

			return SplitFileNames;
		}




		/// <summary>
		/// 分割したファイルを一つへ再結合する
		/// </summary>
		/// <param name="TargetArchiveFile">圧縮アーカイブファイルパス</param>
		/// <param name="MergeFolder">結合先格納フォルダ</param>
		private void MergeFile
			(
				string TargetArchiveFile,
				string MergeFolder
			)
		{
			// The joined file takes the archive's own file name inside MergeFolder, e.g.
			// D:\Arc\data.csv.zip with C:\Out gives C:\Out\data.csv.zip, the path the extract
			// methods open next.
			string MergeFileName = System.IO.Path.Combine(MergeFolder, System.IO.Path.GetFileName(TargetArchiveFile));

			// An unsplit archive that already lies in MergeFolder is itself the joined file.
			if (!System.IO.File.Exists(TargetArchiveFile + ".000000") &&
				System.IO.Path.GetFullPath(MergeFileName) == System.IO.Path.GetFullPath(TargetArchiveFile))
			{
				return;
			}

			//1つへ結合したファイル
			System.IO.FileStream fsDest =
				new System.IO.FileStream(MergeFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

			int FileNo = 0;

			// Probes .000000, .000001 and so on until one is missing. If .000000 is absent, the
			// unsplit archive is copied once, after which .000001 is missing and the loop ends. If
			// nothing exists, the result is an empty file.
			while(true)
			{

				//結合する分割ファイル
				string FileName = TargetArchiveFile + "." + FileNo.ToString("D6");

				//分割ファイルが存在しない場合は、終了する
				if (!System.IO.File.Exists(FileName))
				{
					if(FileNo == 0)
					{
						//分割していない場合は、ファイルを探す
						FileName = TargetArchiveFile;

						if (!System.IO.File.Exists(FileName))
						{
							break;
						}
					}
					else{
						break;
					}
				}

				int readSize = 0;

				// Parts are copied in 1,024-byte reads, so memory use does not depend on the part
				// size.
				byte[] wbuf = new byte[1024];

				//読み込みファイル
				System.IO.FileStream fsSrc =
					new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

				while((readSize = fsSrc.Read(wbuf, 0, 1024)) > 0)
				{
					fsDest.Write(wbuf, 0, readSize);
				}
				fsSrc.Close();

				FileNo++;
			}
			// OpenOrCreate does not truncate, so trimming to the bytes just written drops the tail
			// of an older, longer file with the same name.
			fsDest.SetLength(fsDest.Position);
			fsDest.Close();
		}


















		/*********
		public メソッド群
		*********/



		//最後のエラーメッセージを返す
		public string GetLastErrorMessage()
		{
			// LastError is set only on failure and never cleared, so it may still hold an earlier
			// call's message after a later call succeeds.
			return LastError;
		}




		//インストールフォルダーを設定する
		public void SetInstallPath
			(
				string InstallPath
			)
		{
			TargetFileName = System.IO.Path.Combine(InstallPath, ExecFileName);

			// InstallPathName is the base for the Temp work folder and for locating 7za.dll.
			InstallPathName = InstallPath;
		}



		//分割サイズ（KB単位）を設定する
		public void SetSplitSize
			(
				int SplitSize
			)
		{
			// Converts kilobytes to bytes, so 1,024 gives 1,048,576. SplitSize must lie between 1
			// and 2,097,151 so the product stays positive within int.
			BlockSplitSize = SplitSize * 1024;
		}



		//指定したファイルのアーカイブを作成する
		public string[] ArchiveFile
			(
				string SourceFile,
				string ArchiveFolder
			)
		{

			string[] SplitFiles = null;

			try
			{
				// The fixed work-file name makes the zip's only entry _MSSSArchive.tmp, the name
				// the extract methods look for after unpacking.
				string TempSourceFile = System.IO.Path.Combine(this.InstallPathName , @"Temp\_MSSSArchive.tmp");
				string TempDir = System.IO.Path.GetDirectoryName(TempSourceFile);

				if(!System.IO.Directory.Exists(TempDir))
				{
					System.IO.Directory.CreateDirectory(TempDir);
				}

				// A work file left by an earlier failed call is removed first; its read-only
				// attribute is reset because File.Delete refuses read-only files.
				if(System.IO.File.Exists(TempSourceFile))
				{
					System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(TempSourceFile);
				}
				System.IO.File.Copy(SourceFile, TempSourceFile, true);

				string FileName = System.IO.Path.GetFileName(SourceFile);
				string CompressZipFileName = System.IO.Path.Combine(ArchiveFolder, FileName) + ".zip";

				string[] entryPatterns = new string[] { System.IO.Path.GetFileName(TempSourceFile) };
				// Add packs only the files in TempDir that match the bare work-file name, and
				// stores each without its folder.
				Add(CompressZipFileName, TempDir, entryPatterns);

				SplitFiles = this.SplitFiles(CompressZipFileName);

				if(SplitFiles.Length >= 2)
				{
					//圧縮した場合は、元ファイルを削除する
					System.IO.File.Delete(CompressZipFileName);
				}

				// The work file is removed only on success; a leftover from a failure is cleared
				// at the start of the next call.
				System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
				System.IO.File.Delete(TempSourceFile);

			}
			catch(System.Exception ex)
			{
				LastError = ex.Message;
				return null;
			}

			return SplitFiles;
		}



		//指定したファイルのアーカイブを作成する（非圧縮=コピーのみ）
		public string[] ArchiveFileEx
			(
				string SourceFile,
				string ArchiveFolder,
				bool bCompress
			)
		{
			if(bCompress == true)
			{
				return ArchiveFile(SourceFile, ArchiveFolder);
			}
			else
			{
				//分割ファイル
				string[] SplitFiles = null;

				try
				{
					// Without compression the source is copied unchanged under a .zip name, so the
					// result is not a zip archive and must be read back with compression off.
					string FileName = System.IO.Path.GetFileName(SourceFile);
					string CompressZipFileName = System.IO.Path.Combine(ArchiveFolder, FileName) + ".zip";

					System.IO.File.Copy(SourceFile, CompressZipFileName, true);
					// Cleared so the copy can be deleted after splitting even when the source
					// carried a read-only attribute.
					System.IO.File.SetAttributes(CompressZipFileName, System.IO.FileAttributes.Normal);

					SplitFiles = this.SplitFiles(CompressZipFileName);

					if(SplitFiles.Length >= 2)
					{
						//圧縮した場合は、元ファイルを削除する
						System.IO.File.Delete(CompressZipFileName);
					}

				}
				catch(System.Exception ex)
				{
					LastError = ex.Message;
					return null;
				}

				return SplitFiles;
			}

		}



		//指定したファイルのアーカイブを作成する（SevenZip + Zip + 非圧縮=コピーのみ　を設定で選択できる）
		public string[] ArchiveFileMode
			(
				string SourceFile,
				string ArchiveFolder,
				CompressMode CompMode
			)
		{
			// SevenZip mode packs with SevenZipCompressor from 7za.dll in the install folder; the
			// other modes go through ArchiveFileEx.
			if(CompMode == CompressMode.SevenZip)
			{
				SevenZip.SevenZipCompressor SevenCompressor = null;

				//分割ファイル
				string[] SplitFiles = null;
				try
				{
					string TempSourceFile = System.IO.Path.Combine(this.InstallPathName, "Temp", "_MSSSArchive.tmp");
					string TempDir = System.IO.Path.GetDirectoryName(TempSourceFile);

					if(!System.IO.Directory.Exists(TempDir))
					{
						System.IO.Directory.CreateDirectory(TempDir);
					}


					if(System.IO.File.Exists(TempSourceFile))
					{
						System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(TempSourceFile);
					}
					System.IO.File.Copy(SourceFile, TempSourceFile, true);


					string FileName = System.IO.Path.GetFileName(SourceFile);
					string CompressZipFileName = System.IO.Path.Combine(ArchiveFolder, FileName) + ".zip";


					//7zipの登録
					string SevenZipDllFile = System.IO.Path.Combine(this.InstallPathName, this.SevenZipDllFileName);
					// The library path is set before the compressor is created, so the library
					// loads from the install folder.
					SevenZip.SevenZipBase.SetLibraryPath(SevenZipDllFile);
					SevenCompressor = new SevenZip.SevenZipCompressor();

					// The output keeps the .zip suffix whatever format the compressor writes, so
					// it must be unpacked by ExtractFileMode with SevenZip.
					SevenCompressor.CompressFiles(CompressZipFileName, new string[]{TempSourceFile});

					SplitFiles = this.SplitFiles(CompressZipFileName);

					if(SplitFiles.Length >= 2)
					{
						//圧縮した場合は、元ファイルを削除する
						System.IO.File.Delete(CompressZipFileName);
					}

					System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(TempSourceFile);

				}
				catch(System.Exception ex)
				{
					LastError = ex.Message;
					return null;
				}
				finally
				{
					if (SevenCompressor != null)
					{
						SevenCompressor = null;
					}
				}

				return SplitFiles;
			}
			else
			{


				// NoCompress copies; every other value, whether DefaultZip, an alias or
				// _enum_end_, zips.
				return ArchiveFileEx(SourceFile, ArchiveFolder, (CompMode != CompressMode.NoCompress));
			}
		}



		//指定したファイルのアーカイブを作成する（2Gを超えた場合は非圧縮、以下の場合はZIP圧縮にする）
		public string[] ArchiveFileBorderSize
			(
				string SourceFile,
				string ArchiveFolder,
				out bool bArchive
			)
		{
			//ファイルサイズを計算
			System.IO.FileInfo fi = new System.IO.FileInfo(SourceFile);

			//2Gバイト = 2147483647 バイト
			long b = 2147483647;

			bArchive = true;
			// 2,147,483,647 is int.MaxValue bytes, so a 3,000,000,000-byte file is copied unpacked
			// and bArchive comes back false; the caller must keep bArchive and pass it to
			// ExtractFileEx. A missing SourceFile throws here instead of setting LastError.
			if(fi.Length > b)
			{
				//2Gを超える場合は、圧縮しない
				bArchive = false;
			}

			return ArchiveFileEx(SourceFile, ArchiveFolder, bArchive);
		}



		//指定したフォルダーにアーカイブから指定ファイル名のファイルを解凍する
		public bool ExtractFile
			(
				string SourceFile,
				string ExtractFolder
			)
		{
			bool ret = false;

			// SourceFile is the archive path without a part suffix; the parts are joined into
			// ExtractFolder, and the zip's entry unpacks beside the joined file as
			// _MSSSArchive.tmp.
			try
			{
				//分割ファイルを結合する
				MergeFile(SourceFile, ExtractFolder);

				Process cmd = new Process();


				string FileName = System.IO.Path.GetFileName(SourceFile);

				string CompressZipFileName = System.IO.Path.Combine(ExtractFolder, FileName);

				string TempSourceFile = System.IO.Path.Combine(ExtractFolder, "_MSSSArchive.tmp");
				string DestFileName = "";


				//作業ファイルフォルダーが存在しない場合は、作成する
				if(!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(TempSourceFile)))
				{
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(TempSourceFile));
				}

				//解凍ファイル名のため、.zipを削除する
				int FindDot = FileName.LastIndexOf(".zip");

				// LastIndexOf finds .zip anywhere in the name: data.csv.zip gives index 8 and the
				// output file data.csv in ExtractFolder.
				if (FindDot < 0)
				{
					LastError = "zipファイル名を指定してください。";

					return ret;
				}

				//ドットの手前までが解凍ファイル名
				DestFileName = System.IO.Path.Combine(ExtractFolder, FileName.Substring(0, FindDot));


				//作業ファイルが存在する場合は削除する
				if(System.IO.File.Exists(TempSourceFile))
				{
					System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(TempSourceFile);
				}



				// The joined archive is deleted whether unpacking fails or succeeds. When the
				// archive already lay unsplit in ExtractFolder, MergeFile left it in place, so
				// this deletes the source archive itself.
				try
				{
					// Extract writes entries into the folder holding CompressZipFileName, which is
					// ExtractFolder.
					Extract(CompressZipFileName);
				}
				catch (System.Exception ex)
				{
					//解凍中のエラー発生
					System.IO.File.Delete(CompressZipFileName);

					LastError = ex.Message;
					return false;
				}

				//復元したファイルを削除する
				System.IO.File.Delete(CompressZipFileName);



				//解凍したファイルを上書き保存する。
				if(System.IO.File.Exists(DestFileName))
				{
					System.IO.File.SetAttributes(DestFileName, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(DestFileName);
				}
				// An existing output has its attributes reset and is deleted first; the work file
				// is then copied and deleted instead of moved.
				System.IO.File.Copy(TempSourceFile, DestFileName, true);

				System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
				System.IO.File.Delete(TempSourceFile);

				ret = true;
			}

			catch (System.Exception ex)
			{
				LastError = ex.Message;

				return false;
			}




			return ret;
		}




		//指定したフォルダーにアーカイブから指定ファイル名のファイルを解凍する（圧縮ファイルを展開せずにコピー）
		public bool ExtractFileEx
			(
				string SourceFile,
				string ExtractFolder,
				bool bCompress
			)
		{
			if(bCompress == true)
			{
				return ExtractFile(SourceFile, ExtractFolder);
			}
			else
			{
				bool ret = false;

				try
				{

					// The joined file already holds the original data, so it is only renamed:
					// parts of data.csv.zip joined into ExtractFolder become
					// ExtractFolder\data.csv.
					string FileName = System.IO.Path.GetFileName(SourceFile);

					string CompressZipFileName = System.IO.Path.Combine(ExtractFolder, FileName);

					string DestFileName = "";

					//解凍ファイル名のため、.zipを削除する
					int FindDot = FileName.LastIndexOf(".zip");

					if (FindDot < 0)
					{
						LastError = "zipファイル名を指定してください。";

						return ret;
					}

					//ドットの手前までが解凍ファイル名
					DestFileName = System.IO.Path.Combine(ExtractFolder, FileName.Substring(0, FindDot));


					//分割ファイルを結合する
					MergeFile(SourceFile, ExtractFolder);

					//結合したファイルを解凍ファイル名へ移動する



					System.IO.FileInfo fi = new System.IO.FileInfo(CompressZipFileName);
					// MoveTo fails if DestFileName already exists, so it is deleted first as in the
					// compressed path.
					if(System.IO.File.Exists(DestFileName))
					{
						System.IO.File.SetAttributes(DestFileName, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(DestFileName);
					}
					// MoveTo renames the joined file, so nothing is left to delete; if MergeFile
					// left the unsplit source in place, the source itself is moved.
					fi.MoveTo(DestFileName);



					ret = true;

				}

				catch (System.Exception ex)
				{
					LastError = ex.Message;

					return false;
				}




				return ret;
			}

		}



		//指定したフォルダーにアーカイブから指定ファイル名のファイルを解凍する（SevenZip + Zip + 非圧縮=コピーのみ　を設定で選択できる）
		public bool ExtractFileMode
			(
				string SourceFile,
				string ExtractFolder,
				CompressMode CompMode
			)
		{
			if (CompMode == CompressMode.SevenZip)
			{
				SevenZip.SevenZipExtractor extractor = null;


				bool ret = false;

				try
				{
					//分割ファイルを結合する
					MergeFile(SourceFile, ExtractFolder);


					Process cmd = new Process();


					string FileName = System.IO.Path.GetFileName(SourceFile);

					string CompressZipFileName = System.IO.Path.Combine(ExtractFolder, FileName);

					string TempSourceFile = System.IO.Path.Combine(ExtractFolder, "_MSSSArchive.tmp");
					string DestFileName = "";


					//作業ファイルフォルダーが存在しない場合は、作成する
					if(!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(TempSourceFile)))
					{
						System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(TempSourceFile));
					}

					//解凍ファイル名のため、.zipを削除する
					int FindDot = FileName.LastIndexOf(".zip");

					if (FindDot < 0)
					{
						LastError = "zipファイル名を指定してください。";

						return ret;
					}

					//ドットの手前までが解凍ファイル名
					DestFileName = System.IO.Path.Combine(ExtractFolder, FileName.Substring(0, FindDot));


					string SevenZipDllFile = System.IO.Path.Combine(this.InstallPathName, this.SevenZipDllFileName);


					//作業ファイルが存在する場合は削除する
					if(System.IO.File.Exists(TempSourceFile))
					{
						System.IO.File.SetAttributes(TempSourceFile, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(TempSourceFile);
					}


					try
					{
						// The library path is set before the extractor is created so 7za.dll loads
						// from the install folder; ExtractArchive writes the entry into
						// ExtractFolder, where the code expects it as _MSSSArchive.tmp.
						SevenZip.SevenZipBase.SetLibraryPath(SevenZipDllFile);
						extractor = new SevenZip.SevenZipExtractor(CompressZipFileName);
						extractor.ExtractArchive(ExtractFolder);
					}
					catch (System.Exception ex)
					{
						//解凍中のエラー発生
						System.IO.File.Delete(CompressZipFileName);

						LastError = ex.Message;
						return false;
					}


					//復元したファイルを削除する
					System.IO.File.Delete(CompressZipFileName);



					//解凍したファイルを上書き保存する。
					if(System.IO.File.Exists(DestFileName))
					{
						System.IO.File.SetAttributes(DestFileName, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(DestFileName);
					}
					// Move rather than Copy, so the work file does not remain; if the archive held
					// no _MSSSArchive.tmp, Move throws and the outer catch records it.
					System.IO.File.Move(TempSourceFile, DestFileName);

					ret = true;

				}

				catch (System.Exception ex)
				{
					LastError = ex.Message;

					return false;
				}
				finally
				{
					if (extractor != null)
					{
						extractor = null;
					}
				}




				return ret;
			}
			else
			{


				// As on the archive side, NoCompress renames the joined file and every other value
				// unzips it.
				return ExtractFileEx(SourceFile, ExtractFolder, (CompMode != CompressMode.NoCompress));
			}
		}





		/// <summary>
		/// Unpacks every entry of a zip into the folder holding the zip, and stops with an error on
		/// any entry whose path resolves outside that folder.
		/// </summary>
		public static void Extract(string zipFileName)
		{
			OrganicBit.Zip.ZipReader reader = new OrganicBit.Zip.ZipReader(zipFileName);


			string DestinationDirectory = System.IO.Path.GetDirectoryName(zipFileName);

			// The root is made absolute and given a trailing separator, so C:\Out does not also
			// match a sibling such as C:\Out2; an empty directory means the current one.
			string DestinationRoot = System.IO.Path.GetFullPath(string.IsNullOrEmpty(DestinationDirectory) ? "." : DestinationDirectory);
			if (!DestinationRoot.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				DestinationRoot += System.IO.Path.DirectorySeparatorChar;
			}

			byte[] buffer = new byte[4096];

			while (reader.MoveNext())
			{
				int bytes;
				OrganicBit.Zip.ZipEntry entry = reader.Current;
				string fileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(DestinationDirectory, entry.Name));

				// Appending a separator lets an entry that resolves to the root itself pass. A
				// name like ..\x resolves above the root and throws IOException after the reader
				// is closed; entries unpacked before it stay on disk.
				if (!(fileName + System.IO.Path.DirectorySeparatorChar).StartsWith(DestinationRoot, StringComparison.OrdinalIgnoreCase))
				{
					reader.Close();
					throw new System.IO.IOException("Archive entry is outside the destination folder: " + entry.Name);
				}

				if (entry.IsDirectory)
				{
					// bulk create logical sub tree
					System.IO.Directory.CreateDirectory(fileName);
				}
				else
				{
					// extract a file under a pre-existing directory 
					System.IO.FileStream stream = System.IO.File.Open(fileName, System.IO.FileMode.Create);

					// File entries overwrite existing files; their parent folder must already
					// exist, either from an earlier directory entry or as the destination itself.
					while ((bytes = reader.Read(buffer, 0, buffer.Length)) > 0)
					{
						stream.Write(buffer, 0, bytes);
					}

					stream.Close();

					// The stored modification time is applied after the stream closes, so the
					// write does not replace it with the current time.
					System.IO.File.SetLastWriteTime(fileName, entry.ModifiedTime);
				}
			}

			reader.Close();
		}





		/// <summary>
		/// Writes a new zip holding every file in currentDirectory that matches any pattern, each
		/// stored under its bare file name with its last write time.
		/// </summary>
		public static void Add(string zipFileName, string currentDirectory, string[] entryPatterns)
		{
			//	ファイル名と選択ファイル名が同じ場合、AccessViolation がでるので、現在、内部相対実行ディレクトリを
			//	取得し、処理終了後に再度、現在ディレクトリをセットしなおす現象で回避する
			string CurrentDir = System.IO.Directory.GetCurrentDirectory();

			try
			{

				// Files are opened by bare entry name, so the current directory must point at
				// currentDirectory; that setting is process-wide, so other threads see it until
				// the finally restores it.
				System.IO.Directory.SetCurrentDirectory(currentDirectory);

				OrganicBit.Zip.ZipWriter writer = new OrganicBit.Zip.ZipWriter(zipFileName);
				byte[] buffer = new byte[4096];
				int bytes;

				foreach (string pattern in entryPatterns)
				{
					// Patterns are matched one after another without merging, so a file matching
					// two patterns is added twice.
					foreach (string file in System.IO.Directory.GetFiles(currentDirectory, pattern))
					{
						string fileName = System.IO.Path.GetFileName(file);
						OrganicBit.Zip.ZipEntry entry = new OrganicBit.Zip.ZipEntry(fileName);
						entry.ModifiedTime = System.IO.File.GetLastWriteTime(file);
						entry.Comment = "local file comment";
						writer.AddEntry(entry);
						System.IO.FileStream stream = System.IO.File.OpenRead(entry.Name);

						while ((bytes = stream.Read(buffer, 0, buffer.Length)) > 0)
						{
							writer.Write(buffer, 0, bytes);
						}
						stream.Close();
					}
				}

				writer.Close();
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Restores the caller's current directory whether packing succeeded or threw.
				System.IO.Directory.SetCurrentDirectory(CurrentDir);
			}
		}

	}


}
