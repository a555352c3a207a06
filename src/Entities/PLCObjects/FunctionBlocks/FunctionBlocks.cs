using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>An advanced function block (PTO and drive motion, communication, RTC, data logging ...).</summary>
    public interface IFunctionBlock
    {
        ProgramElementTypes ProgramElementType { get; }

        /// <summary>The inputs, outputs and parameters of the block.</summary>
        IEnumerable<FbElementBase> AllElements { get; }
    }

    /// <summary>A simple function block (timer, counter, user-defined block): the addresses of its members.</summary>
    public interface IOtherFunctionBlock
    {
        IEnumerable<string> GetFunctionBlockInputs { get; }

        IEnumerable<string> GetFunctionBlockOutputs { get; }

        IEnumerable<string> GetFunctionBlockExtensions { get; }
    }

    public abstract class FunctionBlockBase : BasePlcObject, IFunctionBlock
    {
        public bool IsEditableOnline { get; set; }

        public abstract ProgramElementTypes ProgramElementType { get; }

        /// <summary>The element properties of the block (those not set are left out).</summary>
        public IEnumerable<FbElementBase> AllElements
        {
            get
            {
                return GetType().GetProperties()
                    .Where(p => typeof(FbElementBase).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                    .Select(p => (FbElementBase)p.GetValue(this))
                    .Where(e => e != null)
                    .ToList();
            }
        }

        protected static FbParameterElementBase Parameter(string visibleName, TypeClass compiledType = TypeClass.DINT)
        {
            return new FbParameterElementBase { VisibleName = visibleName, CompiledType = compiledType };
        }
    }

    /// <summary>A pin or parameter of a function block, written "address.VisibleName" in the program.</summary>
    public abstract class FbElementBase
    {
        public string VisibleName { get; set; }
    }

    public class FbInputElement : FbElementBase
    {
    }

    public class FbOutputElement : FbElementBase
    {
    }

    /// <summary>A configuration parameter: its value and the type the compiler gives it.</summary>
    public class FbParameterElementBase : FbElementBase
    {
        public int Value { get; set; }

        public TypeClass CompiledType { get; set; }
    }

    /// <summary>A drum %DRi: up to 8 steps, each bit set in a step drives the bit's output.</summary>
    public class Drum : BasePlcObject
    {
        public bool Used { get; set; }

        public int StepsNumber { get; set; }

        public List<BitForDrum> Bits { get; } = new List<BitForDrum>();
    }

    public class BitForDrum
    {
        /// <summary>The output (bit address) the drum bit drives.</summary>
        public string Outputs { get; set; }

        public List<DrumStep> Steps { get; } = Enumerable.Range(0, 8).Select(i => new DrumStep()).ToList();
    }

    public class DrumStep
    {
        public bool Used { get; set; }
    }

    /// <summary>A schedule block %SCHi: sets its output bit between two dates, on the selected days.</summary>
    public class ScheduleBlock : BasePlcObject
    {
        public bool Configured { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string OutputBit { get; set; }

        public bool Monday { get; set; }

        public bool Tuesday { get; set; }

        public bool Wednesday { get; set; }

        public bool Thursday { get; set; }

        public bool Friday { get; set; }

        public bool Saturday { get; set; }

        public bool Sunday { get; set; }
    }

    /// <summary>A register %Ri (FIFO/LIFO).</summary>
    public class Register : BasePlcObject
    {
        public bool Used { get; set; }

        public RegisterTypeEnum Type { get; set; }
    }

    /// <summary>
    /// A PID %PIDi. Values that may be an immediate value or an object address are strings.
    /// </summary>
    public class Pid : BasePlcObject
    {
        public PidTypeEnum Type { get; set; }

        public PidCorrectorTypeEnum CorrectorType { get; set; }

        public PidCorrectorDynamicEnum CorrectorDynamic { get; set; }

        public PidActionTypeEnum ActionType { get; set; }

        public PidGenericTypeEnum LimitsModeType { get; set; }

        public PidGenericTypeEnum ManualModeType { get; set; }

        public string WordAddress { get; set; }

        public bool PidStatesEnabled { get; set; }

        public string PidStates { get; set; }

        public string Measurement { get; set; }

        public bool ConversionAuthorized { get; set; }

        public int ConversionMaxValue { get; set; }

        public int ConversionMinValue { get; set; }

        public bool AlarmsActivated { get; set; }

        public string AlarmLowValue { get; set; }

        public string AlarmLowOutput { get; set; }

        public string AlarmHighValue { get; set; }

        public string AlarmHighOutput { get; set; }

        public string Setpoint { get; set; }

        public string ProportionalCoefficient { get; set; }

        public string IntegralActionCoefficient { get; set; }

        public string DerivativeActionCoefficient { get; set; }

        public string SamplingPeriod { get; set; }

        public bool AtModeAuthorized { get; set; }

        public string CorrectorDynamicWord { get; set; }

        public string Trigger { get; set; }

        public string ActionBit { get; set; }

        public string LimitsBit { get; set; }

        public string MaxLimit { get; set; }

        public string MinLimit { get; set; }

        public string ManualModeBit { get; set; }

        public string ManualModeOutput { get; set; }

        public string AnalogOutput { get; set; }

        public bool PwmOutputEnabled { get; set; }

        public string PwmPeriod { get; set; }

        public string PwmOutputBit { get; set; }

        public bool FilterAuthorized { get; set; }

        public string FilterValue { get; set; }

        public bool MeasureRangeAuthorized { get; set; }

        public int MeasureRangeMinValue { get; set; }

        public int MeasureRangeMaxValue { get; set; }
    }

    /// <summary>A real-time clock block %RTCi: writes its date and time to the clock.</summary>
    public class RtcFunctionBlock : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.RtcProgramElement;

        public FbParameterElementBase Day { get; } = Parameter("Day");

        public FbParameterElementBase Month { get; } = Parameter("Month");

        public FbParameterElementBase Year { get; } = Parameter("Year");

        public FbParameterElementBase Hours { get; } = Parameter("Hours");

        public FbParameterElementBase Minutes { get; } = Parameter("Minutes");

        public FbParameterElementBase Seconds { get; } = Parameter("Seconds");
    }
}
