// Stand-in for System.Data.OracleClient and the Oracle servers, which can't be had here: the Data
// Source (the server) of a connection string names the SQLite file that stands in for that server,
// and the calls that csConn makes go on to it through stubs/Sqlite.cs. The connection string's other
// keys are accepted and not checked.
using System.Collections.Generic;
using Mono.Data.Sqlite;
using orcl_test.stubs;

namespace System.Data.OracleClient
{
	internal class OracleConnection : SqliteConn
	{
		}

	internal class OracleCommand : SqliteCmd
	{
		public OracleConnection Connection { get; set; }

		public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

		//a :Name placeholder in CommandText takes the value added under Name
		SqliteCommand MakeWithParameters()
		{
			SqliteCommand cmd=Make(Connection);
			foreach (KeyValuePair<string,object> p in Parameters) cmd.Parameters.AddWithValue(":"+p.Key,p.Value);
			return cmd;
			}

		public OracleDataReader ExecuteReader()
		{
			return new OracleDataReader(MakeWithParameters().ExecuteReader());
			}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd=MakeWithParameters()) return cmd.ExecuteNonQuery();
			}
		}

	internal class OracleParameterCollection : Dictionary<string,object>
	{
		public void AddWithValue(string parameterName, object value)
		{
			Add(parameterName,value);
			}
		}

	internal class OracleDataReader : SqliteReader
	{
		internal OracleDataReader(SqliteDataReader rs) : base(rs) {}
		}

	internal class OracleDataAdapter
	{
		}
	}
