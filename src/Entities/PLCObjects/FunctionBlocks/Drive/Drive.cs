using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>A motion block of an ATV drive; Axis is the drive's IO scanner address number (%DRVn).</summary>
    public abstract class DriveFunctionBlockBase : FunctionBlockBase
    {
        public FbParameterElementBase Axis { get; } = Parameter("Axis");
    }

    public class McPowerAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McPowerAtvProgramElement;
    }

    public class McResetAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McResetAtvProgramElement;
    }

    public class McStopAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McStopAtvProgramElement;
    }

    public class McReadStatusAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadStatusAtvProgramElement;
    }

    public class McReadMotionStateAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McReadMotionStateAtvProgramElement;
    }

    public class McJogAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McJogAtvProgramElement;

        public FbParameterElementBase Vel { get; } = Parameter("Vel");
    }

    public class McMoveVelocityAtv : DriveFunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.McMoveVelocityAtvProgramElement;

        public FbParameterElementBase Vel { get; } = Parameter("Vel");
    }
}
