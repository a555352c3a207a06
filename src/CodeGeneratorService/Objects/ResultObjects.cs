namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects
{
    /// <summary>
    /// Sizes of the online modification buffers (GetBuffersSizes).
    /// </summary>
    public class BuffersSizes
    {
        public int InstListBufferSize { get; set; }

        public int ProgramBufferSize { get; set; }
    }

    /// <summary>
    /// Memory used by the application in the controller, in bytes (GetAppMemUsage); fields so they can be out arguments.
    /// </summary>
    public class ApplicationMemoryUsages
    {
        public uint SizeIntConfigTable;
        public uint SizeIntFastUserLogic;
        public uint SizeIntModBuffer;
        public uint SizeIntReservedArea;
        public uint SizeIntApplicationTable;
        public uint SizeExtMetaData;
        public uint SizeExtMetaDataUsed;
        public uint SizeExtMemBits;
        public uint SizeExtMemBitsEdges;
        public uint SizeExtMemWords;
        public uint SizeExtConstantWords;
        public uint SizeExtLabels;
        public uint SizeExtSrTable;
        public uint SizeExtFbProcessing;
        public uint SizeExtGrafcetSteps;
        public uint SizeExtObjectsRtCfg;
        public uint SizeExtDisplay;
        public uint SizeExtMastUserLogic;
        public uint SizeExtModBuffer;
        public uint SizeExtBackupTable;
        public uint SizeExtUdfParams;
        public uint SizeExtUdfVars;
        public uint SizeExtUdfRets;
    }
}
