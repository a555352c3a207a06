using System.Linq;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class EncodingHelper
    {
        /// <summary>The GSM 03.38 default alphabet, one byte (0x00-0x7F) per character.</summary>
        public static Encoding GsmEncoding { get; } = new Gsm0338Encoding();

        /// <returns>true when every character of content is in the GSM default alphabet</returns>
        public static bool IsGsm(string content)
        {
            return content != null && content.All(c => Gsm0338Encoding.Alphabet.IndexOf(c) >= 0);
        }

        private sealed class Gsm0338Encoding : Encoding
        {
            // Index = GSM code. 0x1B (escape to the extension table) is mapped to U+00A0, as in the Unicode mapping table.
            internal const string Alphabet =
                "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u00A0ÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
                "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

            private const byte Unknown = 0x3F; // '?'

            public override int GetByteCount(char[] chars, int index, int count) => count;

            public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
            {
                for (int i = 0; i < charCount; i++)
                {
                    int code = Alphabet.IndexOf(chars[charIndex + i]);
                    bytes[byteIndex + i] = code < 0 ? Unknown : (byte)code;
                }

                return charCount;
            }

            public override int GetCharCount(byte[] bytes, int index, int count) => count;

            public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
            {
                for (int i = 0; i < byteCount; i++)
                {
                    byte code = bytes[byteIndex + i];
                    chars[charIndex + i] = code < Alphabet.Length ? Alphabet[code] : '?';
                }

                return byteCount;
            }

            public override int GetMaxByteCount(int charCount) => charCount;

            public override int GetMaxCharCount(int byteCount) => byteCount;
        }
    }
}
