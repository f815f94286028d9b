/*
 * Reads and writes settings kept in a local Access database file through OleDb. The single
 * DbSetting row supplies source and destination server details, and the Setting table holds
 * per-form values keyed by FormName and Field. Those values are read and upserted with SQL text
 * built by concatenation, with every literal quoted by csFunc.AA. Most methods open and dispose a
 * fresh OleDbConnection per call, but OleDbDataReader_Fields uses the shared static connection,
 * which Open must have opened first. Every query method overwrites the static command field.
 */
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

namespace orcl_test
{
	internal class csAccess
	{
		/// <summary>
		/// |DataDirectory| is resolved by ADO.NET from the AppDomain's DataDirectory setting when
		/// the connection opens, so the file path depends on the host process.
		/// </summary>
		public const	string connStr_access="Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\environment.mdb";
		
		/// <summary>
		/// Shared for the whole process; only OleDbDataReader_Fields runs commands on it, and only
		/// after Open has been called.
		/// </summary>
		public static	OleDbConnection connection = new OleDbConnection(connStr_access);
		
		public	static OleDbCommand command;
		public const	string strCmd_db="select srcServer,srcDBName,srcUser,srcPwd ,destServer,destDBName,destUser,destPwd from DbSetting";
		
		public const	string strCmd_src="select srcServer,srcDBName,srcUser,srcPwd from DbSetting";
		public const	string strCmd_dest="select destServer,destDBName,destUser,destPwd from DbSetting";

		public const	string strCmd_srcServer="select srcServer from DbSetting";
		public const	string strCmd_srcDBName="select srcDBName from DbSetting";
		public const	string strCmd_srcUser="select srcUser from DbSetting";
		public const	string strCmd_destServer="select destServer from DbSetting";
		public const	string strCmd_destDBName="select destDBName from DbSetting";
		public const	string strCmd_destUser="select destUser from DbSetting";
	
		public const	string Table_DB = "DbSetting";

		public const	string Table_Setting = "Setting";

		public static void Open(){
			if (connection.State != ConnectionState.Open) connection.Open();
			}

		/// <summary>
		/// Returns every column of the first row as strings, in select order, and an empty list
		/// when there is no row; it throws if the shared connection is not open.
		/// </summary>
		public static List<string> OleDbDataReader_Fields(string queryString)
		{
			List<string> ret=new List<string>();
			command=new OleDbCommand(queryString,connection);
			command.CommandTimeout=20;
			OleDbDataReader rs=command.ExecuteReader();
			if (rs.Read())
			{
				for(int i=0;i<rs.FieldCount;i++)
				{
					ret.Add(rs[i].ToString());
					}
				}
			rs.Close();
			return ret;
			}
		
			
		/// <summary>
		/// Builds the connection string from the first DbSetting row using column 0 as Data Source
		/// and columns 2 and 3 as user and password, for example srcServer, srcUser and srcPwd when
		/// isSrc is true. It returns an empty string when the table has no rows, and exceptions
		/// propagate.
		/// </summary>
		public static string GetConn_str(bool isSrc)
		{
			string str;
			string retConnStr="";
			
			if (isSrc)
				str=strCmd_src;
			else
				str=strCmd_dest;
			
			using (OleDbConnection conn_acs=new OleDbConnection(connStr_access))
			{
				command=new OleDbCommand(str,conn_acs);
				command.CommandTimeout=20;
				conn_acs.Open();
				OleDbDataReader rs=command.ExecuteReader();
				if (rs.Read())	
				{
					retConnStr="Data Source="+	rs[0].ToString()+
						";Persist Security Info=True;User ID="+rs[2].ToString()+
						";Password="+rs[3].ToString();
					}
				rs.Close();
				
				}
			return retConnStr;
			}
		
		/// <summary>
		/// Returns true only when the query yields at least one row; any exception, such as bad SQL
		/// or a missing file, gives false.
		/// </summary>
		public static bool CreateReader_Check_acs(string queryString)
		{
			bool rval=false;

			try{
				using (OleDbConnection conn= new OleDbConnection(connStr_access))
				{
					command=new OleDbCommand(queryString,conn);
					command.CommandTimeout=20;
					conn.Open();
					OleDbDataReader rs= command.ExecuteReader();
					rval = rs.Read();
					rs.Close();
					}
				return rval;
				}
			catch
			{
				return false;
				}
			}
		
				
		/// <summary>
		/// Field values pass through AA, so a FormName of O'Neil is embedded as 'O''Neil'.
		/// </summary>
		public static string GetSetSelCmd(string FormName, string Field)
		{
			return "select  Val from Setting where FormName =" + csFunc.AA(FormName) + " and Field=" + csFunc.AA( Field );
			}
		public static string GetSetUpdCmd(string FormName, string Field, string Val)
		{
			return "update Setting set  Val=" + csFunc.AA(Val) +
				" where FormName =" + csFunc.AA(FormName )+ " and Field=" + csFunc.AA( Field);
			}
		public static string GetSetInsCmd(string FormName, string Field, string Val)
		{
			return "insert into Setting ( FormName,Field,Val)  values ( " + 
				csFunc.AA(FormName )+ "," + csFunc.AA( Field )+ "," + csFunc.AA( Val )+ ")";
			}

		/// <summary>
		/// A stored "1" gives true and any other non-empty value gives false. A missing row, an
		/// empty Val or a read error all yield "" from OleDbDataReader_Field, so DefBol is
		/// returned.
		/// </summary>
		public static bool GetBooleanKey(string FormName, string Field, bool DefBol)
		{
			bool rval = DefBol;
			string strSelQry = GetSetSelCmd(FormName, Field);
			string The_Value = OleDbDataReader_Field(strSelQry);
			if ( The_Value != "" ) 
				rval = The_Value=="1";
			return rval;
			}
		public static string GetStringKey(string FormName, string Field, string DefStr)
		{
			string rval = DefStr;
			string strSelQry = GetSetSelCmd(FormName, Field);
			string The_Value = OleDbDataReader_Field(strSelQry);
			if ( The_Value != "" ) rval = The_Value;
			return rval;
			}

		/// <summary>
		/// Works as an upsert: the insert text is built first and replaced by an update when a
		/// non-empty value already exists. A row whose stored Val is empty reads as absent, so an
		/// insert is issued for that key.
		/// </summary>
		public static void SetBooleanKey(string FormName, string Field, bool Val)
		{
			string Val2 = "0";string strInsQry;string strSelQry;
			if ( Val ) Val2 = "1";
			strInsQry = GetSetInsCmd(FormName, Field, Val2);
			strSelQry = GetSetSelCmd(FormName, Field);
			string The_Value = OleDbDataReader_Field(strSelQry);
			if ( The_Value != "" )  strInsQry  = GetSetUpdCmd(FormName, Field, Val2);
			OleDbCommand_Execute(strInsQry);
			}
		public static void SetStringKey(string FormName, string Field, string Val)
		{
			string strInsQry;string strSelQry;
			strInsQry = GetSetInsCmd(FormName, Field, Val);
			strSelQry = GetSetSelCmd(FormName, Field);
			string The_Value = OleDbDataReader_Field(strSelQry);
			if ( The_Value != "" ) strInsQry  = GetSetUpdCmd(FormName, Field, Val);
			OleDbCommand_Execute(strInsQry);
			}

		/// <summary>
		/// Unlike the reader helpers, it sets no timeout and lets exceptions reach the caller.
		/// </summary>
		public static	void OleDbCommand_Execute(string queryString)
		{			
			using (OleDbConnection conn= new OleDbConnection(connStr_access))
			{
				conn.Open();
				command=new OleDbCommand(queryString,conn);
				command.ExecuteNonQuery();		
				}
			}
	
		/// <summary>
		/// Returns the first column of the first row as a string. No rows, a DBNull value or any
		/// exception all give "", so callers cannot tell these cases apart.
		/// </summary>
		public static string OleDbDataReader_Field(string queryString)
		{
			string rval="";
			try
			{
				using (OleDbConnection conn= new OleDbConnection(connStr_access))
				{
					command=new OleDbCommand(queryString,conn);
					command.CommandTimeout=20;
					conn.Open();
					OleDbDataReader rs= command.ExecuteReader();
					if (rs.Read())		
					{
						rval=rs[0].ToString();
						}
					rs.Close();
					}
  			  return rval;
			  }
			catch
			{
				return "";
				}
			}
	}
	}
