/*
 * Provides small helpers. AA quotes SQL literals, ChkStringWidth cuts text to a display width
 * where double-byte characters count as two, and other helpers format connection and timestamp
 * strings. SaveLogMessage appends to daily log files, and VPDM_DecryptionPassword wraps
 * csPwdEncryp_Pdm decoding.
 */
using System;
using System.Security.Cryptography ;
using System.Text ;
using System.Windows.Forms;
using System.Data;
using System.IO ;

namespace orcl_test
{
	internal class csFunc
	{
		/// <summary>
		/// Doubles embedded quotes and wraps the result, so it's becomes 'it''s', and null becomes
		/// an empty literal.
		/// </summary>
		public static string AA(string x){
			if (x==null) return "''";
			return "'" + x.Replace("'","''") +"'";
			}
		/// <summary>
		/// Trace with width 3 and "ab中": a and b count 1 each (iOut=2), then 中 is two bytes, so 4
		/// exceeds 3 and it is skipped. iOut becomes 4, the loop ends and "ab" is returned.
		/// </summary>
		public string ChkStringWidth(string V,int iWidth)
		{
			//檢查字串的寬度
			string rVal="";
			int iOut=0;
			string S=V.Trim();
			if (S!="")
			{
				Int32 i=0;
				do 
				{
					string c=S.Substring(i,1);
					
					if ((System.Text.Encoding.GetEncoding("Big5").GetBytes(c).Length==2) ||
						(System.Text.Encoding.GetEncoding(936).GetBytes(c).Length==2))
					{
						if (iOut+2 <=iWidth)
						{
							rVal+=c;
							}
						
						iOut+=2;
						}
					else
					{
						rVal+=c;
						iOut+=1;
						}
					i+=1;
					}
				while(iOut < iWidth && i < S.Length) ;
				}
			return rVal;
			}
		public string GetMSSQLADOString(string dataSource, string initialCatalog, string userID, string password)
		{
			return String.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}",
				dataSource,initialCatalog,userID,password);
		}
		public string GetDateTimeStr()
		{
			// hh is the 12-hour clock without an AM/PM marker.
			return System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			}
		public string GetJobNO()
		{
			// Second resolution, so two calls within the same second return the same number.
			return System.DateTime.Now.ToString("yyyyMMddhhmmss",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			}
		/// <summary>
		/// Writes to log/yyyyMMdd.log under the current working directory, one file per day, with a
		/// blank line after each message.
		/// </summary>
		public void SaveLogMessage(string StrMsg)
		{
			DateTime logTime = System.DateTime.Now;
			string logPath = Path.Combine(System.IO.Directory.GetCurrentDirectory(), "log") + Path.DirectorySeparatorChar;
			string logFile = logTime.ToString("yyyyMMdd",System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".log";

			if(!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);
	 
			string log = logPath + logFile; 
			if (! File.Exists(log)) 
			{ 
				using(StreamWriter w = File.CreateText(log))  
				{ 
					w.WriteLine(StrMsg);
					w.WriteLine(""); 
					} 
				} 
			else 
			{ 
				using(StreamWriter w = File.AppendText(log)) 
				{ 
					w.WriteLine(StrMsg);
					w.WriteLine(""); 
					} 
				} 
			}

		/// <summary>
		/// An empty key is passed so the engine uses its built-in default; empty input or any
		/// exception gives "".
		/// </summary>
		public string VPDM_DecryptionPassword(string sPass)
		{
			try{
				if (sPass=="") return "";
				
				return new csPwdEncryp_Pdm().EncryptionEngine(sPass,"",false);
				}
			catch
			{
				return "";
				}
			}
			
		}
	}
