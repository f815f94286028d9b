/*
 * Decodes a hex string in which each byte was XORed with a key character and chained to the
 * previous encoded byte. The decoded text starts with a two-digit length, which selects the
 * password that follows. The encrypt direction is not implemented and returns "".
 */
using System;
using System.Security.Cryptography;


namespace orcl_test
{
	internal class csPwdEncryp_Pdm
	{
		const string  EncryptSpaceString  = "12345678901234567890";
			
		string	FInputString;
		string SetInputString;
		
		public string Input
		{ 
			get { return FInputString; }
			set { FInputString = SetInputString; }
			}
		public string Output
		{ 
			get { return ""; }
			set {  }
			}
		public string Key
		{ 
			get { return ""; }
			set {  }
			}
		public string Action
		{ 
			get { return ""; }
			set {  }
			}
		public string EncryptionEngine(string Src,string Key,bool Encrypt)
		{			
			int J,Ln=0;
			int PwdLn=0;
			string Hex;
			string Dsrc="";
			int E,F,G;

			int KeyLn=Key.Length;
				
			if (KeyLn==0) Key="@Bl#uE?"; //必須要有預設密碼
			
			if (Encrypt) return  "";

			Hex=Src; //解密字串
			try
			{
				// The first hex pair only seeds J; decoded characters start from the second pair.
				J=Convert.ToInt32(Hex.Substring(0,2),16);
				E=2;
				do 
				{
					F=Convert.ToInt32(Hex.Substring(E,2),16);
							
					Ln=(Ln < KeyLn) ? Ln+1 : 0;

					G=F ^ Convert.ToChar(Key.Substring(Ln,1));
							
					// Removes the previous encoded byte J with wraparound; for example, G=5 and
					// J=16 gives 255+5-16=244.
					G=(G > J) ? (G-J) : (255+G-J);
							
					Dsrc+=Convert.ToChar(G);
							
					J=F;

					E+=2;
					}
				while(  E< Hex.Length);
						
				try
				{
					// If the first two decoded characters are not digits, PwdLn stays 0 and the
					// result is empty.
					PwdLn=Convert.ToInt16(Dsrc.Substring(0,2));			
					}
				catch
				{
					}
						
				Dsrc=Dsrc.Substring(2,PwdLn);
					
				return Dsrc;
				}
			catch
			{
				// Malformed hex or a length past the decoded text returns the input unchanged.
				return Src;
				}				
			}

		}
	}
