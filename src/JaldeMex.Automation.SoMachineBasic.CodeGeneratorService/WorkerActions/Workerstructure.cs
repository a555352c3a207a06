using System;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    #region CF_OBJ_BC_DIO
    public unsafe struct SwCompilerStruct_CF_OBJ_BC_DIO
    {
        public UInt16 CatalogIdCode;
        public byte ConfModuleSize;
        public byte isOptional;
        public byte nbInputs;
        public byte nbOutputs;
        public fixed byte confModule[128];
    }
    #endregion

    #region CONF_TABLE_EXPIO
    public unsafe struct SwCompilerStruct_CONF_TABLE_EXPIO
    {
        public byte sizeCfg;
        public byte sizeRt;
        public byte numObjects;
        public byte lastLocalModuleIndex;
        public fixed byte cfg[2144];
    }
    #endregion

    #region MODBUS_IO_SCAN_DEVICE
    public unsafe struct SwCompilerStruct_MODBUS_IO_SCAN_DEVICE
    {
        public UInt16 deviceRef;
        public byte slaveAddr;
        public byte responseTime;
        public UInt16 drvAddr;
        public byte drvType;
        public byte ioScanDevFlags;
        public UInt32 ip;
        public byte nbInitRequest;
        public byte nbChannel;
        public UInt16 offsetResetMemBit;
        public UInt32 pInitRequest;
        public UInt32 pCfgChannel;
        public UInt32 pRtChannel;
        public fixed byte VendorName[20];
        public fixed byte ProductCode[12];
        public fixed byte MajorMinorRevision[8];
        public SwCompilerStruct_CONF_TABLE_EXPIO objExpIoBC;
        public byte delayBetweenInitReq;
        public byte nbRetriesOnExcepInitReq;
        public fixed byte reserved[2];
    }
    #endregion
}
