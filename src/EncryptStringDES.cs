/*
 * DES-encrypts a UTF-8 string, Base64-encodes it and scatters eight random filler characters into
 * the text; DecryptDES removes them in matching order before decoding and decrypting. Either
 * method returns its input when anything throws.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class EncryptStringDES{	
	private static byte[] Keys= {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
	public static string keyss = "KEY_HERE";
	
	public static string EncryptDES(string encryptString,string encryptKey){
		try{
			// Only the first eight key characters are used; a shorter key makes Substring throw,
			// so the plain input comes back.
			byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0,8));
			byte[] rgbIV = Keys;
			byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
			System.IO.MemoryStream mStream = new System.IO.MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream,DCSP.CreateEncryptor(rgbKey,rgbIV),CryptoStreamMode.Write);
			cStream.Write(inputByteArray,0,inputByteArray.Length);
			cStream.FlushFinalBlock();
			cStream.Close();
			string result = Convert.ToBase64String(mStream.ToArray());
			System.Random rand = new System.Random();
			for(int i=0;i<8;i++)
			{
				int offset = rand.Next(30);
				char secure_char = Convert.ToChar(offset+55);
				// Pass i inserts at index 2i+1, leaving fillers at indices 1, 3, ..., 15, each
				// with a character code from 55 to 84.
				result = result.Substring(0,2*i+1) + secure_char.ToString() + result.Substring(2*i+1);
			}
			return result;
		}catch{
			return encryptString;
		}
	}

	public static string DecryptDES(string decryptString,string decryptKey){
		try{
			string tempStr = decryptString;
			for(int i=0;i<8;i++)
			{
				// Removing index i+1 undoes that: once k fillers are gone, the one first placed at
				// 2k+1 sits at k+1.
				tempStr = tempStr.Substring(0,i+1) + tempStr.Substring(i+2);
			}
			decryptString = tempStr;
			byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
			byte[] rgbIV = Keys;
			byte[] inputByteArray = Convert.FromBase64String(decryptString);
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
			System.IO.MemoryStream mStream = new System.IO.MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream,DCSP.CreateDecryptor(rgbKey,rgbIV),CryptoStreamMode.Write);
			cStream.Write(inputByteArray,0,inputByteArray.Length);
			cStream.FlushFinalBlock();
			cStream.Close();
			return Encoding.UTF8.GetString(mStream.ToArray());
		}catch{
			return decryptString;
		}
	}
}
