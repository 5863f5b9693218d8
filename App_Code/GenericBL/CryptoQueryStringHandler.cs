/*
 * Turns a set of query-string pairs into one encrypted, URL-encoded data parameter.
 */
using System;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace FT.GenericBL
{
    public class CryptoQueryStringHandler
    {
        // AES-256-CBC, PKCS7; key: SHA-256 of the key text, IV: MD5 of it.
        public static string EncryptQueryStrings(NameValueCollection nvc, string key)
        {
            StringBuilder query = new StringBuilder();
            foreach (string name in nvc)
            {
                query.Append(query.Length > 0 ? "&" : "").Append(name).Append('=').Append(nvc[name]);
            }
            byte[] keyText = Encoding.UTF8.GetBytes(key);
            using (Aes aes = Aes.Create())
            {
                // SHA-256 gives a 32-byte key and MD5 a 16-byte IV, the AES block size, so key
                // text of any length works. The same key text and query always give the same
                // output.
                aes.Key = SHA256.Create().ComputeHash(keyText);
                aes.IV = MD5.Create().ComputeHash(keyText);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                byte[] plain = Encoding.UTF8.GetBytes(query.ToString());
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                // Base64 may contain +, / and =, and UrlEncode escapes them so the value survives
                // in a URL.
                return "data=" + HttpUtility.UrlEncode(Convert.ToBase64String(cipher));
            }
        }
    }
}
