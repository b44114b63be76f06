using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// AES-CBC with a key and IV derived from fixed phrases. The cookie is encrypted once and the
/// result is stored, so the same input always gives the same lower-case hex string.
/// </summary>
public static class Crypt {
	static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("install-cookie-key"));
	static readonly byte[] iv = MD5.HashData(Encoding.UTF8.GetBytes("install-cookie-iv"));

	public static string Encrypt(string str) {
		using (Aes aes = Aes.Create()) {
			aes.Key = key;
			byte[] _enc = aes.EncryptCbc(Encoding.UTF8.GetBytes(str), iv);
			return Convert.ToHexString(_enc).ToLower();
		}
	}
}
