using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A hardware device of the configuration, identified by its catalog reference.
    /// </summary>
    public class DeviceObject
    {
        public string Reference { get; set; }

        public List<AnalogIO> AnalogInputs { get; } = new List<AnalogIO>();

        public List<AnalogIO> AnalogOutputs { get; } = new List<AnalogIO>();

        public List<DiscretOutput> DigitalOutputs { get; } = new List<DiscretOutput>();
    }

    /// <summary>
    /// The controller: its embedded I/O, serial lines, Ethernet settings and the registers it exchanges over EtherNet/IP.
    /// </summary>
    public class CpuDeviceObject : DeviceObject
    {
        public List<DiscretInput> DigitalInputs { get; } = new List<DiscretInput>();

        public List<SerialLineEntity> SerialLines { get; } = new List<SerialLineEntity>();

        /// <summary>EtherNet/IP adapter settings, null when not configured.</summary>
        public EthernetIpEntity EthernetIp { get; set; }

        /// <summary>Modbus TCP mapping, null when not configured.</summary>
        public ModbusEntity ModbusMapping { get; set; }

        public List<FallbackRegister> InputRegisters { get; } = new List<FallbackRegister>();

        public List<FallbackRegister> OutputAssemblys { get; } = new List<FallbackRegister>();
    }

    public class CartridgeObject : DeviceObject
    {
    }

    /// <summary>
    /// An expansion module (or a module behind a bus coupler).
    /// </summary>
    public class ModuleExtensionObject : DeviceObject
    {
        public int Index { get; set; }

        public bool IsOptionnal { get; set; }

        public bool IsExpander { get; set; }

        public byte[] ConfBuffer { get; set; }

        public int HoldupTime { get; set; }

        public List<DiscretInput> DigitalInputs { get; } = new List<DiscretInput>();

        /// <summary>Input operating mode of the catalog module, null when the module has none.</summary>
        public DynamiqueEnumType InputModule { get; set; }

        public DynamiqueEnumType OutputModule { get; set; }

        public DIOFunctionalMode DIOFunctionalMode { get; set; }
    }

    /// <summary>A register exchanged with a remote master; the value it takes when the controller falls back.</summary>
    public class FallbackRegister
    {
        public short FallbackValue { get; set; }
    }
}
