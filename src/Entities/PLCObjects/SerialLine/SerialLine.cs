using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>Ascii and Asci are one value, as RTU and TransmissionModeRtu are (both spellings are used); the display
    /// line is a Modbus slave (Generic) and the IO scanner is the Modbus master.</summary>
    public enum Protocol { Modbus, Ascii, Asci = Ascii, Generic, ModbusMaster, Display = Generic, IoScanner = ModbusMaster }

    public enum TransmissionMode { TransmissionModeRtu, RTU = TransmissionModeRtu, ASCII }

    public enum Parity { NONE, EVEN, ODD }

    public enum StopBits { _1, _2 }

    public enum DataBits { _7, _8 }

    public enum Baud { BR1200, BR2400, BR4800, BR9600, BR19200, BR38400, BR57600, BR115200 }

    public enum PhysicalMedium { Rs232, Rs485 }

    /// <summary>Unit: the controller answers as unit 0; Slave: as SlaveId.</summary>
    public enum Addressing { Unit, Slave }

    // The IO scanner values below are the codes of the controller's IO scanner tables.
    public enum IoScannerDeviceType { Generic = 0, TypEtwinBuffered = 1 }

    /// <summary>Cyclic: every CyclingTime; RisingEdge: on the rising edge of MemoryBit.</summary>
    public enum IoScannerChannelTrigger { Cyclic = 0, RisingEdge = 1 }

    /// <summary>The Modbus function code of a channel.</summary>
    public enum IoScannerChannelAccessType
    {
        ReadCoils = 1,
        ReadDiscreteInputs = 2,
        ReadHoldingRegisters = 3,
        ReadInputRegisters = 4,
        WriteSingleCoil = 5,
        WriteSingleRegister = 6,
        WriteMultipleCoils = 15,
        WriteMultipleRegisters = 16,
        ReadWriteMultipleRegisters = 23
    }

    /// <summary>The Modbus function code of an initialization request.</summary>
    public enum IoScannerInitRequestAccessType { WriteSingleRegister = 6, WriteMultipleRegisters = 16 }

    /// <summary>What the read values become when the device does not answer.</summary>
    public enum IoScannerChannelErrorHandling { SetToZero = 0, KeepLastValue = 1 }

    /// <summary>A serial line of the controller and the protocol it runs.</summary>
    public class SerialLineEntity
    {
        public Protocol Protocol { get; set; }

        public PhysicalMedium PhysicalMedium { get; set; }

        public int? Polarization { get; set; } = 0;

        public Baud Baud { get; set; }

        public DataBits DataBits { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public int ResponseTime { get; set; }

        public int TimeBetweenFrames { get; set; }

        public SerialLineSlaveEntity ModbusEntity { get; set; } = new SerialLineSlaveEntity();

        public SerialLineSlaveEntity DisplayEntity { get; set; } = new SerialLineSlaveEntity();

        public SerialLineAsciiEntity AsciiEntity { get; set; } = new SerialLineAsciiEntity();

        public SerialLineIoScannerEntity IoScannerEntity { get; set; } = new SerialLineIoScannerEntity();
    }

    /// <summary>Settings of a protocol where the controller is a slave (Modbus, display).</summary>
    public class SerialLineSlaveEntity
    {
        public Addressing Addressing { get; set; }

        public int SlaveId { get; set; }

        public TransmissionMode TransmissionMode { get; set; }
    }

    public class SerialLineAsciiEntity
    {
        public int FrameReceivedTimeout { get; set; }

        public int StartCharacter { get; set; }

        public int FirstEndCharacter { get; set; }

        public int SecondEndCharacter { get; set; }

        public int FrameLengthReceived { get; set; }

        public bool SendFrameCharacter { get; set; }
    }

    /// <summary>The Modbus serial IO scanner of a serial line.</summary>
    public class SerialLineIoScannerEntity : IoScannerEntityBase
    {
        public TransmissionMode TransmissionMode { get; set; }
    }

    /// <summary>
    /// A device of an IO scanner, addressed "%DRVn" by the program; with expansion modules it is a bus coupler.
    /// </summary>
    public class SerialLineIoScannerDeviceEntity : BasePlcObject
    {
        public int DeviceId { get; set; }

        public IoScannerDeviceType DeviceGeneralType { get; set; }

        public int DeviceTypeId { get; set; }

        public string DeviceTypeName { get; set; }

        /// <summary>Slave address, or IP address of a remote server.</summary>
        public string SlaveAddress { get; set; }

        public string ResponseTime { get; set; }

        /// <summary>Memory bit ("%M5") that resets the device, empty for none.</summary>
        public string ResetVariable { get; set; }

        public byte DelayBetweenInitReq { get; set; }

        public byte NbRetriesOnExcepInitReq { get; set; }

        public List<SerialLineIoScannerInitRequestEntity> InitRequests { get; } = new List<SerialLineIoScannerInitRequestEntity>();

        public List<SerialLineIoScannerChannelEntity> Channels { get; } = new List<SerialLineIoScannerChannelEntity>();

        public List<ModuleExtensionObject> ModulesExtensionObject { get; } = new List<ModuleExtensionObject>();
    }

    public class SerialLineIoScannerChannelEntity
    {
        public int ChannelId { get; set; }

        public IoScannerChannelAccessType AccessType { get; set; }

        public IoScannerChannelTrigger Trigger { get; set; }

        /// <summary>Period of a cyclic channel, in ms (the controller counts tenths of ms).</summary>
        public ushort CyclingTime { get; set; }

        public string MemoryBit { get; set; }

        public string ReadOffset { get; set; }

        public ushort ReadLength { get; set; }

        public string WriteOffset { get; set; }

        public ushort WriteLength { get; set; }

        public IoScannerChannelErrorHandling ErrorHandling { get; set; }

        public bool CanEditChannel { get; set; }
    }

    public class SerialLineIoScannerInitRequestEntity
    {
        public int RequestId { get; set; }

        public IoScannerInitRequestAccessType AccessType { get; set; }

        public string Offset { get; set; }

        public ushort Length { get; set; }

        public string InitializationValue { get; set; }

        public bool CanEditInitRequest { get; set; }
    }
}
