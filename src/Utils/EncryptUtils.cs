using System.Security.Cryptography;
using System.Text;

namespace RenroTec.Utils
{
    public static class EncryptUtils
    {
        /// <summary>
        /// Hex MD5 of the text's UTF-8 bytes, in upper case when upper is true.
        /// </summary>
        public static string ComputeMd5(string text, bool upper)
        {
            using (var md5 = MD5.Create())
            {
                var builder = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    builder.Append(b.ToString(upper ? "X2" : "x2"));
                }
                return builder.ToString();
            }
        }
    }
}
