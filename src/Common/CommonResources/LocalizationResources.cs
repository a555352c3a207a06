using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    /// <summary>
    /// The texts of LocalizationResources.resx (designer style), looked up in the current UI culture.
    /// </summary>
    internal static class LocalizationResources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager(
            "JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly);

        internal static string lblRetry => ResourceManager.GetString("lblRetry");
    }
}
