using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project: its software (program and objects) and its hardware (controller, cartridges, expansion modules).
    /// </summary>
    public class ProjectDescriptor
    {
        public SoftwareConfiguration SoftwareConfiguration { get; set; } = new SoftwareConfiguration();

        public HardwareConfiguration HardwareConfiguration { get; set; } = new HardwareConfiguration();

        public GlobalProperties GlobalProperties { get; set; } = new GlobalProperties();

        public ManagementLevel ManagementLevel { get; set; }

        public bool IncludeMetadata { get; set; }

        public uint MetadataChecksum { get; set; }

        public uint MetadataProgramChecksum { get; set; }

        /// <summary>The display (keypad) application, null when the project has none.</summary>
        public KP_Application DisplayConfiguration { get; set; }
    }

    public class HardwareConfiguration
    {
        public PlcConfiguration Plc { get; set; } = new PlcConfiguration();
    }

    public class PlcConfiguration
    {
        public CpuDeviceObject Cpu { get; set; } = new CpuDeviceObject();

        public List<CartridgeObject> Cartridges { get; } = new List<CartridgeObject>();

        public List<ModuleExtensionObject> Extensions { get; } = new List<ModuleExtensionObject>();
    }

    public class GlobalProperties
    {
        public DownloadSettings DownloadSettings { get; set; } = new DownloadSettings();

        public ApplicationProtection ApplicationProtection { get; set; } = new ApplicationProtection();
    }

    public class DownloadSettings
    {
        public bool ResetMemories { get; set; }
    }
}
