/*
 * Encrypts and decrypts byte arrays with AES in CBC mode with PKCS7 padding. The key is the
 * 32-byte SHA-256 of the key string and the IV is the 16-byte MD5 of the iv string, both encoded
 * with keyEncoding. The same strings therefore always give the same key and IV.
 */
using System.Security.Cryptography;
using System.Text;

namespace FenviviaCryptography
{
    /// <summary>
    /// AES-256-CBC（PKCS7）加解密：金鑰為 key 字串編碼後的 SHA-256，IV 為 iv 字串編碼後的 MD5。
    /// 匯出與匯入的設定檔用它加解密；資料不是用同一組字串加密時，Decrypt 丟出 CryptographicException。
    /// </summary>
    public class AESCrypter
    {
        private readonly byte[] _key;
        private readonly byte[] _iv;

        public AESCrypter(Encoding keyEncoding, string key, string iv)
        {
            using (SHA256 sha = SHA256.Create())
                _key = sha.ComputeHash(keyEncoding.GetBytes(key));
            using (MD5 md5 = MD5.Create())
                _iv = md5.ComputeHash(keyEncoding.GetBytes(iv));
        }

        public byte[] Encrypt(byte[] data)
        {
            using (Aes aes = Create())
            using (ICryptoTransform t = aes.CreateEncryptor())
                return t.TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// PKCS7 output is always a whole number of 16-byte blocks, so an input of 0 or 40 bytes is
        /// rejected here before the transform sees it.
        /// </summary>
        public byte[] Decrypt(byte[] data)
        {
            // 匯出檔是整數個區塊（至少一個）；Mono 對其他長度丟出的不是 CryptographicException
            if (data.Length == 0 || data.Length % 16 != 0)
                throw new CryptographicException("資料不是加密的匯出檔");
            using (Aes aes = Create())
            using (ICryptoTransform t = aes.CreateDecryptor())
                return t.TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// Each call builds its own Aes object, which the caller's using disposes.
        /// </summary>
        private Aes Create()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = _key;
            aes.IV = _iv;
            return aes;
        }
    }
}
