using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PortableKanban.Data
{
	/// <summary>
	/// Provides static methods for encrypting and decrypting strings
	/// </summary>
	public static class Crypto
	{
		// Fixed encryption key and initialization vector
		private static byte[] _rgbKey = Encoding.ASCII.GetBytes("<DESKEY>");
		private static byte[] _rgbIV = Encoding.ASCII.GetBytes("<DES_IV>");

		/// <summary>
		/// Encrypts the specified string
		/// </summary>
		/// <param name="originalString">The string to be encrypted</param>
		/// <returns>Encrypted string</returns>
		public static string Encrypt(string originalString)
		{
			if (string.IsNullOrEmpty(originalString))
				return string.Empty;

			var des = new DESCryptoServiceProvider();
			var memoryStream = new MemoryStream();
			var cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(_rgbKey, _rgbIV), CryptoStreamMode.Write);
			var streamWriter = new StreamWriter(cryptoStream);
			streamWriter.Write(originalString);
			streamWriter.Flush();
			cryptoStream.FlushFinalBlock();
			streamWriter.Flush();
			return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		}

		/// <summary>
		/// Decrypts the specified string
		/// </summary>
		/// <param name="cryptedString">The string to be decrypted</param>
		/// <returns>Decrypted string</returns>
		public static string Decrypt(string cryptedString)
		{
			if (string.IsNullOrEmpty(cryptedString))
				return string.Empty;

			var des = new DESCryptoServiceProvider();
			var memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
			var cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(_rgbKey, _rgbIV), CryptoStreamMode.Read);
			var streamReader = new StreamReader(cryptoStream);
			return streamReader.ReadToEnd();
		}
	}
}
