using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers
{
    /// <summary>
    /// Texts of the compiler's message ids (resources "CompilerMessage" + id).
    /// </summary>
    public static class MessageHelper
    {
        /// <summary>
        /// Returns the text of the message, formatted with args when there are some; string.Empty for an id with no text.
        /// </summary>
        public static string GetMessage(int id, string[] args)
        {
            string text = LocalizationResources.ResourceManager.GetString("CompilerMessage" + id.ToString(CultureInfo.InvariantCulture), LocalizationResources.Culture);
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return args != null && args.Length > 0 ? string.Format(CultureInfo.CurrentCulture, text, args) : text;
        }
    }
}
