using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>A timer %TMi: input IN, output Q, preset P.</summary>
    public class TimerTM : BasePlcObject, IOtherFunctionBlock
    {
        public TimerTypeEnum Type { get; set; }

        public TimerTimeBaseEnum Base { get; set; }

        [MonitorableValue(TypeClass.TIMERS, "P")]
        public int Preset { get; set; }

        public bool Adjustable { get; set; }

        public bool IsRetentive { get; set; }

        public bool IsDynamicPreset { get; set; }

        public IEnumerable<string> GetFunctionBlockInputs => MonitorableValueHelper.GetMemberAddresses(this, "IN");

        public IEnumerable<string> GetFunctionBlockOutputs => MonitorableValueHelper.GetMemberAddresses(this, "Q");

        public IEnumerable<string> GetFunctionBlockExtensions => MonitorableValueHelper.GetMonitorableAddresses(this);
    }

    /// <summary>A counter %Ci: inputs R, S, CU, CD, outputs E, D, F, preset P.</summary>
    public class Counter : BasePlcObject, IOtherFunctionBlock
    {
        public bool Used { get; set; }

        [MonitorableValue(TypeClass.DINT, "P")]
        public int Preset { get; set; }

        public bool Adjustable { get; set; }

        public IEnumerable<string> GetFunctionBlockInputs => MonitorableValueHelper.GetMemberAddresses(this, "R", "S", "CU", "CD");

        public IEnumerable<string> GetFunctionBlockOutputs => MonitorableValueHelper.GetMemberAddresses(this, "E", "D", "F");

        public IEnumerable<string> GetFunctionBlockExtensions => MonitorableValueHelper.GetMonitorableAddresses(this);
    }

    public abstract class ConstantObject : BasePlcObject
    {
    }

    /// <summary>A constant word %KWi.</summary>
    public class ConstantWord : ConstantObject
    {
        public int Value { get; set; }

        public bool Used { get; set; }

        /// <summary>Used by an equation (an operation block).</summary>
        public bool EqUsed { get; set; }
    }

    /// <summary>A constant double word %KDi.</summary>
    public class ConstantDoubleWord : ConstantObject
    {
    }

    /// <summary>A constant float %KFi.</summary>
    public class ConstantFloat : ConstantObject
    {
    }

    /// <summary>A memory bit %Mi.</summary>
    public class MemoryBit : BasePlcObject, IWritableValue<bool>
    {
    }

    /// <summary>A memory word %MWi.</summary>
    public class MemoryWord : BasePlcObject, IWordBitExtraction
    {
    }

    /// <summary>A memory double word %MDi.</summary>
    public class MemoryDoubleWord : BasePlcObject, IWritableValue<int>
    {
    }

    /// <summary>A memory float %MFi.</summary>
    public class MemoryFloat : BasePlcObject, IWritableValue<float>
    {
    }
}
