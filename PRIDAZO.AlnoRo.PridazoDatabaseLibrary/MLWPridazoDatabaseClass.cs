/*
 * Opens two ODBC connections to one database server and runs text SQL on the common database to
 * read the SDT_DCTL control table and MENU_SYSINFO. Connect must succeed before any query, because
 * every query ends in a QueryCommand overload built on OdbcCommonConnect. The database methods
 * catch their own exceptions, store the message in LastError and return false, null or an empty
 * string; a later success does not clear that message, except in Connect's recovery path.
 * QuerySDT_DCTLCommand filters control rows by system group and year, QueryBasedYearList collects
 * the distinct years, and ExtractionPridazoDBInfo turns one control row into display fields and a
 * data file path using GetSystemName and GetSystemPrefix.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;
using System.Resources;

namespace PRIDAZO.AlnoRo.PridazoDatabaseLibrary
{
	/// <summary>
	/// Holds connection state shared by all instance methods, so a single instance serves one
	/// Connect/Disconnect cycle at a time.
	/// </summary>
	public class MLWPridazoDatabaseClass
	{
		/// <summary>
		/// Connects to the server's default database, since its connection string has no DBN;
		/// Connect also uses it to issue START DATABASE when the common database cannot be opened.
		/// It is null before Connect and after a successful Disconnect.
		/// </summary>
		public OdbcConnection		OdbcDefaultConnect;					// 大将集中管理用コネクション
		/// <summary>
		/// Every QueryCommand overload runs its SQL on this connection, so it must be open before
		/// any query method is called.
		/// </summary>
		public OdbcConnection		OdbcCommonConnect;					// 共通ＤＢ用コネクション
		/// <summary>
		/// All and None share ALL's value, so a switch case on ALL also catches them.
		/// QuerySDT_DCTLCommand handles only ALL, CORPORATION, INCOME, SALARY and OTHER; the later
		/// members reach its default branch and give null. ExtractionPridazoDBInfo reports groups
		/// as the ToString names of these members.
		/// </summary>
		public enum SystemClassified	{ALL, CORPORATION, INCOME, SALARY, OTHER, Medical, Health, Care, Dispense, ReceiptCheck, All = ALL, None = ALL};
		/// <summary>
		/// Only the latest failure is kept; each catch overwrites it.
		/// </summary>
		protected string			LastError = "";							// 前回のエラーメッセージ保管用
		public MLWPridazoDatabaseClass()
		{
		}

		/// <summary>
		/// The finalizer releases nothing; connections are closed only by Disconnect.
		/// </summary>
		~MLWPridazoDatabaseClass()
		{
		}


		public string GetLastErrorMessage()
		{
			return(LastError);
		}


		/// <summary>
		/// Returns true only when both connections are open. If the common database cannot be
		/// opened, the server is asked to start it from CommonDBPath and the open is retried once.
		/// Any failure in either step returns false, with the last exception's message in
		/// LastError.
		/// </summary>
		public bool Connect(			
			string DataSourceName,
			string CommonDBName,
			string CommonDBPath,
			string DefaultUserID,
			string DefaultPassword,
			string CommonUserID,
			string CommonPassword)
		{
			bool	Retc = false;
			try
			{
				// デフォルトコネクションへの接続
				this.OdbcDefaultConnect = new OdbcConnection();
				// ENG and DSN both take DataSourceName; with no DBN this reaches the server's
				// default database.
				this.OdbcDefaultConnect.ConnectionString = "Driver={Adaptive Server Anywhere 7.0};ENG=" + DataSourceName + ";DSN=" + DataSourceName + ";Uid=" + DefaultUserID + ";Pwd=" + DefaultPassword +";";
				this.OdbcDefaultConnect.Open();

				// 共通ＤＢへの接続
				this.OdbcCommonConnect = new OdbcConnection();
				// Same server and DSN, but DBN selects the common database by name and different
				// credentials are used.
				this.OdbcCommonConnect.ConnectionString = "Driver={Adaptive Server Anywhere 7.0};ENG=" + DataSourceName + ";DBN=" + CommonDBName + ";DSN=" + DataSourceName + ";Uid=" + CommonUserID + ";Pwd=" + CommonPassword +";";
				try 
				{
					this.OdbcCommonConnect.Open();
				}
				catch( Exception OpenError )
				{
					// Kept for the case where the retry also fails; the outer catch then replaces
					// it with the retry's message, and a successful retry clears it at 64.
					LastError = OpenError.Message;
					// Single quotes are doubled so the path fits inside the SQL string literal: a
					// path with one quote, such as a'b, becomes 'a''b'. A null path becomes an
					// empty literal.
					string	MyEscapedPath = ( CommonDBPath == null ) ? "" : CommonDBPath.Replace( "'" , "''" );
					// Runs on the default connection, which is already open at this point.
					// CommonDBName is inserted unquoted after AS and must equal the DBN in the
					// connection string so the reopen finds the started database.
					OdbcCommand	OdbcCommonCommand = new OdbcCommand("START DATABASE '" + MyEscapedPath + "' AS " + CommonDBName + " AUTOSTOP ON" , this.OdbcDefaultConnect);
					OdbcCommonCommand.ExecuteNonQuery();
					
					// Sets the same string as at 50 before the second open.
					this.OdbcCommonConnect.ConnectionString = "Driver={Adaptive Server Anywhere 7.0};ENG=" + DataSourceName + ";DBN=" + CommonDBName + ";DSN=" + DataSourceName + ";Uid=" + CommonUserID + ";Pwd=" + CommonPassword +";";
					this.OdbcCommonConnect.Open();				
					LastError = "";
				}
				
				Retc = true;	// 完了
			}
			catch (OdbcException OdbcError ) 
			{
				LastError = OdbcError.Message;
			}		
			catch (Exception Ex)
			{
				LastError = Ex.Message;
			}
			return(Retc);
		}


		/// <summary>
		/// Closes the common connection before the default one, then disposes both and clears the
		/// fields. If Connect never ran, the fields are null and the call fails into the catch,
		/// returning false. If a Close throws, the later steps are skipped and the fields keep
		/// their objects.
		/// </summary>
		public bool Disconnect()
		{
			bool	Retc = false;
			try
			{
				this.OdbcCommonConnect.Close();
				this.OdbcDefaultConnect.Close();
				this.OdbcCommonConnect.Dispose();
				this.OdbcDefaultConnect.Dispose();
				this.OdbcCommonConnect  = null;
				this.OdbcDefaultConnect = null;
				Retc = true;	// 完了
			}
			catch (OdbcException OdbcError ) 
			{
				LastError = OdbcError.Message;
			}		
			catch (Exception Ex)
			{
				LastError = Ex.Message;
			}
			return(Retc);
		}


		/// <summary>
		/// Fills the caller's DataSet in place and returns that same instance. Without a table name
		/// the adapter's default table name is used. On failure it returns null, and the adapter
		/// and command are not disposed.
		/// </summary>
		public DataSet QueryCommand( string SqlData , DataSet QueryData )
		{
			DataSet		Retd = null;
			try
			{
				OdbcCommand OdbcCommonCommand = new OdbcCommand(SqlData , this.OdbcCommonConnect);
				OdbcCommonCommand.CommandType = CommandType.Text;
				OdbcDataAdapter OdbcCommonDataAdapter = new OdbcDataAdapter();
				OdbcCommonDataAdapter.SelectCommand = OdbcCommonCommand;
				OdbcCommonDataAdapter.Fill( QueryData );
				OdbcCommonDataAdapter.Dispose();
				OdbcCommonCommand.Dispose();
				Retd = QueryData;
			}
			catch (OdbcException OdbcError ) 
			{
				LastError = OdbcError.Message;
				Retd = null;
			}		
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				Retd = null;
			}
			return (Retd);
		}


		/// <summary>
		/// Same as the two-argument overload, but rows go into TableName. Typed callers pass the
		/// typed table's name, for example "SDT_DCTL", so rows land in that typed table.
		/// </summary>
		public DataSet QueryCommand( string SqlData , DataSet QueryData , string TableName)
		{
			DataSet		Retd = null;
			try
			{
				OdbcCommand OdbcCommonCommand = new OdbcCommand(SqlData , this.OdbcCommonConnect);
				OdbcCommonCommand.CommandType = CommandType.Text;
				OdbcDataAdapter OdbcCommonDataAdapter = new OdbcDataAdapter();
				OdbcCommonDataAdapter.SelectCommand = OdbcCommonCommand;
				OdbcCommonDataAdapter.Fill( QueryData , TableName );
				OdbcCommonDataAdapter.Dispose();
				OdbcCommonCommand.Dispose();
				Retd = QueryData;
			}
			catch (OdbcException OdbcError ) 
			{
				LastError = OdbcError.Message;
				Retd = null;
			}		
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				Retd = null;
			}
			return (Retd);
		}


		/// <summary>
		/// Creates a fresh typed set and fills it through the two-argument overload. Rows therefore
		/// go into the adapter's default table rather than a typed one. Returns null on failure.
		/// </summary>
		public DataSet QueryCommand( string SqlData )
		{
			MLWPridazoCommonDataSet		Retd = null;
			try
			{
				Retd = new MLWPridazoCommonDataSet();
				Retd = (MLWPridazoCommonDataSet)QueryCommand( SqlData , Retd );
			}		
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				Retd = null;
			}
			return (Retd);
		}
	

		/// <summary>
		/// Loads every SDT_DCTL row unfiltered into QueryData's typed table. Returns null on
		/// failure.
		/// </summary>
		public MLWPridazoCommonDataSet QuerySDT_DCTL( MLWPridazoCommonDataSet QueryData )
		{
			MLWPridazoCommonDataSet		Rets = null;
			try
			{
				string MySqlString = "SELECT * FROM SDT_DCTL ORDER BY SysCD,OptCD,DTCD,DBCD";
				Rets =(MLWPridazoCommonDataSet)this.QueryCommand( MySqlString , QueryData , "SDT_DCTL" );
			}
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				Rets = null;
			}
			return (Rets);
		}

		/// <summary>
		/// BaseYear arrives as an offset that is turned into a full year: 17 becomes 2005. A value
		/// of 0 or below means no year filter. Each group case adds its own WHERE clause, then
		/// jumps to the ALL case for the shared tail and the query.
		/// </summary>
		public MLWPridazoCommonDataSet QuerySDT_DCTLCommand( MLWPridazoCommonDataSet QueryData , SystemClassified SystemClass , int BaseYear)
		{
			MLWPridazoCommonDataSet		Retd = null;
			try
			{
				string MySqlString = "SELECT * FROM SDT_DCTL ";
				bool	bCorporationSystem = false;
				if ( BaseYear > 0 )
				{
					BaseYear += 1988;
				}

				switch ( SystemClass )
				{
					case SystemClassified.CORPORATION:
						// The FreeFlg1 values 1, 2, 3, 4 and 8 for SysCD 4110 match the
						// CORPORATION branch in ExtractionPridazoDBInfo; changing one list without
						// the other makes the filter and the reported group disagree.
						MySqlString += "WHERE ((SysCD = 4110 AND OptCD = 0 AND FreeFlg1 IN (1, 2, 3, 4, 8)) OR (SysCD = 4110 AND OptCD = 21 AND FreeTxt1 = 'COT' AND FreeFlg1 IN (1, 2, 3, 4, 8)) OR (SysCD = 4110 AND OptCD = 22 AND FreeTxt1 = 'CFS' AND FreeFlg1 IN (1, 2, 3, 4, 8)) OR (SysCD = 4160 AND OptCD = 0) OR (SysCD = 4410 AND OptCD = 0) OR (SysCD = 4152 AND OptCD = 0) OR (SysCD = 4170 AND OptCD = 0) OR (SysCD = 4150 AND OptCD = 0 AND FreeFlg1 = 0)) ";
						if ( BaseYear > 0 )
						{
							// SysCD 4410 keeps its year in DTCtlCD1 and the rest in DTCtlCD2, as
							// in QueryBasedYearList. With BaseYear 17 this appends "DTCtlCD1 =
							// 2005".
							MySqlString += "AND ((SysCD = 4410 AND DTCtlCD1 = " + BaseYear + ") OR (SysCD <> 4410 AND DTCtlCD2 = " + BaseYear + ")) ";
						}
						bCorporationSystem = true;

						// C# does not allow falling through to the next case, so goto is used to
						// reach the shared tail.
						goto case SystemClassified.ALL;
					case SystemClassified.INCOME:
						// Uses FreeFlg1 values 5, 6, 7 and 9 for SysCD 4110, and FreeFlg1 = 1 for
						// 4150; CORPORATION uses 0 for 4150.
						MySqlString += "WHERE ((SysCD = 4110 AND OptCD = 0 AND FreeFlg1 IN (5, 6, 7, 9)) OR (SysCD = 4110 AND OptCD = 21 AND FreeTxt1 = 'COT' AND FreeFlg1 IN (5, 6, 7, 9)) OR (SysCD = 4110 AND OptCD = 22 AND FreeTxt1 = 'CFS' AND FreeFlg1 IN (5, 6, 7, 9)) OR (SysCD = 4140 AND OptCD = 0) OR (SysCD = 4430 AND OptCD = 0) OR (SysCD = 4150 AND OptCD = 0 AND FreeFlg1 = 1)) ";
						if ( BaseYear > 0 )
						{
							MySqlString += "AND ((SysCD = 4430 AND DTCtlCD1 = " + BaseYear + ") OR (SysCD <> 4430 AND DTCtlCD2 = " + BaseYear + ")) ";
						}
						bCorporationSystem = true;
						
						goto case SystemClassified.ALL;
					case SystemClassified.SALARY:
						MySqlString += "WHERE ((SysCD = 4210 AND OptCD = 0) OR " +
													" (SysCD = 4220 AND OptCD = 0) OR " +
													"(SysCD = 4230 AND OptCD = 0))";
						if ( BaseYear > 0 )
						{
							// Payroll years sit in different columns per SysCD: 4210 and 4220
							// store an offset from 1988, and 4230 stores the full year.
							// QueryBasedYearList and ExtractionPridazoDBInfo read the same
							// columns and must be kept in step with this.
							MySqlString += "AND ((SysCD = 4210 AND FreeFlg2 + 1988 = " + BaseYear + ") OR "+
																"(SysCD = 4220 AND FreeFlg5 + 1988 = " + BaseYear + ") OR "+
																"(SysCD = 4230 AND FreeItm1 = " + BaseYear + ")) ";
						}
						// Setting the flag makes the shared tail append the DBCD/DTCtlCD2
						// exclusion for salary rows as well.
						bCorporationSystem = true;

						goto case SystemClassified.ALL;
					case SystemClassified.OTHER:
						// Negates the union of the CORPORATION, INCOME and SALARY conditions. The
						// flag stays false, so OTHER gets neither a year filter nor the exclusion
						// clause.
						MySqlString += "WHERE NOT ((SysCD = 4110 AND OptCD = 0 AND FreeFlg1 IN (1, 2, 3, 4, 5, 6, 7, 8, 9)) OR (SysCD = 4110 AND OptCD = 21 AND FreeTxt1 = 'COT' AND FreeFlg1 IN (1, 2, 3, 4, 5, 6, 7, 8, 9)) OR (SysCD = 4110 AND OptCD = 22 AND FreeTxt1 = 'CFS' AND FreeFlg1 IN (1, 2, 3, 4, 5, 6, 7, 8, 9)) OR (SysCD = 4160 AND OptCD = 0) OR (SysCD = 4140 AND OptCD = 0) OR (SysCD = 4150 AND OptCD = 0 AND (FreeFlg1 = 0 OR FreeFlg1 = 1)) OR (SysCD = 4152 AND OptCD = 0) OR (SysCD = 4170 AND OptCD = 0) OR (SysCD = 4210 AND OptCD = 0) OR (SysCD = 4220 AND OptCD = 0) OR (SysCD = 4230 AND OptCD = 0) OR (SysCD = 4410 AND OptCD = 0) OR (SysCD = 4430 AND OptCD = 0)) ";
						goto case SystemClassified.ALL;
					case SystemClassified.ALL:
						// Only the three grouped cases set the flag. For plain ALL there is no
						// WHERE clause, so appending an AND clause would be invalid.
						if ( bCorporationSystem == true )
						{
							// Excludes rows whose DBCD is 99999999 while DTCtlCD2 is 0.
							MySqlString += "AND (NOT (DBCD = 99999999 AND DTCtlCD2 = 0)) "; 
						}
						// DESC applies to DBCD only; SysCD, OptCD and DTCD stay ascending.
						MySqlString += "ORDER BY SysCD, OptCD, DTCD, DBCD DESC";

						Retd = (MLWPridazoCommonDataSet)QueryCommand( MySqlString , QueryData , "SDT_DCTL" );
						break;
					default:
						// Thrown inside the try and caught below, so the caller gets null and
						// LastError holds this message.
						throw( new ArgumentException("パラメータに誤りがあります。" , "SystemClass"));
				}
			}
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				Retd = null;
			}
			return (Retd);
		}


		/// <summary>
		/// Returns the distinct years found in SDT_DCTL as offsets from 1988, largest first. For
		/// example, full years 2005, 2004 and 2005 give {17, 16}. Returns null if the query fails.
		/// </summary>
		public int[] QueryBasedYearList()
		{
			MLWPridazoCommonDataSet		MyCommonDataSet = null;
			ArrayList				MyBasedYearList = null;
			int[]					Retd = null;
			
			try
			{
				string MySqlString = "SELECT * FROM SDT_DCTL ORDER BY SysCD,OptCD,DTCD,DBCD";
				
				MyCommonDataSet = new MLWPridazoCommonDataSet();
				// If the query fails this is null, and the loop below throws into the outer catch,
				// giving a null result.
				MyCommonDataSet =(MLWPridazoCommonDataSet)this.QueryCommand( MySqlString , MyCommonDataSet , "SDT_DCTL" );
				MyBasedYearList = new ArrayList();

				foreach( MLWPridazoCommonDataSet.SDT_DCTLRow MyRow in MyCommonDataSet.SDT_DCTL )
				{
					int	MyBaseYear = 0;
					bool bError = false;
		
					// A row whose year column cannot be read or converted is skipped rather than
					// failing the whole list.
					try
					{	
						// Picks the year column by SysCD with the same rules as
						// QuerySDT_DCTLCommand. Any other SysCD, including rows of the OTHER
						// group, is read from DTCtlCD2.
						if ( MyRow.SysCD == 4410 || MyRow.SysCD == 4430 )
						{
							MyBaseYear = System.Convert.ToInt32( MyRow.DTCtlCD1 );
						}
						else if ( MyRow.SysCD == 4210 )
						{
							MyBaseYear = System.Convert.ToInt32( MyRow.FreeFlg2 ) + 1988;
						}
						else if ( MyRow.SysCD == 4220 )
						{
							MyBaseYear = System.Convert.ToInt32( MyRow.FreeFlg5 ) + 1988;
						}
						else if ( MyRow.SysCD == 4230 )
						{
							MyBaseYear = System.Convert.ToInt32( MyRow.FreeItm1 );
						}
						else
						{
							MyBaseYear = System.Convert.ToInt32( MyRow.DTCtlCD2 );
						}
					}
					catch (Exception)
					{
						bError = true;
					}

					if ( bError == false )
					{
						// Full year back to an offset: FreeFlg2 17 gives 2005 above and 17 here.
						// Non-positive offsets, including a year of 0, are dropped below.
						MyBaseYear = MyBaseYear - 1988;

						// The list holds boxed ints; Contains compares them by value, so
						// duplicates are kept out.
						if ( MyBaseYear > 0 && MyBasedYearList.Contains( MyBaseYear ) == false )
						{
							MyBasedYearList.Add( MyBaseYear );
						}
					}
				}

				// The comparer sorts descending, so the newest year comes first.
				MyBasedYearList.Sort( new MLWPridazoBasedYearComparer());
		
				Retd = new int[MyBasedYearList.Count];
				
				for ( int i = 0 ; i < MyBasedYearList.Count ; i++ )
				{
					Retd[i] = (int)MyBasedYearList[i];
				}
			}
			catch (Exception Ex)
			{
				LastError = Ex.Message;
			}
			finally
			{
				MyCommonDataSet = null;
				MyBasedYearList = null;
			}

			return (Retd);
		}


		/// <summary>
		/// Reads DBFolder from the first MENU_SYSINFO row matching the code pair and trims it. If
		/// no row matches or the query fails, indexing throws and an empty string is returned, with
		/// the message in LastError.
		/// </summary>
		public string GetSystemPrefix( decimal SystemCode , decimal OptionCode )
		{
			MLWPridazoCommonDataSet		MyCommonDataSet = null;
			string					MyPrefix = "";
			
			try
			{
				string MySqlString = String.Format("SELECT * FROM MENU_SYSINFO WHERE SysCD = {0} AND OptCD = {1} ORDER BY SysCD,OptCD" , SystemCode , OptionCode );
				
				MyCommonDataSet = new MLWPridazoCommonDataSet();
	
				MyCommonDataSet =(MLWPridazoCommonDataSet)this.QueryCommand( MySqlString , MyCommonDataSet , "MENU_SYSINFO" );

				MyPrefix = MyCommonDataSet.MENU_SYSINFO[0].DBFolder;
				MyPrefix = MyPrefix.Trim();
			}
			catch (Exception Ex)
			{
				LastError = Ex.Message;
			}
			finally
			{
				MyCommonDataSet = null;
			}

			return (MyPrefix);
		}

		/// <summary>
		/// A fixed lookup that needs no connection; any pair not listed returns an empty string. It
		/// covers the same pairs as GetSystemName except -1/-1, 4810 and 4860.
		/// </summary>
		public string GetSystemPrefixSub( decimal SystemCode , decimal OptionCode )
		{
			string		MyPrefix = "";
				
			if ( SystemCode == 4110 && OptionCode == 0 )
			{
				MyPrefix = "MAS";
			}
			else if ( SystemCode == 4110 && OptionCode == 21 )
			{
				MyPrefix = "COT";
			}
				else if ( SystemCode == 4110 && OptionCode == 22 )
			{
				MyPrefix = "CFS";
			}
			else if ( SystemCode == 4140 && OptionCode == 0 )
			{
				MyPrefix = "BLU";
			}
			else if ( SystemCode == 4150 && OptionCode == 0 )
			{
				MyPrefix = "DEP";
			}
			else if ( SystemCode == 4152 && OptionCode == 0 )
			{
				MyPrefix = "LEA";
			}
			else if ( SystemCode == 4170 && OptionCode == 0 )
			{
				MyPrefix = "SIR";
			}
			else if ( SystemCode == 4160 && OptionCode == 0 )
			{
				MyPrefix = "ITM";
			}
			else if ( SystemCode == 4410 && OptionCode == 0 )
			{
				MyPrefix = "JUR";
			}
			else if ( SystemCode == 4430 && OptionCode == 0 )
			{
				MyPrefix = "INC";
			}
			else if ( SystemCode == 4210 && OptionCode == 0 )
			{
				MyPrefix = "SUP";
			}
			else if ( SystemCode == 4220 && OptionCode == 0 )
			{
				MyPrefix = "ADJ";
			}
			else if ( SystemCode == 4230 && OptionCode == 0 )
			{
				MyPrefix = "LEG";
			}

			return (MyPrefix);
		}

		/// <summary>
		/// Static, so it can be called without an open connection.
		/// </summary>
		public static string GetSystemName( decimal SystemCode , decimal OptionCode )
		{
			// The pair -1/-1 names the system itself. Any other pair not listed yields an empty
			// string, which ExtractionPridazoDBInfo treats as "skip this row".
			string		MyName = "";
				
			if ( SystemCode == -1 && OptionCode == -1 )
			{
				MyName = "システム";
			}
			else if ( SystemCode == 4110 && OptionCode == 0 )
			{
				MyName = "会計大将";
			}
			else if ( SystemCode == 4110 && OptionCode == 21 )
			{
				MyName = "消費税申告書";
			}
				else if ( SystemCode == 4110 && OptionCode == 22 )
			{
				MyName = "キャッシュ・フロー計算書";
			}
			else if ( SystemCode == 4140 && OptionCode == 0 )
			{
				MyName = "個人青色決算書";
			}
			else if ( SystemCode == 4150 && OptionCode == 0 )
			{
				MyName = "減価償却";
			}
			else if ( SystemCode == 4152 && OptionCode == 0 )
			{
				MyName = "リース管理";
			}
			else if ( SystemCode == 4170 && OptionCode == 0 )
			{
				MyName = "資料せん";
			}
			else if ( SystemCode == 4160 && OptionCode == 0 )
			{
				MyName = "決算内訳書";
			}
			else if ( SystemCode == 4410 && OptionCode == 0 )
			{
				MyName = "法人税申告書";
			}
			else if ( SystemCode == 4430 && OptionCode == 0 )
			{
				MyName = "所得税確定申告書";
			}
			else if ( SystemCode == 4210 && OptionCode == 0 )
			{
				MyName = "給与計算";
			}
			else if ( SystemCode == 4220 && OptionCode == 0 )
			{
				MyName = "年末調整";
			}
			else if ( SystemCode == 4230 && OptionCode == 0 )
			{
				MyName = "法定調書";
			}
			else if ( SystemCode == 4810 && OptionCode == 0 )
			{
				MyName = "事務所管理";
			}
			else if ( SystemCode == 4860 && OptionCode == 0 )
			{
				MyName = "電子申告";
			}


			

			return (MyName);
		}

		/// <summary>
		/// Returns true both for a filled row and for a skipped row whose outputs stay empty; it
		/// returns false only when an exception occurred. All out values are set first so every
		/// return path leaves them assigned.
		/// </summary>
		public bool ExtractionPridazoDBInfo( MLWPridazoCommonDataSet.SDT_DCTLRow CommonRow , out string SystemGroup , out int BaseYear , out string FiscalPeriod , out string DataDivision , out string FormalName , out string SimpleName , out string FileName )
		{
			bool bRetd = false;
			string MySystemName = "";
			string MyPrefix = "";
			string MyPrefix2 = "";

			SystemGroup = "";
			BaseYear = 0;
			FiscalPeriod = "";
			DataDivision = "";

			FormalName = "";
			SimpleName = "";
			FileName = "";

			try
			{
				// システム名の取得
				MySystemName = GetSystemName( CommonRow.SysCD , CommonRow.OptCD );
				if ( MySystemName.Length == 0 )
				{
					bRetd = true;
					return ( bRetd );
				}

				// プレフィックスの取得
				MyPrefix = GetSystemPrefix( CommonRow.SysCD , CommonRow.OptCD );
				// An empty prefix can also come from a failed MENU_SYSINFO query; LastError then
				// holds that failure even though true is returned.
				if ( MyPrefix.Length == 0 )
				{
					bRetd = true;
					return ( bRetd );
				}			

				// MyPrefix names the folder and MyPrefix2 starts the file name. For a "MAS"
				// prefix, a non-empty trimmed FreeTxt1 such as "COT" replaces the file-name part.
				MyPrefix2 = MyPrefix;
				if ( MyPrefix.CompareTo("MAS") == 0 )
				{
					if ( CommonRow.IsFreeTxt1Null() == false )
					{
						string	MySubPrefix = CommonRow.FreeTxt1.Trim();
						if ( MySubPrefix.Length > 0 )
						{
							MyPrefix2 = MySubPrefix;
						}
					}
				}


				// 　会計大将の処理【2005/09/20】
				if ( CommonRow.SysCD == 4110 && CommonRow.IsFreeFlg1Null() == false )
				{
					switch ( (int)CommonRow.FreeFlg1 )
					{
						case 1:
						case 2:
						case 3:
						case 4:
						case 8:
							if ( CommonRow.OptCD == 0 )
							{
								SystemGroup = SystemClassified.CORPORATION.ToString();
							}
							if ( CommonRow.OptCD == 21 && CommonRow.IsFreeTxt1Null() == false && CommonRow.FreeTxt1.CompareTo("COT") == 0 )
							{
								SystemGroup = SystemClassified.CORPORATION.ToString();
							}
							if ( CommonRow.OptCD == 22 && CommonRow.IsFreeTxt1Null() == false && CommonRow.FreeTxt1.CompareTo("CFS") == 0 )
							{
								SystemGroup = SystemClassified.CORPORATION.ToString();
							}
							break;
						case 5:
						case 6:
						case 7:
						case 9:
							if ( CommonRow.OptCD == 0 )
							{
								SystemGroup = SystemClassified.INCOME.ToString();
							}
							if ( CommonRow.OptCD == 21 && CommonRow.IsFreeTxt1Null() == false && CommonRow.FreeTxt1.CompareTo("COT") == 0 )
							{
								SystemGroup = SystemClassified.INCOME.ToString();
							}
							if ( CommonRow.OptCD == 22 && CommonRow.IsFreeTxt1Null() == false && CommonRow.FreeTxt1.CompareTo("CFS") == 0 )
							{
								SystemGroup = SystemClassified.INCOME.ToString();
							}
							break;
						default:
							break;
					}
				}

				// 青色決算書の処理【2005/09/20】
				if ( CommonRow.SysCD == 4140 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.INCOME.ToString();
				}

				// 減価償却の処理【2005/09/20】
				if ( CommonRow.SysCD == 4150 && CommonRow.OptCD == 0 && CommonRow.IsFreeFlg1Null() == false )
				{
					if ( CommonRow.FreeFlg1 == 0 )
					{
						SystemGroup = SystemClassified.CORPORATION.ToString();
					}
					if ( CommonRow.FreeFlg1 == 1 )
					{
						SystemGroup = SystemClassified.INCOME.ToString();
					}
				}

				// 決算内訳書の処理【2005/09/20】
				if ( CommonRow.SysCD == 4160 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.CORPORATION.ToString();
				}
				

				// 給与計算の処理【2005/09/20】
				if ( CommonRow.SysCD == 4210 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.SALARY.ToString();
				}
				if ( CommonRow.SysCD == 4220 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.SALARY.ToString();
				}
				if ( CommonRow.SysCD == 4230 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.SALARY.ToString();
				}

				// 	法人税申告書の処理【2005/09/20】
				if ( CommonRow.SysCD == 4410 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.CORPORATION.ToString();
				}


				// 	所得税確定申告書の処理【2005/09/20】
				if ( CommonRow.SysCD == 4430 && CommonRow.OptCD == 0 )
				{
					SystemGroup = SystemClassified.INCOME.ToString();
				}


				// 適用年の取得【2005/09/20】
				// 　↓  法人・  所得・  給与  ↓
				if ( SystemGroup.CompareTo( SystemClassified.CORPORATION.ToString() ) == 0 )
				{
					if ( CommonRow.SysCD == 4410 )
					{
						BaseYear = (int)CommonRow.DTCtlCD1;
					}
					else
					{
						BaseYear = (int)CommonRow.DTCtlCD2;
					}
				}
				if ( SystemGroup.CompareTo( SystemClassified.INCOME.ToString() ) == 0 )
				{
					if ( CommonRow.SysCD == 4430 )
					{
						BaseYear = (int)CommonRow.DTCtlCD1;
					}
					else
					{
						BaseYear = (int)CommonRow.DTCtlCD2;
					}
				}
				if ( SystemGroup.CompareTo( SystemClassified.SALARY.ToString() ) == 0 )
				{
					if ( CommonRow.SysCD == 4210 && CommonRow.IsFreeFlg2Null() == false )
					{
						BaseYear = (int)CommonRow.FreeFlg2 + 1988;
					}
					if ( CommonRow.SysCD == 4220 && CommonRow.IsFreeFlg5Null() == false )
					{
						BaseYear = (int)CommonRow.FreeFlg5 + 1988;
					}
					if ( CommonRow.SysCD == 4230 && CommonRow.IsFreeItm1Null() == false )
					{
						BaseYear = (int)CommonRow.FreeItm1;
					}
				}


				// 適用期間の取得【2005/09/20】
				if ( CommonRow.SysCD == 4210 && CommonRow.OptCD == 0 || 
					 CommonRow.SysCD == 4220 && CommonRow.OptCD == 0 || 
					 CommonRow.SysCD == 4230 && CommonRow.OptCD == 0 || 
					 CommonRow.SysCD == 4140 && CommonRow.OptCD == 0 || 
					 CommonRow.SysCD == 4430 && CommonRow.OptCD == 0 )
				{
					FiscalPeriod = "";
				}
				else
				{
					if ( CommonRow.IsSProjNull() == false && CommonRow.IsEProjNull() == false )
					{
						// Month and day only, without padding or year: a start of April 1 and an
						// end of March 31 give "4/1～3/31". If either date is null, FiscalPeriod
						// stays empty.
						FiscalPeriod = string.Format( "{0}/{1}～{2}/{3}" , CommonRow.SProj.Month , CommonRow.SProj.Day , CommonRow.EProj.Month , CommonRow.EProj.Day );
					}
				}


				// データ区分の取得【2005/09/20】
				if ( CommonRow.OptCD == 0 )
				{
					if ( CommonRow.SysCD == 4410 )
					{
						switch ( (int)CommonRow.DTCtlCD3 )
						{
							case 1:
								DataDivision = string.Format( "中間申告({0})" , CommonRow.DTCtlCD4 );
								break;
							case 2:
								DataDivision = string.Format( "修正中間({0})" , CommonRow.DTCtlCD4 );
								break;
							case 3:
								DataDivision = string.Format( "確定申告({0})" , CommonRow.DTCtlCD4 );
								break;
							case 4:
								DataDivision = string.Format( "修正確定({0})" , CommonRow.DTCtlCD4 );
								break;
						}
					}
					if ( CommonRow.SysCD == 4430 )
					{
						switch ( (int)CommonRow.DTCtlCD3 )
						{
							case 0:
								DataDivision = "確定申告";
								break;
							case 1:
								DataDivision = "修正申告";
								break;
						}
					}

					if ( CommonRow.SysCD == 4140 && CommonRow.IsFreeFlg1Null() == false )
					{
						switch ( (int)CommonRow.FreeFlg1 )
						{
							case 1:
								DataDivision = "青色一般";
								break;
							case 2:
								DataDivision = "青色不動産";
								break;
							case 3:
								DataDivision = "青色農業";
								break;
							case 4:
								DataDivision = "青色一般(医療)";
								break;
							case 5:
								DataDivision = "青色現金主義";
								break;
							case 11:
								DataDivision = "収支一般";
								break;
							case 12:
								DataDivision = "収支不動産";
								break;
							case 13:
								DataDivision = "収支農業";
								break;
							case 14:
								DataDivision = "収支一般(医療)";
								break;
						}
					}
				}

				// 正式名の取得【2005/09/20】
				FormalName = CommonRow.DTName;;

				// 通称名の取得【2005/09/20】
				SimpleName = CommonRow.SubDTName;;

				// ファイル名の取得【2005/09/20】
				FileName = @"DATA\" + MyPrefix + @"\" + MyPrefix2+"DT" + string.Format("{0:D8}{1:D8}" , (int)CommonRow.DTCD , (int)CommonRow.DBCD ) + ".DB";

				bRetd = true;
			}
			catch (Exception Ex)
			{
				LastError = Ex.Message;
				bRetd = false;
			}
			return (bRetd);
		}

	}

	/// <summary>
	/// Orders boxed ints in descending order for ArrayList.Sort. Any argument that is not a boxed
	/// int throws InvalidCastException.
	/// </summary>
	class MLWPridazoBasedYearComparer : IComparer
	{
		public MLWPridazoBasedYearComparer() 
		{
		}
    
		/// <summary>
		/// Compare(16, 17) returns 1, so 17 sorts ahead of 16; equal values return 0.
		/// </summary>
		public int Compare( object x , object y )
		{
			int	xValue = (int)x;
			int	yValue = (int)y;

			if ( xValue < yValue )
			{
				//				逆順
				return (1);
			}
			else if ( xValue > yValue )
			{
				//				逆順
				return (-1);
			}

			return (0);
		}
	}
}
