using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public enum IpAllocationModes { BootP, DHCP, StaticIP }

    /// <summary>The controller as an EtherNet/IP adapter: its assembly instances and sizes.</summary>
    public class EthernetIpEntity
    {
        public int InputAssemblyInstance { get; set; }

        public int OutputAssemblyInstance { get; set; }

        public int InputAssemblySize { get; set; }

        public int OutputAssemblySize { get; set; }
    }

    /// <summary>The controller's Modbus TCP mapping (UnitId null: 0).</summary>
    public class ModbusEntity
    {
        public int? UnitId { get; set; }

        public int HoldingRegister { get; set; }

        public int InputRegister { get; set; }
    }

    /// <summary>An IO scanner device reached over Modbus TCP; SlaveAddress is its IP address.</summary>
    public class RemoteServer : SerialLineIoScannerDeviceEntity
    {
        public string InitRequestUnitId { get; set; }
    }
}
