namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class StringExtensions
    {
        /// <returns>value cut to at most maxLength characters, the suffix included when it is cut</returns>
        public static string Truncate(this string value, int maxLength, string suffix)
        {
            suffix = suffix ?? string.Empty;
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            return value.Substring(0, System.Math.Max(0, maxLength - suffix.Length)) + suffix;
        }
    }
}
