using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>The kinds of advanced function blocks (spellings as the product writes them).</summary>
    public enum ProgramElementTypes
    {
        McPowerPtoProgramELement, McMoveVelocityPtoProgramELement, McMoveRelativePtoProgramELement, McMoveAbsolutePtoProgramELement,
        McHomePtoProgramELement, McSetPositionPtoProgramELement, McStopPtoProgramELement, McHaltPtoProgramELement,
        McReadActualVelocityPtoELement, McReadActualPositionPtoELement, McReadStsPtoELement, McReadMotionStatePtoELement,
        McReadAxisErrorPtoELement, McResetPtoProgramELement, McTouchProbePtoELement, McAbortTriggerPtoELement,
        McReadParameterPtoELement, McWriteParameterPtoProgramELement, McMotionTaskPtoProgramElement,
        ReadVarBasicProgramElement, WriteVarBasicProgramElement, WriteReadVarBasicProgramElement, SendRecvMsgBasicProgramElement,
        SendRecvSMSProgramElement, RtcProgramElement, DataLoggingProgramElement,
        McPowerAtvProgramElement, McResetAtvProgramElement, McJogAtvProgramElement, McMoveVelocityAtvProgramElement,
        McStopAtvProgramElement, McReadStatusAtvProgramElement, McReadMotionStateAtvProgramElement
    }

    /// <summary>
    /// The software side of a project: the program (POUs in the order the tasks run them), the objects it uses and
    /// how many of each the controller reserves, the tasks and the controller behaviour.
    /// </summary>
    public class SoftwareConfiguration
    {
        public int InstListBufferSize { get; set; }

        public int ProgramBufferSize { get; set; }

        public CpuBehaviorConfiguration CpuBehavior { get; set; } = new CpuBehaviorConfiguration();

        public MastTaskConfiguration MastTask { get; set; } = new MastTaskConfiguration();

        public FastTaskConfiguration FastTask { get; set; } = new FastTaskConfiguration();

        /// <summary>POUs of the master task (IL/Ladder or Grafcet), in order.</summary>
        public List<ProgramOrganizationUnits> MastPous { get; } = new List<ProgramOrganizationUnits>();

        public List<ProgramOrganizationUnits> FastPous { get; } = new List<ProgramOrganizationUnits>();

        /// <summary>Subroutines, event POUs included.</summary>
        public List<Subroutine> Subroutines { get; } = new List<Subroutine>();

        public List<UserFunctionPou> UserFunctionPous { get; } = new List<UserFunctionPou>();

        public List<UserFunctionBlockPou> UserFunctionBlockPous { get; } = new List<UserFunctionBlockPou>();

        public List<UserDefineFunctionBlock> UserDefineFunctionBlocks { get; } = new List<UserDefineFunctionBlock>();

        public List<IFunctionBlock> FunctionBlocks { get; } = new List<IFunctionBlock>();

        public List<TimerTM> Timers { get; } = new List<TimerTM>();

        public List<Counter> Counters { get; } = new List<Counter>();

        public List<ConstantWord> ConstantWords { get; } = new List<ConstantWord>();

        public List<Register> Registers { get; } = new List<Register>();

        public List<Drum> Drums { get; } = new List<Drum>();

        public List<ScheduleBlock> ScheduleBlocks { get; } = new List<ScheduleBlock>();

        public List<FastCounter> FastCounters { get; } = new List<FastCounter>();

        public List<HighSpeedCounter> HighSpeedCounters { get; } = new List<HighSpeedCounter>();

        public List<PulseTrainOutput> PulseTrainOutputs { get; } = new List<PulseTrainOutput>();

        public List<Pid> Pids { get; } = new List<Pid>();

        public List<MotionTaskTable> MotionTaskTables { get; } = new List<MotionTaskTable>();

        public MemoryAllocationEntity ConstantWordsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity MemoryBitsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity MemoryWordsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity TimersMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity CountersMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity RegistersMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity DrumsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity SbrsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity ScsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity FcsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity SchsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity HscsMemoryAllocation { get; set; } = new MemoryAllocationEntity();

        public MemoryAllocationEntity PtosMemoryAllocation { get; set; } = new MemoryAllocationEntity();
    }
}
