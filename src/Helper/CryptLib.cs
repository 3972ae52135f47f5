using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace apiSmartLanvetia.Helper
{
    /// <summary>
    /// AES-256-CBC with PKCS7 over Base64 text, the encoding of the fields that the desk clients send
    /// and receive: the key is the first 32 bytes of the key text, the IV the first 16 of the IV text.
    /// </summary>
    public class CryptLib
    {
        public string encrypt(string plainText, string key, string iv)
        {
            using (var aes = CreateAes(key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string decrypt(string cipherText, string key, string iv)
        {
            using (var aes = CreateAes(key, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>The hex SHA-256 of the text, cut to length characters when longer.</summary>
        public static string getHashSha256(string text, int length)
        {
            using (var sha = SHA256.Create())
            {
                string hash = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
                return hash.Length > length ? hash.Substring(0, length) : hash;
            }
        }

        private static Aes CreateAes(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key).Take(32).ToArray();
            aes.IV = Encoding.UTF8.GetBytes(iv).Take(16).ToArray();
            return aes;
        }
    }
}
