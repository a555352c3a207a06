using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography
{
    public static class EncryptionHelper
    {
        private const string Salt = "JaldeMex.SoMachineBasic.Salt:";

        /// <returns>the lowercase hexadecimal SHA-256 of the UTF-8 text</returns>
        public static string EncryptSha256(string clear)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(clear ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }

        /// <returns>the SHA-256 (as <see cref="EncryptSha256"/>) of the fixed salt followed by the text</returns>
        public static string EncryptSha256Salted(string clear)
        {
            return EncryptSha256(Salt + clear);
        }
    }

    public static class SStringHelper
    {
        /// <returns>the clear text of a stored password (Base64 of its UTF-8 text); "" for null or ""</returns>
        public static string Decode(string stored)
        {
            return string.IsNullOrEmpty(stored) ? string.Empty : Encoding.UTF8.GetString(Convert.FromBase64String(stored));
        }
    }
}
