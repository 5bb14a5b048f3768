using System;
using System.Text;

public class MD5Test
{
    /* 計算字串的 MD5 值。回傳 32 字元的 16 進位字串。
 * 呼叫範例如下：
 * string md5 = MD5Test.Md5Sum("測試字串123");
 */
    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hashed bytes to a string (base 16)
        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, for example 10 gives "0a".
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        // MD5 yields 16 bytes, so the string already has 32 characters.
        return hashString.PadLeft(32, '0');
    }
}
