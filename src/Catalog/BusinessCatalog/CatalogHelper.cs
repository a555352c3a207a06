using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    public static class CatalogHelper
    {
        /// <returns>the reference whose catalogue type id (Device.Identification.Type) is catalogIdCode; null when none (or for 0, no type id)</returns>
        public static string GetModuleReferenceByType(ushort catalogIdCode)
        {
            return CatalogueData.Devices.Where(d => catalogIdCode != 0 && d.Value.Identification.Type == catalogIdCode).Select(d => d.Key).FirstOrDefault();
        }
    }
}
