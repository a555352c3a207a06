using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources
{
    /// <summary>
    /// The service's texts (LocalizationResources.resx).
    /// </summary>
    internal static class LocalizationResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                return _resourceManager ?? (_resourceManager = new ResourceManager(
                    "JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources.LocalizationResources",
                    typeof(LocalizationResources).Assembly));
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string CompilerMessage42001410 => ResourceManager.GetString("CompilerMessage42001410", Culture);

        internal static string CompilerMessage42000079 => ResourceManager.GetString("CompilerMessage42000079", Culture);

        internal static string lblM221NotActivated => ResourceManager.GetString("lblM221NotActivated", Culture);

        internal static string lblXintuNotActivated => ResourceManager.GetString("lblXintuNotActivated", Culture);

        internal static string ExtractMetadataErrorMessage => ResourceManager.GetString("ExtractMetadataErrorMessage", Culture);

        internal static string Unknown => ResourceManager.GetString("Unknown", Culture);
    }
}
