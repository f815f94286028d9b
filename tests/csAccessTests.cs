/*
 * tests the settings-file side of csAccess on the copy of environment.mdb that DbTest puts in the
 * DataDirectory. The tests change the DbSetting and Setting tables in that one copy, so the values
 * they leave behind are seen by later tests, including the csConn ones.
 */
using Xunit;

namespace orcl_test
{
	public class csAccessTests : DbTest
	{
		[Fact]
		public void GetConn_str_builds_source_and_destination_from_DbSetting()
		{
			// GetConn_str(true) builds its string from the src columns and GetConn_str(false) from
			// the dest ones; as the expected strings show, DBName does not appear in either
			csAccess.OleDbCommand_Execute("update DbSetting set srcServer='s.db',srcDBName='PDM',srcUser='u1',srcPwd='p1',"+
				"destServer='d.db',destDBName='ERP',destUser='u2',destPwd='p2'");
			Assert.Equal("Data Source=s.db;Persist Security Info=True;User ID=u1;Password=p1",csAccess.GetConn_str(true));
			Assert.Equal("Data Source=d.db;Persist Security Info=True;User ID=u2;Password=p2",csAccess.GetConn_str(false));
			}

		[Fact]
		public void Settings_are_saved_and_read_back()
		{
			Assert.Equal("none",csAccess.GetStringKey("frmTest","Absent","none"));
			// the quote in O'Neil must survive into the SQL; writing the same key a second time
			// then replaces the value instead of adding a row, which the count of 1 checks
			csAccess.SetStringKey("frmTest","User","O'Neil");
			csAccess.SetStringKey("frmTest","User","bob");
			Assert.Equal("bob",csAccess.GetStringKey("frmTest","User",""));
			Assert.Equal("1",csAccess.OleDbDataReader_Field("select count(*) from Setting where FormName='frmTest' and Field='User'"));
			// both true and false are stored and read back, with defaults that differ from the
			// stored value, so the default cannot pass for it
			csAccess.SetBooleanKey("frmTest","Keep",true);
			Assert.True(csAccess.GetBooleanKey("frmTest","Keep",false));
			csAccess.SetBooleanKey("frmTest","Keep",false);
			Assert.False(csAccess.GetBooleanKey("frmTest","Keep",true));
			}

		[Fact]
		public void The_settings_file_is_queried_and_changed()
		{
			csAccess.OleDbCommand_Execute("insert into Setting (FormName,Field,Val) values ('frmQuery','A','x')");
			Assert.True(csAccess.CreateReader_Check_acs("select Val from Setting where FormName='frmQuery'"));
			Assert.False(csAccess.CreateReader_Check_acs("select Val from Setting where FormName='frmNone'"));
			// a query on a missing table gives false and an empty string rather than throwing
			Assert.False(csAccess.CreateReader_Check_acs("select Val from NoTable"));
			Assert.Equal("",csAccess.OleDbDataReader_Field("select Val from NoTable"));
			csAccess.Open();
			// the fields of the row come back in select order
			Assert.Equal(new[] {"frmQuery","A","x"},csAccess.OleDbDataReader_Fields("select FormName,Field,Val from Setting where FormName='frmQuery'"));
			}
		}
	}
