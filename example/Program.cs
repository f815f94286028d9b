using System;
using System.IO;

namespace orcl_test
{
	//checks a PDM logon the way the program's logon form does: example <database file> <UserID> <password>
	internal class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: example <database file> <UserID> <password>");
				return 1;
				}

			//the database file stands in for both the source and the destination server
			string server=csFunc.AA(Path.GetFullPath(args[0]));
			csAccess.OleDbCommand_Execute("update DbSetting set srcServer="+server+",destServer="+server);
			string conn_src=csAccess.GetConn_str(true);
			Console.WriteLine("source: "+conn_src);
			Console.WriteLine("LinkTest: "+csConn.LinkTest(conn_src));
			Console.WriteLine("openConn: "+csConn.openConn(conn_src,csAccess.GetConn_str(false)));

			int ret=csConn.CheckLogonUser(args[1],args[2]);
			string[] meaning={"no such user","wrong password","logged on"};
			// CheckLogonUser gives -2, -1 or 0, so ret+2 picks 0 to 2 of meaning; -1 gives "wrong
			// password".
			string msg="CheckLogonUser: "+ret+" ("+meaning[ret+2]+")";
			Console.WriteLine(msg);

			csAccess.SetStringKey("frmLogon","LastUser",args[1]);
			Console.WriteLine("last user: "+csAccess.GetStringKey("frmLogon","LastUser",""));

			csFunc csfunc=new csFunc();
			csfunc.SaveLogMessage(csfunc.GetDateTimeStr()+" "+args[1]+" "+msg);
			csConn.closeConn();
			return 0;
			}
		}
	}
