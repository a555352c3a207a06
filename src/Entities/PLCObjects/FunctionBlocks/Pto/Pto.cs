using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    // PLCopen motion blocks of a pulse train output axis. Direction, BufferMode and Mode values are the controller codes.
    public class McPowerPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McPowerPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McMoveVelocityPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McMoveVelocityPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Velocity { get; } = Parameter("Velocity");
        public FbParameterElementBase Acceleration { get; } = Parameter("Acceleration");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
        public FbParameterElementBase Direction { get; } = Parameter("Direction");
        public FbParameterElementBase BufferMode { get; } = Parameter("BufferMode");
    }

    public class McMoveRelativePto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McMoveRelativePtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Distance { get; } = Parameter("Distance");
        public FbParameterElementBase Velocity { get; } = Parameter("Velocity");
        public FbParameterElementBase Acceleration { get; } = Parameter("Acceleration");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
        public FbParameterElementBase BufferMode { get; } = Parameter("BufferMode");
    }

    public class McMoveAbsolutePto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McMoveAbsolutePtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Position { get; } = Parameter("Position");
        public FbParameterElementBase Velocity { get; } = Parameter("Velocity");
        public FbParameterElementBase Acceleration { get; } = Parameter("Acceleration");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
        public FbParameterElementBase BufferMode { get; } = Parameter("BufferMode");
    }

    public class McHomePto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McHomePtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Position { get; } = Parameter("Position");
        public FbParameterElementBase HighVelocity { get; } = Parameter("HighVelocity");
        public FbParameterElementBase LowVelocity { get; } = Parameter("LowVelocity");
        public FbParameterElementBase Acceleration { get; } = Parameter("Acceleration");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase Offset { get; } = Parameter("Offset");
        public FbParameterElementBase Mode { get; } = Parameter("Mode");
        public FbParameterElementBase Direction { get; } = Parameter("Direction");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
    }

    public class McSetPositionPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McSetPositionPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Position { get; } = Parameter("Position");
    }

    public class McStopPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McStopPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
    }

    public class McHaltPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McHaltPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Deceleration { get; } = Parameter("Deceleration");
        public FbParameterElementBase BufferMode { get; } = Parameter("BufferMode");
        public FbParameterElementBase JerkRatio { get; } = Parameter("JerkRatio");
    }

    public class McReadActualVelocityPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadActualVelocityPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McReadActualPositionPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadActualPositionPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McReadStsPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadStsPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McReadMotionStatePto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadMotionStatePtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McReadAxisErrorPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadAxisErrorPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McResetPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McResetPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McTouchProbePto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McTouchProbePtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase FirstPosition { get; } = Parameter("FirstPosition");
        public FbParameterElementBase LastPosition { get; } = Parameter("LastPosition");
    }

    public class McAbortTriggerPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McAbortTriggerPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McReadParameterPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadParameterPtoELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase ParameterNumber { get; } = Parameter("ParameterNumber");
    }

    public class McWriteParameterPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McWriteParameterPtoProgramELement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase ParameterNumber { get; } = Parameter("ParameterNumber");
        public FbParameterElementBase ParameterValue { get; } = Parameter("ParameterValue");
    }

    public class McMotionTaskPto : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McMotionTaskPtoProgramElement;

        public FbParameterElementBase Axis { get; } = Parameter("Axis");
        public FbParameterElementBase Table { get; } = Parameter("Table");
        public FbParameterElementBase StartStep { get; } = Parameter("StartStep");
        public FbParameterElementBase EndStep { get; } = Parameter("EndStep");
    }

    /// <summary>Step types of a motion task table; the values are the controller codes.</summary>
    public enum MotionStepTypeEnum
    {
        NoUsed = 0,
        MoveAbsolute = 1,
        MoveRelative = 2,
        MoveVelocity = 3
    }

    /// <summary>A motion task table %MKFi: the motion steps an McMotionTaskPto block runs.</summary>
    public class MotionTaskTable : BasePlcObject
    {
        public bool ProbeEventWindowOnly { get; set; }

        public int FirstPosition { get; set; }

        public int LastPosition { get; set; }

        public List<MotionStep> MotionSteps { get; } = new List<MotionStep>();
    }

    /// <summary>A step of a motion task table (Step counts from 1).</summary>
    public class MotionStep
    {
        public int Step { get; set; }

        public MotionStepTypeEnum Type { get; set; }

        public string Delay { get; set; }

        public string Event { get; set; }

        /// <summary>The step that follows.</summary>
        public int Next { get; set; }

        /// <summary>The PTO of the step ("%PTO0").</summary>
        public string Pto { get; set; }
    }
}
