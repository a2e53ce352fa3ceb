/*
 * Loads the single environment-settings row, fills every null column with a default, and hands the
 * row out through Row. Callers edit it in place and then call SetParam to write the cached data
 * back. When the table has no row and creation is allowed, GetParam adds one built from defaults,
 * writes it, and calls itself to load it. The installPath constructor always allows creation; the
 * other lets the caller choose.
 */
using System;
using PRIDAZO.AlnoRo.DataBaseLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// Summary description for MLWFundamentalESClass.
	/// </summary>
	public class MLWFundamentalESClass: MLWFundamentalBaseClass
	{
		private MLWEnvSettingClass db;
		private MLWDataBaseSet mdbs;
		private MLWDataBaseSet.EnvSettingRow esRow;
		/// <summary>
		/// When true, GetParam adds and writes a default row if the table is empty, instead of
		/// failing with -9999.
		/// </summary>
		private bool bCreateInstance;

		public MLWDataBaseSet.EnvSettingRow Row
		{
			get{ return esRow; }
			set{ esRow = value; }
		}

		public MLWFundamentalESClass(bool bCreateInstance)
		{
			this.bCreateInstance = bCreateInstance;

			db = new MLWEnvSettingClass();

			InitSetting(db, ref mdbs);
			// ErrorCode is still 0 only if InitSetting succeeded, since it starts at 0 and
			// InitSetting sets it only on failure.
			if(ErrorCode == 0)
			{
				GetParam();
			}
		}

		public MLWFundamentalESClass(string installPath)
		{
			bCreateInstance = true;

			db = new MLWEnvSettingClass();

			InitSetting(installPath, db, ref mdbs);
			if (ErrorCode == 0)
			{
				GetParam();
			}
		}

		/// <summary>
		/// Only the first row is used. Defaults are set on the row in memory only; nothing in this
		/// branch writes them to storage.
		/// </summary>
		public override bool GetParam()
		{
			if(!db.ReadDataBase())
			{
				SetErrorCode(-9998);
				return false;
			}

			if(mdbs != null)
			{
				mdbs.Clear();
				mdbs = null;
			}

			mdbs = db.GetDataSetCache();
			if(mdbs != null && mdbs.EnvSetting.Rows.Count > 0)
			{
				Row = (MLWDataBaseSet.EnvSettingRow)mdbs.EnvSetting.Rows[0];

				if(Row.IsKeepGenerationsNull()) Row.KeepGenerations = 2;
				if(Row.IsBeforeExecPathNull()) Row.BeforeExecPath = string.Empty;
				if(Row.IsAfterExecPathNull()) Row.AfterExecPath = string.Empty;
				// Builds the temp folder under the install path without doubling the separator:
				// both "C:\App\" and "C:\App" become "C:\App\Temp". With no install path the
				// folder is left empty.
				if(Row.IsTempDirNull())
				{
					MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
					if(baseInfo.GetInstallPath() != null)
					{
						string tempdir = baseInfo.InstallPath;
						if(tempdir.EndsWith(@"\"))
						{
							tempdir += @"Temp";
						}
						else
						{
							tempdir += @"\Temp";
						}
						Row.TempDir = tempdir;
					}
					else
					{
						Row.TempDir = string.Empty;
					}

				}
				if(Row.IsLoginNull()) Row.Login = 0;
				if(Row.IsAccountUserNull()) Row.AccountUser = string.Empty;
				if(Row.IsAccountPasswordNull()) Row.AccountPassword = string.Empty;
				if(Row.IsRestartWebDAVNull()) Row.RestartWebDAV = true;
				// An empty, null or single "0" flag value is also replaced by the
				// thirteen-character all-zero default.
				if(Row.IsPRIDAZOSystemFlagNull()) Row.PRIDAZOSystemFlag = "0000000000000";
				else if (Row.PRIDAZOSystemFlag == "" || Row.PRIDAZOSystemFlag == null || Row.PRIDAZOSystemFlag == "0") Row.PRIDAZOSystemFlag = "0000000000000";

				if(Row.IsSubVersionNull()) Row.SubVersion = true;
				if(Row.IsFilterExtNull()) Row.FilterExt = false;
				if(Row.IsFilterRegExpNull()) Row.FilterRegExp = false;
				if(Row.IsDriveCheckFlgNull()) Row.DriveCheckFlg = false;
				if(Row.IsPresumptionNull()) Row.Presumption = false;
				if(Row.IsMirrorDeleteNull()) Row.MirrorDelete = false;

				if(Row.IsUsedSizeNull()) Row.UsedSize = 0;
				if(Row.IsCapacityMaxCANull()) Row.CapacityMaxCA = 0;
				if(Row.IsMasterNameCANull()) Row.MasterNameCA = string.Empty;
				if(Row.IsUserNumberCANull()) Row.UserNumberCA = 0;
				if(Row.IsCommentCANull()) Row.CommentCA = string.Empty;
				if(Row.IsTrialCANull()) Row.TrialCA = false;
				if(Row.IsBeginningDateTimeCANull()) Row.BeginningDateTimeCA = System.DateTime.Now;
				if(Row.IsEndDateTimeCANull()) Row.EndDateTimeCA = System.DateTime.Now;
				if(Row.IsReservation01CANull()) Row.Reservation01CA = string.Empty;
				if(Row.IsReservation02CANull()) Row.Reservation02CA = string.Empty;
				if(Row.IsReservation03CANull()) Row.Reservation03CA = string.Empty;

				if(Row.IsSerialCodeNull()) Row.SerialCode = string.Empty;

				if(Row.IsReportLineMaxNull()) Row.ReportLineMax = 2000;
				if(Row.IsReportSaveDateMaxNull()) Row.ReportSaveDateMax = 60;

				if(Row.IsLoginPasswordNull()) Row.LoginPassword = string.Empty;

				if(Row.IsVersionCheckNull()) Row.VersionCheck = true;
				if(Row.IsSavePasswordNull()) Row.SavePassword = false;

				if(Row.IsVerificationNull()) Row.Verification = true;

				if(Row.IsPRIDAZOAppFlgNull()) Row.PRIDAZOAppFlg = false;

				if(Row.IsEMailFlagNull()) Row.EMailFlag = false;
				if(Row.IsEMailAddressNull()) Row.EMailAddress = string.Empty;
				if(Row.IsEMailLogViewFlagNull()) Row.EMailLogViewFlag = true;
				if(Row.IsEMailLogViewTimeNull()) Row.EMailLogViewTime = 120;
				else
				{
					// Any value other than the three defined constants is reset to the 120
					// default, so only those three survive a load.
					switch( Row.EMailLogViewTime )
					{
						case MLWEMailDefineClass.ENV_EMAIL_LOG_VIEW_TIME_24:
						case MLWEMailDefineClass.ENV_EMAIL_LOG_VIEW_TIME_120:
						case MLWEMailDefineClass.ENV_EMAIL_LOG_VIEW_TIME_240:

							break;
						default:
								Row.EMailLogViewTime = 120;
							break;
					}
				}

				if(Row.IsEMailRecieveFlagsNull()) Row.EMailRecieveFlags = 143;
				// When the warning term column is null, bit 128 is forced on in the receive flags
				// and the term is set to 8. For example, stored flags of 15 become 143, the same
				// as the null default.
				if(Row.IsEMailUnExecWarnTermNull())
				{
					Row.EMailRecieveFlags |= 128;
					Row.EMailUnExecWarnTerm = 8;
				}

				if (Row.IsRestartDelayTimeNull()) Row.RestartDelayTime = 10000;

				if (Row.IsArchiveModeNull()) Row.ArchiveMode = 1;

				if (Row.IsSkipUnfinishFlagNull()) Row.SkipUnfinishFlag = true;

				if (Row.IsAutoShutdownFlagNull()) Row.AutoShutdownFlag = false;

				SetErrorCode(0);
				return true;
			}

			// No row exists at this point. The temp folder is built the same way as above, and an
			// unset install path leaves it empty.
			if(bCreateInstance == true)
			{
				string tempdir = string.Empty;
				MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
				if(baseInfo.GetInstallPath() != null)
				{
					tempdir = baseInfo.InstallPath;
					if(tempdir.EndsWith(@"\"))
					{
						tempdir += @"Temp";
					}
					else
					{
						tempdir += @"\Temp";
					}
				}

				mdbs.EnvSetting.AddEnvSettingRow(string.Empty, 2, string.Empty, string.Empty, tempdir, 
					Convert.ToSByte((int)MLWDefineClass.ES_LOGIN.ES_LOGIN_AUTHENTICATION),
					string.Empty, true, string.Empty, string.Empty, 
					true, "0000000000000", true, false, false, false,
					0, 0, string.Empty, 0, string.Empty, false, 
					System.DateTime.Now, System.DateTime.Now, string.Empty, string.Empty, string.Empty,
					2000, 60, false, true,
					false,
					false,
					string.Empty,
					true,
					120,
					143,
					10000,
					1,
					false,
					false,
					8,
					true,
					false
					);

				if(!db.WriteDataBase())
				{
					SetErrorCode(-9997);
					return false;
				}

				// The nested call re-reads the store and loads Row. If it fails, its code is
				// replaced by -9999 below.
				GetParam();
				if(ErrorCode == 0)
				{
					return true;
				}
			}

			SetErrorCode(-9999);
			return false;
		}

		/// <summary>
		/// Writes the cached data, including edits made through Row, and needs a loaded row to do
		/// so. A successful write does not reset ErrorCode, so it may still hold an earlier code.
		/// </summary>
		public override bool SetParam()
		{
			if(mdbs == null)
			{
				SetErrorCode(-9999);
				return false;
			}

			if(mdbs.EnvSetting.Rows.Count <= 0)
			{
				SetErrorCode(-9999);
				return false;
			}

			if(!db.WriteDataBase())
			{
				SetErrorCode(-9997);
				return false;
			}

			return true;
		}
	}
}
