using System.IO;
using System.Security.Cryptography;

namespace Utility
{
    /// <summary>Encrypts the exchange login password with the member's secret key.</summary>
    public static class PaswordGenrator
    {
        /// <summary>
        /// AES-CBC with PKCS7 padding under the given 16, 24 or 32 byte key. A random 16-byte IV
        /// comes first in the result, followed by the cipher text.
        /// </summary>
        public static byte[] Encrypt(byte[] plainText, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    using (CryptoStream crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        crypto.Write(plainText, 0, plainText.Length);
                    }
                    return output.ToArray();
                }
            }
        }
    }
}
