// STAND-IN for the maker's EpsilonHR.API.Security library (CryptoManager), which is not served by any
// registry. Written from what the installer needs, not from the real library: its output is NOT
// compatible with texts encrypted by the real CryptoManager.
// Encrypt: AES-256-CBC with a random IV under a fixed stand-in key; the text is
//   Base64( IV (16 bytes) + ciphertext + HMAC-SHA256(IV + ciphertext) truncated to 16 bytes ).
// Decrypt: gives back the plain text; any input that is not this class's own ciphertext (not Base64,
// wrong length, HMAC mismatch) is returned unchanged, which the installer relies on to accept
// settings that may be plain or already encrypted. Two encryptions of one text differ (random IV).

using System.Security.Cryptography;
using System.Text;

namespace EpsilonHR.API.Security
{
    public static class CryptoManager
    {
        private const int BlockSize = 16;
        private const int TagSize = 16;

        private static readonly byte[] EncryptionKey = DeriveKey("EpsilonHR.API.Security stand-in / encryption");
        private static readonly byte[] MacKey = DeriveKey("EpsilonHR.API.Security stand-in / authentication");

        public static string Encrypt(string plainText)
        {
            if (plainText is null)
            {
                throw new ArgumentNullException(nameof(plainText));
            }

            using Aes aes = Aes.Create();
            aes.Key = EncryptionKey;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.GenerateIV();

            byte[] plain = Encoding.UTF8.GetBytes(plainText);
            byte[] cipher;
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }

            byte[] result = new byte[BlockSize + cipher.Length + TagSize];
            Buffer.BlockCopy(aes.IV, 0, result, 0, BlockSize);
            Buffer.BlockCopy(cipher, 0, result, BlockSize, cipher.Length);
            byte[] tag = Tag(result, BlockSize + cipher.Length);
            Buffer.BlockCopy(tag, 0, result, BlockSize + cipher.Length, TagSize);
            return Convert.ToBase64String(result);
        }

        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }

            byte[] data;
            try
            {
                data = Convert.FromBase64String(cipherText);
            }
            catch (FormatException)
            {
                return cipherText;
            }

            int cipherLength = data.Length - BlockSize - TagSize;
            if (cipherLength < BlockSize || cipherLength % BlockSize != 0)
            {
                return cipherText;
            }

            byte[] expected = Tag(data, BlockSize + cipherLength);
            int difference = 0;
            for (int i = 0; i < TagSize; i++)
            {
                difference |= expected[i] ^ data[BlockSize + cipherLength + i];
            }
            if (difference != 0)
            {
                return cipherText;
            }

            try
            {
                using Aes aes = Aes.Create();
                aes.Key = EncryptionKey;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                byte[] iv = new byte[BlockSize];
                Buffer.BlockCopy(data, 0, iv, 0, BlockSize);
                aes.IV = iv;
                using ICryptoTransform decryptor = aes.CreateDecryptor();
                byte[] plain = decryptor.TransformFinalBlock(data, BlockSize, cipherLength);
                return Encoding.UTF8.GetString(plain);
            }
            catch (CryptographicException)
            {
                return cipherText;
            }
        }

        private static byte[] Tag(byte[] data, int count)
        {
            using var hmac = new HMACSHA256(MacKey);
            return hmac.ComputeHash(data, 0, count);
        }

        private static byte[] DeriveKey(string label)
        {
            using SHA256 sha = SHA256.Create();
            return sha.ComputeHash(Encoding.UTF8.GetBytes(label));
        }
    }
}
