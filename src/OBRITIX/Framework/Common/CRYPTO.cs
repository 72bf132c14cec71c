using System;
using System.Security.Cryptography;
using System.Text;

namespace OBRITIX.Framework.Common
{
    /// <summary>
    /// The reversible encoding of stored passwords and of the password inside the "Core"
    /// connection string. The same text always gives the same cipher text, so a stored value
    /// can be compared with Encrypt(input).
    /// </summary>
    public static class CRYPTO
    {
        private const string Passphrase = "OBRITIX.Framework.Common.CRYPTO";

        public static string Encrypt(string text)
        {
            using (ICryptoTransform encryptor = CreateAes().CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string text)
        {
            using (ICryptoTransform decryptor = CreateAes().CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Passphrase));
            }
            Aes aes = Aes.Create();
            aes.Key = hash;
            byte[] iv = new byte[16];
            Array.Copy(hash, 16, iv, 0, 16);
            aes.IV = iv;
            return aes;
        }
    }
}
