using System;
using System.Text;
using System.Security.Cryptography;

namespace com.quavovel.bball.api
{
	/// <summary>
	/// Encrypts what goes to the server and decrypts what comes back (and the game's own files):
	/// AES-256-CBC, PKCS7 padding, key/IV from APIConst, UTF-8 text in, Base64 text out.
	/// </summary>
	public static class EncryptionHandler
	{
		public static string EncryptIt(string clearText)
		{
			byte[] clearBytes = Encoding.UTF8.GetBytes(clearText ?? string.Empty);
			using (Aes aes = createAes())
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] cipherBytes = encryptor.TransformFinalBlock(clearBytes, 0, clearBytes.Length);
				return Convert.ToBase64String(cipherBytes);
			}
		}

		public static string DecryptIt(string cipherText)
		{
			byte[] cipherBytes = Convert.FromBase64String(cipherText.Trim());
			using (Aes aes = createAes())
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				byte[] clearBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
				return Encoding.UTF8.GetString(clearBytes);
			}
		}

		private static Aes createAes()
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = APIConst.KEY;
			aes.IV = APIConst.IV;
			return aes;
		}
	}
}
