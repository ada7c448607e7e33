/*
 * Hashes the UTF-8 bytes of a string with MD5 and writes each of the 16 bytes as two lowercase hex
 * digits through the "x2" format, giving 32 characters; the byte 0x0A becomes "0a".
 */
using System.Security.Cryptography;
using System.Text;

namespace CSFunction
{
    /// <summary>
    /// 加密
    /// </summary>
    public static class Encrypt
    {
        /// <summary>
        /// 32 位小写 MD5
        /// </summary>
        public static string Get32MD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in data) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
