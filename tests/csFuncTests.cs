/*
 * tests the csFunc helpers without DbTest, so no settings file is used. One test moves the
 * process's current directory and puts it back in finally.
 */
using System;
using System.IO;
using Xunit;

namespace orcl_test
{
	public class csFuncTests
	{
		csFunc csfunc=new csFunc();

		[Fact]
		public void SaveLogMessage_appends_to_the_days_log_under_the_current_directory()
		{
			// SaveLogMessage writes under "log" in the current directory, so the test moves to a
			// fresh temporary folder
			string dir=Path.Combine(Path.GetTempPath(),"orcl_test-log-"+Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string current=Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(dir);
			try
			{
				csfunc.SaveLogMessage("first");
				csfunc.SaveLogMessage("second");
				}
			finally
			{
				// restored even when a call throws, so the other tests keep their current
				// directory
				Directory.SetCurrentDirectory(current);
				}
			string log=Path.Combine(dir,"log",DateTime.Now.ToString("yyyyMMdd")+".log");
			// each message is followed by an empty line, and a second call appends to the day's
			// yyyyMMdd file instead of replacing it
			Assert.Equal(new[] {"first","","second",""},File.ReadAllLines(log));
			}

		[Fact]
		public void ChkStringWidth_counts_double_width_characters_as_two()
		{
			// the spaces are trimmed first and each CJK character counts two: a+b+中 = 1+1+2 = 4,
			// and 文 would make 6
			Assert.Equal("ab中",csfunc.ChkStringWidth("  ab中文字 ",4));
			Assert.Equal("a国",csfunc.ChkStringWidth("a国x",3));
			// a+中 would make 3 > 2, so the wide character is dropped whole rather than split
			Assert.Equal("a",csfunc.ChkStringWidth("a中文",2));
			Assert.Equal("",csfunc.ChkStringWidth("   ",5));
			}

		[Fact]
		public void AA_quotes_a_value_for_SQL()
		{
			// inner quotes are doubled and the value is wrapped in quotes; null gives an empty
			// literal
			Assert.Equal("'O''Neil'",csFunc.AA("O'Neil"));
			Assert.Equal("''",csFunc.AA(null));
			}

		[Fact]
		public void GetMSSQLADOString_builds_the_connection_string()
		{
			Assert.Equal("Data Source=srv;Initial Catalog=db;Persist Security Info=True;User ID=sa;Password=pw",
				csfunc.GetMSSQLADOString("srv","db","sa","pw"));
			}

		[Fact]
		public void Time_stamp_and_job_number_have_their_formats()
		{
			Assert.Matches(@"^\d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2}$",csfunc.GetDateTimeStr());
			Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"),csfunc.GetJobNO());
			// the job number is 14 digits that begin with today's date
			Assert.Matches(@"^\d{14}$",csfunc.GetJobNO());
			}

		[Fact]
		public void VPDM_DecryptionPassword_decrypts_the_stored_form()
		{
			Assert.Equal("secret",csfunc.VPDM_DecryptionPassword("5AB5CB82539D920192"));
			Assert.Equal("secret",csfunc.VPDM_DecryptionPassword("5A0566D46FBB04CA3F8277375D226070F870A8"));
			// an empty string gives an empty string, and text that is not hex comes back unchanged
			Assert.Equal("",csfunc.VPDM_DecryptionPassword(""));
			Assert.Equal("not hex",csfunc.VPDM_DecryptionPassword("not hex"));
			}
		}
	}
