/*
 * Encrypts and decrypts strings with Rijndael using a 128-bit key and block, CBC mode and PKCS7
 * padding, and carries the ciphertext as Base64. Both directions derive the same 16 bytes from the
 * key string through EnsureKeySize, so Decrypt reverses Encrypt only when it gets the same key
 * string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuateRen.PelraNex.Mobile.Common.Cryptography
{
    public static class RijndaelCipher
    {
        /// <summary>
        /// Fits the key string to 16 bytes by copying its UTF-8 bytes from the start and leaving
        /// the rest zero. A 20-byte key keeps only its first 16 bytes, and a 5-byte key gets 11
        /// trailing zero bytes.
        /// </summary>
        private static byte[] EnsureKeySize(String keyString)
        {
            byte[] fullByteKey = System.Text.Encoding.UTF8.GetBytes(keyString);
            byte[] ret = new byte[16];
            int len = fullByteKey.Length;
            if (len > ret.Length)
            {
                len = ret.Length;
            }
            System.Array.Copy(fullByteKey, ret, len);
            return ret;
        }

        public static String Decrypt(String textToDecrypt, String key)
        {
            using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
            {
                rijndaelCipher.Mode = CipherMode.CBC;
                rijndaelCipher.Padding = PaddingMode.PKCS7;
                rijndaelCipher.KeySize = 128;
                rijndaelCipher.BlockSize = 128;

                // Throws FormatException when the text is not valid Base64. A wrong key or damaged
                // data usually makes TransformFinalBlock throw a CryptographicException over bad
                // padding.
                byte[] encryptedData = Convert.FromBase64String(textToDecrypt);
                byte[] keyBytes = EnsureKeySize(key);

                rijndaelCipher.Key = keyBytes;
                rijndaelCipher.IV = keyBytes;

                byte[] plainText = rijndaelCipher.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);

                return System.Text.Encoding.UTF8.GetString(plainText);
            }
        }

        public static String Encrypt(String textToEncrypt, String key)
        {
            using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
            {
                rijndaelCipher.Mode = CipherMode.CBC;
                rijndaelCipher.Padding = PaddingMode.PKCS7;
                rijndaelCipher.KeySize = 128;
                rijndaelCipher.BlockSize = 128;

                byte[] keyBytes = EnsureKeySize(key);

                rijndaelCipher.Key = keyBytes;
                rijndaelCipher.IV = keyBytes;

                ICryptoTransform crypto = rijndaelCipher.CreateEncryptor();

                byte[] plainText = System.Text.Encoding.UTF8.GetBytes(textToEncrypt);

                return Convert.ToBase64String(crypto.TransformFinalBlock(plainText, 0, plainText.Length));
            }
        }
    }
}
