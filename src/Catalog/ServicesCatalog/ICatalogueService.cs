using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public interface ICatalogueService
    {
        /// <summary>The version of the catalogue loaded.</summary>
        Version CurrentVersion { get; }

        /// <returns>true when the family is activated in the catalogue</returns>
        bool IsFamilyAllowed(FamilyType family);

        /// <returns>the entry of a controller, module or cartridge reference; null for an unknown reference</returns>
        Device GetCatalogueItem(string reference);

        /// <returns>the description of an IO-scanner device type as an ExpandoObject tree; null for an unknown id</returns>
        dynamic GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId);
    }

    public interface ICliCatalogService
    {
        /// <summary>Writes the numeric property of a reference (e.g. "PlcType", the controller hardware id) into value.</summary>
        /// <returns>false (value unchanged) when the reference or the property is unknown</returns>
        bool GetUshortProperty(string reference, string propertyName, ref ushort value);
    }
}
