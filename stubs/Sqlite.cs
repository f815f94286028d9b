// Stand-in, shared by stubs/OleDb.cs and stubs/OracleClient.cs: Jet and the Oracle client can't be had
// here, so their connections open a SQLite file through Mono.Data.Sqlite, and their commands and
// readers run on it.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace orcl_test.stubs
{
	internal class SqliteConn : IDisposable
	{
		internal SqliteConnection conn;

		public virtual string ConnectionString { get; set; }

		public ConnectionState State
		{
			get { return conn==null ? ConnectionState.Closed : conn.State; }
			}

		//the connection string's Data Source names the SQLite file, as the provider resolves it
		protected virtual string FileName(string dataSource)
		{
			return dataSource;
			}

		public void Open()
		{
			DbConnectionStringBuilder keys=new DbConnectionStringBuilder();
			keys.ConnectionString=ConnectionString;
			string file=FileName(keys["Data Source"].ToString());
			if (!File.Exists(file)) throw new FileNotFoundException("The database file is not there: "+file,file);
			// opening an open connection replaces it here; the real providers throw
			// InvalidOperationException instead.
			Dispose();
			conn=new SqliteConnection("Data Source="+file);
			conn.Open();
			}

		public void Close()
		{
			if (conn!=null) conn.Close();
			}

		public void Dispose()
		{
			if (conn!=null) conn.Dispose();
			conn=null;
			}
		}

	internal class SqliteCmd
	{
		public string CommandText { get; set; }
		public int CommandTimeout { get; set; }

		protected SqliteCommand Make(SqliteConn connection)
		{
			SqliteCommand cmd=new SqliteCommand(CommandText,connection.conn);
			cmd.CommandTimeout=CommandTimeout;
			return cmd;
			}
		}

	internal class SqliteReader : IDisposable
	{
		SqliteDataReader rs;

		internal SqliteReader(SqliteDataReader rs)
		{
			this.rs=rs;
			}

		public bool Read() { return rs.Read(); }
		public bool HasRows { get { return rs.HasRows; } }
		public int FieldCount { get { return rs.FieldCount; } }
		public object this[int i] { get { return rs[i]; } }
		public void Close() { rs.Close(); }
		public void Dispose() { rs.Dispose(); }
		}
	}
