/*
 * Three nested records with fixed, unpadded layouts for marshalling: the device record inlines one
 * expansion table, which inlines sixteen module entries.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    #region CF_OBJ_BC_DIO
    /// <summary>
    /// Pack = 1 leaves no padding, so an entry is exactly 2+1+1+1+1+128 = 134 bytes, and changing
    /// any field shifts all later offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SwCompilerStruct_CF_OBJ_BC_DIO
    {
        public UInt16 CatalogIdCode;
        public byte ConfModuleSize;
        public byte isOptional;
        public byte nbInputs;
        public byte nbOutputs;
        /// <summary>
        /// ByValArray stores these 128 bytes inline, so the array must have exactly that length
        /// when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)] public byte[] confModule;
    }
    #endregion

    #region CONF_TABLE_EXPIO
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SwCompilerStruct_CONF_TABLE_EXPIO
    {
        public byte sizeCfg;
        public byte sizeRt;
        public byte numObjects;
        public byte lastLocalModuleIndex;
        /// <summary>
        /// Four header bytes plus 16 × 134 gives 2148 bytes for the whole table.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public SwCompilerStruct_CF_OBJ_BC_DIO[] cfg;
    }
    #endregion

    #region MODBUS_IO_SCAN_DEVICE
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SwCompilerStruct_MODBUS_IO_SCAN_DEVICE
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
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public byte[] VendorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public byte[] ProductCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] MajorMinorRevision;
        /// <summary>
        /// The table is inlined at offset 68, after 28 bytes of scalars and 40 of byte arrays, and
        /// with the four trailing bytes the record totals 2220.
        /// </summary>
        public SwCompilerStruct_CONF_TABLE_EXPIO objExpIoBC;
        public byte delayBetweenInitReq;
        public byte nbRetriesOnExcepInitReq;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public byte[] reserved;
    }
    #endregion
}
