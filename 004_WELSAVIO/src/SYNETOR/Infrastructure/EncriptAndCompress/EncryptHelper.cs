/*
 * Hashes a byte array with SHA-1 and writes the digest out as hex text.
 */
using System.Security.Cryptography;
using System.Text;

namespace SYNETOR.Infrastructure.EncriptAndCompress
{
    public class EncryptHelper
    {
        /// <summary>
        /// The SHA-1 digest as 40 lower-case hex digits.
        /// </summary>
        public static string EncryptSHA1(byte[] data)
        {
            using (var sha1 = SHA1.Create())
            {
                var builder = new StringBuilder();
                foreach (var b in sha1.ComputeHash(data))
                {
                    // x2 pads each byte to two lower-case digits, so 0x0A becomes 0a and the
                    // 20-byte digest gives 40 characters.
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
