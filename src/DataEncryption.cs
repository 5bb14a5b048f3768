/*
 * Saves and loads strings in PlayerPrefs, encrypted with Rijndael in CBC mode and stored as
 * Base64. The key is derived from a fixed password and salt with Rfc2898DeriveBytes, and the IV is
 * fixed, so the same text always encrypts to the same string.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

public class DataEncryption : MonoBehaviour {

	private static readonly string PasswordHash = "PLACEHOLDER_PASSWORD";
	private static readonly string SaltKey = "PLACEHOLDER_SALT";
	private static readonly string VIKey = "PLACEHOLDER_IV16";

	public string Encrypt(string plainText)
	{
		byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

		// Takes 32 bytes for a 256-bit key; Decrypt repeats this same derivation so the two keys
		// match.
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
		// Zero padding fills the last block with zero bytes.
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
		var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));

		byte[] cipherTextBytes;

		using (var memoryStream = new MemoryStream())
		{
			using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
			{
				cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
				cryptoStream.FlushFinalBlock();
				// The array is read after FlushFinalBlock so that the last padded block is
				// included.
				cipherTextBytes = memoryStream.ToArray();
				cryptoStream.Close();
			}
			memoryStream.Close();
		}
		return Convert.ToBase64String(cipherTextBytes);
	}

	public string Decrypt(string encryptedText)
	{

		byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
		// Decrypt uses no padding, so the zero fill stays in the output and is trimmed at the end.
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

		var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
		var memoryStream = new MemoryStream(cipherTextBytes);
		var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
		byte[] plainTextBytes = new byte[cipherTextBytes.Length];

		int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
		memoryStream.Close();
		cryptoStream.Close();
		// TrimEnd removes the padding zeros, and any NUL characters that ended the original text.
		return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
	}

	//--------------------------------------------
	public void SaveMyPrefs(string DN,string DV)
	{
		PlayerPrefs.SetString(DN, Encrypt(DV));
	}

	public string LoadMyPrefs(string DN)
	{
		return(Decrypt(PlayerPrefs.GetString(DN)));		
	}
}
