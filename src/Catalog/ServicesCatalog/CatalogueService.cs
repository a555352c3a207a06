using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public class CatalogueService : ICatalogueService
    {
        public Version CurrentVersion => CatalogueData.Version;

        public bool IsFamilyAllowed(FamilyType family) => CatalogueData.Families.Contains(family);

        public Device GetCatalogueItem(string reference)
        {
            Device device;
            return reference != null && CatalogueData.Devices.TryGetValue(reference, out device) ? device : null;
        }

        public dynamic GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId)
        {
            XElement element;
            return CatalogueData.IoScannerDevices.TryGetValue(deviceTypeId, out element) ? CatalogXml.ToExpando(element) : null;
        }
    }

    public class CliCatalogService : ICliCatalogService
    {
        public bool GetUshortProperty(string reference, string propertyName, ref ushort value)
        {
            XElement element;
            ushort number;
            if (reference == null || !CatalogueData.Elements.TryGetValue(reference, out element)
                || !ushort.TryParse((string)element.Attribute(propertyName), out number))
            {
                return false;
            }

            value = number;
            return true;
        }
    }

    /// <summary>
    /// The catalogue data file Catalogue.xml, next to the assembly (or in the folder the build copies it to), loaded once: its root holds the catalogue
    /// Version and the activated Families; Device elements (by Reference) and IoScannerDevice elements (by DeviceTypeId).
    /// </summary>
    internal static class CatalogueData
    {
        internal static readonly Version Version;
        internal static readonly HashSet<FamilyType> Families;
        internal static readonly Dictionary<string, XElement> Elements;
        internal static readonly Dictionary<string, Device> Devices;
        internal static readonly Dictionary<int, XElement> IoScannerDevices;

        static CatalogueData()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(CatalogueService).Assembly.Location), "Catalogue.xml");
            XElement root = XDocument.Load(path).Root;
            Version = Version.Parse((string)root.Attribute("Version"));
            Families = new HashSet<FamilyType>(((string)root.Attribute("Families")).Split(' ').Select(f => (FamilyType)Enum.Parse(typeof(FamilyType), f)));
            Elements = root.Elements("Device").ToDictionary(d => (string)d.Attribute("Reference"));
            Devices = Elements.ToDictionary(e => e.Key, e => new Device(e.Value));
            IoScannerDevices = root.Elements("IoScannerDevice").ToDictionary(d => d.Int("DeviceTypeId"));
        }
    }
}
