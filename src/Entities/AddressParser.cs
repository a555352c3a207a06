using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Parses object addresses such as "%M12" or "%PTO1".
    /// </summary>
    public static class AddressParser
    {
        /// <summary>
        /// A function block address: group 1 is its type ("PTO" in "%PTO1"), the index follows it.
        /// </summary>
        public static readonly Regex FunctionBlockRegex = new Regex(@"^%([A-Za-z_]+)\d+$");

        private static readonly Regex IndexedVariableRegex = new Regex(@"^%[A-Za-z_]+(\d{1,9})$");

        /// <summary>
        /// Reads the index of a simple address ("%M12" gives 12); false and -1 when the text is not one.
        /// </summary>
        public static bool ExtractIndexFromVariable(string variable, out int index)
        {
            var match = IndexedVariableRegex.Match((variable ?? string.Empty).Trim());
            index = match.Success ? int.Parse(match.Groups[1].Value) : -1;
            return match.Success;
        }
    }
}
