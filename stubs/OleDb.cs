// Stand-in for System.Data.OleDb with Microsoft Jet 4.0, which can't be had here: the settings file
// (environment.mdb) is a SQLite database, and the calls that csAccess makes go on to it through
// stubs/Sqlite.cs. It shadows Mono's System.Data.OleDb, which is not implemented.
using System;
using System.IO;
using Mono.Data.Sqlite;
using orcl_test.stubs;

namespace System.Data.OleDb
{
	internal class OleDbConnection : SqliteConn
	{
		public OleDbConnection(string connectionString)
		{
			ConnectionString=connectionString;
			}

		//|DataDirectory| as in .NET Framework: the AppDomain's "DataDirectory", else the application's folder
		protected override string FileName(string dataSource)
		{
			object dir=AppDomain.CurrentDomain.GetData("DataDirectory") ?? AppDomain.CurrentDomain.BaseDirectory;
			return dataSource.Replace("|DataDirectory|",dir.ToString()).Replace('\\',Path.DirectorySeparatorChar);
			}
		}

	internal class OleDbCommand : SqliteCmd
	{
		OleDbConnection connection;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText=cmdText;
			this.connection=connection;
			}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Make(connection).ExecuteReader());
			}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd=Make(connection)) return cmd.ExecuteNonQuery();
			}
		}

	internal class OleDbDataReader : SqliteReader
	{
		internal OleDbDataReader(SqliteDataReader rs) : base(rs) {}
		}
	}
