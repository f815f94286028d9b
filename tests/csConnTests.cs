/*
 * tests csConn against empty SQLite files made by NewServer, reached through connection strings
 * from ConnStr. Because csConn's source and destination connections are static, a test that opens
 * them closes them again before it ends. CheckLogonUser opens the source by itself, so its server
 * must first be written into DbSetting through csAccess.
 */
using Xunit;

namespace orcl_test
{
	public class csConnTests : DbTest
	{
		/// <summary>
		/// every key here is one that OracleConnection accepts, so setting the string does not
		/// throw
		/// </summary>
		static string ConnStr(string server)
		{
			return "Data Source="+server+";Persist Security Info=True;User ID=pdm;Password=pdm";
			}

		[Fact]
		public void LinkTest_answers_whether_the_server_is_there()
		{
			string server=NewServer("link");
			Assert.True(csConn.LinkTest(ConnStr(server)));
			// a server file that is not there gives false instead of the exception that Open
			// throws
			Assert.False(csConn.LinkTest(ConnStr(server+".missing")));
			}

		[Fact]
		public void Source_and_destination_open_and_close()
		{
			Assert.True(csConn.openConn(ConnStr(NewServer("src")),ConnStr(NewServer("dest"))));
			Assert.Equal(System.Data.ConnectionState.Open,csConn.objConn_src.State);
			// as asserted, closeConn gives false after it closes both connections
			Assert.False(csConn.closeConn());
			Assert.Equal(System.Data.ConnectionState.Closed,csConn.objConn_src.State);
			Assert.Equal(System.Data.ConnectionState.Closed,csConn.objConn_dest.State);
			}

		[Fact]
		public void SQL_runs_on_the_source_and_on_the_destination()
		{
			Assert.True(csConn.openConn(ConnStr(NewServer("src")),ConnStr(NewServer("dest"))));
			// the same steps run on each side with different values, S-1 and D-1, so a read that
			// went to the wrong server would fail
			foreach (bool isSrc in new[] {true,false})
			{
				csConn.OracleCommand_Execute("create table Part (PartNo text)",isSrc);
				csConn.OracleCommand_Execute("insert into Part values ("+csFunc.AA(isSrc ? "S-1" : "D-1")+")",isSrc);
				Assert.Equal(isSrc ? "S-1" : "D-1",csConn.OracleDataReader_Field("select PartNo from Part",isSrc));
				Assert.True(csConn.OracleDataReader_Check("select PartNo from Part",isSrc));
				Assert.False(csConn.OracleDataReader_Check("select PartNo from NoTable",isSrc));
				}
			csConn.closeConn();
			}

		[Fact]
		public void CheckLogonUser_tells_right_wrong_and_unknown()
		{
			//the account is made through the destination, so only the settings file leads the source to it
			string server=NewServer("pdm");
			Assert.True(csConn.openConn(ConnStr(NewServer("other")),ConnStr(server)));
			csConn.OracleCommand_Execute("create table PDM_LogonAccount (UserID text, LogonPwd text)",false);
			// the password is stored in the form that VPDM_DecryptionPassword reads; csFuncTests
			// shows that this value gives "secret"
			csConn.OracleCommand_Execute("insert into PDM_LogonAccount values ('amy','5ACA41F41A3DEF15C9')",false);
			csConn.closeConn();
			// only srcServer is changed; the user and password columns keep what earlier tests
			// left, and the server file does not check them
			csAccess.OleDbCommand_Execute("update DbSetting set srcServer="+csFunc.AA(server));
			// 0 means logged on, -1 a wrong password (the check is case sensitive) and -2 an
			// unknown user; Program adds 2 to pick the message
			Assert.Equal(0,csConn.CheckLogonUser("amy","secret"));
			Assert.Equal(-1,csConn.CheckLogonUser("amy","Secret"));
			Assert.Equal(-2,csConn.CheckLogonUser("bob","secret"));
			csConn.closeConn();
			}
		}
	}
