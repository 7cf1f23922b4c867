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

			using (var des = new DESCryptoServiceProvider())
			using (var encryptor = des.CreateEncryptor(_rgbKey, _rgbIV))
			using (var memoryStream = new MemoryStream())
			using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
			using (var streamWriter = new StreamWriter(cryptoStream))
			{
				streamWriter.Write(originalString);
				streamWriter.Flush();
				cryptoStream.FlushFinalBlock();
				streamWriter.Flush();
				return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
			}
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

			using (var des = new DESCryptoServiceProvider())
			using (var decryptor = des.CreateDecryptor(_rgbKey, _rgbIV))
			using (var memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString)))
			using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
			using (var streamReader = new StreamReader(cryptoStream))
			{
				return streamReader.ReadToEnd();
			}
		}
	}
}
