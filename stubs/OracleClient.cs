// Stand-in for System.Data.OracleClient and the Oracle servers, which can't be had here: the Data
// Source (the server) of a connection string names the SQLite file that stands in for that server,
// and the calls that csConn makes go on to it through stubs/Sqlite.cs. Like the client, a connection
// string is refused when it is set if it holds a key that the client doesn't take; the values of the
// other keys are not checked.
using System.Collections.Generic;
using Mono.Data.Sqlite;
using orcl_test.stubs;

namespace System.Data.OracleClient
{
	internal class OracleConnection : SqliteConn
	{
		//the keys that the Oracle client takes
		static readonly string[] Keys={"data source","server","user id","uid","password","pwd","persist security info",
			"integrated security","pooling","min pool size","max pool size","unicode"};

		public override string ConnectionString
		{
			get { return base.ConnectionString; }
			set
			{
				foreach (string pair in (value ?? "").Split(';'))
				{
					string key=pair.Split('=')[0].Trim();
					if (key!="" && Array.IndexOf(Keys,key.ToLowerInvariant())<0) throw new ArgumentException("Connection parameter not supported: '"+key+"'");
					}
				base.ConnectionString=value;
				}
			}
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

	/// <summary>
	/// empty here, unlike System.Data.OracleClient, whose adapter fills a DataSet from a select
	/// command.
	/// </summary>
	internal class OracleDataAdapter
	{
		}
	}
