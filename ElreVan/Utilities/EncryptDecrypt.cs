/*
 * Reversible encryption of short texts such as the stored mail password. AES-256 with a key
 * derived from the key text (PBKDF2, random salt); the output is Base64 of salt, IV and cipher
 * text, so it is safe inside XML. Empty and null texts pass through unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ElreVan.Utilities
{
    public class EncryptDecrypt
    {
        private const int SaltLength = 16;
        private const int IvLength = 16;
        private const int Iterations = 10000;

        /// <summary>
        /// The key text the programs use for the mail settings file.
        /// </summary>
        public static string EncryptDecryptKey
        {
            get { return "PasswordExpirationNotifier.MailServerInfo"; }
        }

        public string Encrypt(string plainText, string key)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;

            byte[] salt = new byte[SaltLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(salt);

            using (Aes aes = CreateAes(key, salt))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);

                byte[] result = new byte[SaltLength + IvLength + cipher.Length];
                Buffer.BlockCopy(salt, 0, result, 0, SaltLength);
                Buffer.BlockCopy(aes.IV, 0, result, SaltLength, IvLength);
                Buffer.BlockCopy(cipher, 0, result, SaltLength + IvLength, cipher.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Reverses Encrypt. Text that Encrypt did not make with this key throws
        /// (FormatException or CryptographicException).
        /// </summary>
        public string Decrypt(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;

            byte[] data = Convert.FromBase64String(cipherText);
            if (data.Length <= SaltLength + IvLength)
                throw new CryptographicException("The text is not an encrypted value.");

            byte[] salt = new byte[SaltLength];
            byte[] iv = new byte[IvLength];
            Buffer.BlockCopy(data, 0, salt, 0, SaltLength);
            Buffer.BlockCopy(data, SaltLength, iv, 0, IvLength);

            using (Aes aes = CreateAes(key, salt))
            {
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, SaltLength + IvLength, data.Length - SaltLength - IvLength);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string key, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(key, salt, Iterations))
                aes.Key = derived.GetBytes(32);
            return aes;
        }
    }
}
