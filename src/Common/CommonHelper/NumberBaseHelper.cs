using System;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Register numbers and values as text: decimal, or hexadecimal with a "0x" prefix; a list is separated by commas.
    /// </summary>
    public static class NumberBaseHelper
    {
        /// <returns>the number; 0 for an empty text</returns>
        public static ushort NumberToUshort(string text)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                return 0;
            }

            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? ushort.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
                : ushort.Parse(text, CultureInfo.InvariantCulture);
        }

        public static ushort[] StringToUShortArray(string text)
        {
            return (text ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(NumberToUshort).ToArray();
        }

        /// <returns>the first length values, decimal, separated by commas</returns>
        public static string UShortArrayToString(ushort[] values, int length)
        {
            return string.Join(",", (values ?? new ushort[0]).Take(length).Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
