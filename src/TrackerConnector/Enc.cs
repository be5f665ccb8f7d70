/*
 * Encrypts strings with DES for sending to the server and returns the ciphertext as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TrackerConnector
{
    /// <summary>
    /// 与CyneLia服务器通讯时使用的加密
    /// </summary>
    public class Enc
    {
        // 固定的初始化向量
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="text">待加密的字符串</param>
        /// <param name="key">8位密钥</param>
        /// <returns>Base64格式的密文</returns>
        public static string EncryptDES(string text, string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] input = Encoding.UTF8.GetBytes(text);
            using (MemoryStream ms = new MemoryStream())
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Encoding.UTF8.GetBytes(key.Substring(0, 8)), IV), CryptoStreamMode.Write))
            {
                cs.Write(input, 0, input.Length);
                // Adds padding to a full 8-byte block: 5 input bytes give 8, and 8 bytes give 16.
                cs.FlushFinalBlock();
                // Base64 of 8 bytes is 12 characters; of 16 bytes, 24.
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
