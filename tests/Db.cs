using System;
using System.IO;
using Xunit;

//csAccess and csConn keep static state: the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace orcl_test
{
	//the tests' base: a temporary DataDirectory holding a copy of environment.mdb, for the whole run
	public abstract class DbTest
	{
		/// <summary>
		/// a new folder per run, so runs don't share a copy of environment.mdb.
		/// </summary>
		public static readonly string Dir=Path.Combine(Path.GetTempPath(),"orcl_test-"+Guid.NewGuid().ToString("N"));

		static DbTest()
		{
			Directory.CreateDirectory(Dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"environment.mdb"),Path.Combine(Dir,"environment.mdb"));
			// set before any connection opens, since |DataDirectory| is resolved at Open.
			AppDomain.CurrentDomain.SetData("DataDirectory",Dir);
			}

		//an empty SQLite file that stands in for an Oracle server
		public static string NewServer(string name)
		{
			string file=Path.Combine(Dir,name+"-"+Guid.NewGuid().ToString("N")+".db");
			// SQLite takes a zero-byte file as an empty database.
			File.WriteAllBytes(file,new byte[0]);
			return file;
			}
		}
	}
