/*
 * Holds process-wide Oracle connections and one shared OracleCommand that every query helper
 * reconfigures before use. openConn points objConn_src and objConn_dest at the given strings. The
 * helpers then pick a connection by isSrc and reopen it if closed, keeping whatever
 * ConnectionString it last had. CheckLogonUser fills the source string from the Access DbSetting
 * table when that connection is closed, then compares the typed password with the decrypted stored
 * one. Because command, its parameter list and the connections are static, every call shares the
 * same objects.
 */
using System;
using System.Data.OracleClient;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace orcl_test
{
	internal class csConn
	{
		public static int ConnTimeout=15;
		public static int CmdTimeout=30;

		public static OracleConnection	objConn_src = new OracleConnection();
		public static OracleConnection	objConn_src_BOM = new OracleConnection();
		public static OracleConnection	objConn_dest = new OracleConnection();

		public static OracleDataAdapter	adapter = new OracleDataAdapter();
		
		public static OracleCommand command = new OracleCommand();
		public static	DataSet dsPart = new DataSet();
		public static	DataSet dsBom = new DataSet();

		public static bool isConnOpen;
		public static bool isSrcSQLOK;
		public static bool isDestSQLOK;

		/// <summary>
		/// The argument is a connection string; the result is true only if a throwaway connection
		/// opens with it.
		/// </summary>
		public static bool LinkTest(string queryString)
		{
			try{
				OracleConnection conn= new OracleConnection();
				conn.ConnectionString= queryString;
				conn.Open();
				conn.Close();
				conn.Dispose();
				return true;
				}
			catch
			{
				return false;
				}
		}
		
		/// <summary>
		/// Each connection is closed first because ConnectionString cannot be changed while it is
		/// open. If the destination fails, the source stays open and false is returned.
		/// </summary>
		public static bool openConn(string conn_src ,string conn_dest)
		{

			isConnOpen=false;

			try{
				if (objConn_src.State == ConnectionState.Open) objConn_src.Close();
				objConn_src.ConnectionString =conn_src;
				objConn_src.Open();
				if (objConn_dest.State == ConnectionState.Open) objConn_dest.Close();
				
				objConn_dest.ConnectionString =conn_dest;
				objConn_dest.Open();
				isConnOpen=true;
				}
			catch
			{
				return false;
				}
			return isConnOpen;
		}
		
		/// <summary>
		/// The result is inverted: false when all three connections closed, true if any Close
		/// threw.
		/// </summary>
		public static bool closeConn()
		{
			isConnOpen=true;
			try{
				if (objConn_src.State == ConnectionState.Open) objConn_src.Close();
				if (objConn_dest.State == ConnectionState.Open) objConn_dest.Close();
				
				if (objConn_src_BOM.State == ConnectionState.Open) objConn_src_BOM.Close();
				isConnOpen=false;
				}
			catch
			{
				return true;
				}
			return isConnOpen;
		}

		/// <summary>
		/// Succeeds as soon as the query executes; no rows are read and the reader is disposed at
		/// once.
		/// </summary>
		public static bool OracleDataReader_Check(string queryString, bool isSrc){
			try{
				command.CommandText=queryString;
				command.CommandTimeout=CmdTimeout;
				if (isSrc)
				{
					command.Connection=objConn_src;
					if (objConn_src.State!=ConnectionState.Open) objConn_src.Open();
					}
				else 
				{
					command.Connection=objConn_dest;
					if (objConn_dest.State!=ConnectionState.Open) objConn_dest.Open();
					}
				
				using (OracleDataReader rs= command.ExecuteReader())
				{
				}
				return true;
				}
			catch	{ return false;	}
			}

		/// <summary>
		/// Unlike OracleDataReader_Check, exceptions propagate to the caller.
		/// </summary>
		public static string OracleDataReader_Field(string queryString, bool isSrc){
			string ret="";

			command.CommandText=queryString;
			command.CommandTimeout=CmdTimeout;
			if (isSrc)
			{
				command.Connection=objConn_src;
				if (objConn_src.State!=ConnectionState.Open) objConn_src.Open();
				}
			else 
			{
				command.Connection=objConn_dest;
				if (objConn_dest.State!=ConnectionState.Open) objConn_dest.Open();
				}
			
			using (OracleDataReader rs= command.ExecuteReader())
			{
				if (rs.Read()) ret=rs[0].ToString();
				}
			return ret;
			}

		/// <summary>
		/// Trace: an account row sets ret to -1, and it becomes 0 only if the decrypted first-row
		/// password equals the input exactly. An exception after HasRows therefore returns -1, and
		/// one before it returns -2.
		/// </summary>
		public static int CheckLogonUser(string userID,string password){

			//ret=0 存在,ret=-1密碼不符合,ret=-2帳號不存在

			string conn_src_BOM=csAccess.GetConn_str(true);

			int ret=-2;
			string oldPass="";
			try{
				command.CommandText="select LogonPwd from PDM_LogonAccount where UserID=:UserID";
				command.Parameters.Clear();
				command.Parameters.AddWithValue("UserID", (object)userID ?? DBNull.Value);
				command.CommandTimeout=CmdTimeout;
				command.Connection=objConn_src;	
				// The connection string is replaced only while the connection is closed, so an
				// already open source connection keeps its current database.
				if (objConn_src.State!=ConnectionState.Open) objConn_src.ConnectionString=conn_src_BOM;
				if (objConn_src.State!=ConnectionState.Open) objConn_src.Open();

				using (OracleDataReader rs= command.ExecuteReader())
				{
					if(rs.HasRows)
					{
						ret=-1;
						if (rs.Read()) oldPass=rs[0].ToString();
					
						if (new csFunc().VPDM_DecryptionPassword(oldPass)==password) ret=0;
						}
					else ret=-2;
				}
				// Cleared so later helpers reusing the shared command do not send a stale :UserID.
				command.Parameters.Clear();
				
				return ret;
				}
			catch
			{
				command.Parameters.Clear();
				return ret;
				}
			}

		public static	void OracleCommand_Execute(string queryString, bool isSrc)
		{
			command.CommandText=queryString;
			command.CommandTimeout=CmdTimeout;
			if (isSrc)
			{
				command.Connection=objConn_src;
				if (objConn_src.State!=ConnectionState.Open) objConn_src.Open();
				}
			else 
			{
				command.Connection=objConn_dest;
				if (objConn_dest.State!=ConnectionState.Open) objConn_dest.Open();
				}
			command.ExecuteNonQuery();
			}
		}
	}
