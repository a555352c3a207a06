using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging
{
    /// <summary>A data logging block %DLi: writes the values of its records to a file.</summary>
    public class DataLoggingBlock : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.DataLoggingProgramElement;

        /// <summary>The logging type, as the controller codes it.</summary>
        public int DataLoggingType { get; set; }

        public bool AddDateTime { get; set; }

        public int MaxFileSize { get; set; }

        public List<DataLoggingRecord> Records { get; } = new List<DataLoggingRecord>();
    }

    /// <summary>A logged object: its address.</summary>
    public class DataLoggingRecord
    {
        public string Value { get; set; }
    }
}
