/*
 * Hashes a string with MD5 and returns the digest as hexadecimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuateRen.PelraNex.Mobile.Common.Cryptography
{
    public static class MD5Hasher
    {
        public static String CreateMD5(String input)
        {
            // Use input string to calculate MD5 hash
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // The digest covers the ASCII bytes of the input, and a null input makes GetBytes
                // throw.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // X2 gives two uppercase hex digits per byte, so the 16-byte digest becomes 32
                    // characters.
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
