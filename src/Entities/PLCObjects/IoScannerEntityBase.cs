using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A Modbus IO scanner: its devices and the fallback values of the outputs it writes.
    /// </summary>
    public abstract class IoScannerEntityBase
    {
        public List<SerialLineIoScannerDeviceEntity> Devices { get; } = new List<SerialLineIoScannerDeviceEntity>();

        public List<IoScannerDigitalOutput> DigitalOutputsIoScanner { get; } = new List<IoScannerDigitalOutput>();

        public List<IoScannerRegisterOutput> RegisterOutputsIoScanner { get; } = new List<IoScannerRegisterOutput>();
    }

    /// <summary>A bit written by a channel of a device: its fallback value is 0 or 1.</summary>
    public class IoScannerDigitalOutput
    {
        public int DeviceId { get; set; }

        public int ChannelId { get; set; }

        public byte FallbackValue { get; set; }
    }

    public class IoScannerRegisterOutput
    {
        public int DeviceId { get; set; }

        public int ChannelId { get; set; }

        public short FallbackValue { get; set; }
    }
}
