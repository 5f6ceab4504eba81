/*
 * Hashes text with SHA-1, SHA-256, SHA-384 or SHA-512 and returns the digest as hexadecimal. Each
 * method follows the same path: encode the string as UTF-8, compute the digest with a freshly
 * created algorithm instance that the using block disposes, then format it. Null or empty input
 * returns an empty string instead of the digest of empty data.
 */
using System.Security.Cryptography;
using System.Text;

namespace Jalrano.WXWork.Utility.SHA
{/// <summary>
 /// SHA安全HASH算法的辅助类
 /// </summary>
    public class SHAProvider
    {
        /// <summary>
        /// SHA1加密字符串
        /// </summary>
        /// <param name="srcString">源字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string Sha1(string srcString)
        {
            if (string.IsNullOrEmpty(srcString)) return "";

            using (SHA1 sha = SHA1.Create())
            {
                byte[] srcBytes = Encoding.UTF8.GetBytes(srcString);
                // BitConverter writes uppercase byte pairs joined by dashes, such as "AB-0F";
                // stripping the dashes leaves 40 characters for the 20-byte SHA-1 digest.
                return System.BitConverter.ToString(sha.ComputeHash(srcBytes)).Replace("-", "");
            }
        }

        /// <summary>
        /// SHA256加密字符串
        /// </summary>
        /// <param name="srcString">源字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string Sha256(string srcString)
        {
            if (string.IsNullOrEmpty(srcString)) return "";

            using (SHA256 sha = SHA256.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(srcString);
                // Same formatting as Sha1; the 32-byte digest becomes 64 characters, and the 48-
                // and 64-byte digests below become 96 and 128.
                return System.BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "");
            }
        }

        /// <summary>
        /// SHA384加密字符串
        /// </summary>
        /// <param name="srcString">源字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string Sha384(string srcString)
        {
            if (string.IsNullOrEmpty(srcString)) return "";

            using (SHA384 sha = SHA384.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(srcString);
                return System.BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "");
            }
        }

        /// <summary>
        /// SHA512加密字符串
        /// </summary>
        /// <param name="srcString">源字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string Sha512(string srcString)
        {
            if (string.IsNullOrEmpty(srcString)) return "";
            using (SHA512 sha = SHA512.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(srcString);
                return System.BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "");
            }
        }
    }
}
