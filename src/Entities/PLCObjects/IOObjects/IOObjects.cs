using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>An analog input (%IWm.i) or output (%QWm.i); Type and Scope name the catalog's range of the module.</summary>
    public class AnalogIO : BasePlcObject, IWordBitExtraction
    {
        public bool IsInput { get; set; }

        public DynamiqueEnumType Type { get; set; } = new DynamiqueEnumType();

        public DynamiqueEnumType Scope { get; set; } = new DynamiqueEnumType();

        public DynamiqueEnumType Sampling { get; set; } = new DynamiqueEnumType();

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int FallbackValue { get; set; }

        public int InputFilter { get; set; }

        public int Activation { get; set; }

        public int Reactivation { get; set; }

        /// <summary>Thermistor (NTC) parameters R, T and B.</summary>
        public int R { get; set; }

        public int T { get; set; }

        public int B { get; set; }
    }

    /// <summary>A digital input %Im.i.</summary>
    public class DiscretInput : BasePlcObject, IWritableValue<bool>
    {
        public Filterings Filtering { get; set; }

        public bool Latched { get; set; }

        public bool RunStop { get; set; }

        /// <summary>Event of the input (inputs 2 to 5) and the event POU it runs, by name, with its priority.</summary>
        public TriggerEventTypeEnum Deactivation { get; set; }

        public string SubroutineNumber { get; set; }

        public int Priority { get; set; }

        public DILatch DILatch { get; set; }

        public DIFilterings DIFiltering { get; set; }
    }

    /// <summary>A digital output %Qm.i.</summary>
    public class DiscretOutput : BasePlcObject, IWritableValue<bool>
    {
        public bool FallbackValue { get; set; }

        /// <summary>The output shows the controller status (one at most).</summary>
        public bool Status { get; set; }
    }

    /// <summary>A dedicated input of a high speed counter (0: catch HSC1, 1: preset HSC1, 2: preset HSC0, 3: catch HSC0).</summary>
    public class DedicatedInput
    {
        public bool Activated { get; set; }
    }

    /// <summary>A reflex output of a high speed counter; Index is its bit (0: output 1, 1: output 2).</summary>
    public class ReflexOutput
    {
        public int Index { get; set; }

        public bool LessThanS0 { get; set; }

        public bool GreaterOrEqualThanS0 { get; set; }

        public bool GreaterOrEqualThanS1 { get; set; }
    }

    /// <summary>A high speed counter %HSCi with its two thresholds, four dedicated inputs and two reflex outputs.</summary>
    public class HighSpeedCounter : BasePlcObject
    {
        public bool IsConfigured { get; set; }

        public HscTypeEnum Type { get; set; }

        public int Preset { get; set; }

        public bool UseDoubleWord { get; set; }

        public HscTimeWindowEnum TimeWindow { get; set; }

        public List<HscThreshold> Thresholds { get; } = new List<HscThreshold> { new HscThreshold(), new HscThreshold() };

        public ObservableCollection<DedicatedInput> DedicatedInputs { get; } =
            new ObservableCollection<DedicatedInput>(Enumerable.Range(0, 4).Select(i => new DedicatedInput()));

        public ObservableCollection<ReflexOutput> ReflexOutputs { get; } =
            new ObservableCollection<ReflexOutput>(Enumerable.Range(0, 2).Select(i => new ReflexOutput { Index = i }));
    }

    /// <summary>A threshold of a high speed counter and the event POU (by name) it runs.</summary>
    public class HscThreshold
    {
        public int ThresholdValue { get; set; }

        public TriggerEventTypeEnum ThresholdType { get; set; }

        public string SubroutineNumber { get; set; }

        public int Priority { get; set; }
    }

    /// <summary>A pulse output %PLSi / %PWMi / %FGi, or a PTO channel whose settings are in PtoObject.</summary>
    public class PulseTrainOutput : BasePlcObject
    {
        public bool IsConfigured { get; set; }

        public PtoTypeEnum Type { get; set; }

        public int SignalFrequency { get; set; }

        public bool UseDoubleWord { get; set; }

        public PtoTimeBaseEnum TimeBase { get; set; }

        public int Preset { get; set; }

        public bool Adjustable { get; set; }

        public PtoConfiguration PtoObject { get; set; } = new PtoConfiguration();
    }

    /// <summary>
    /// Settings of a PTO channel. The modes and input types are the controller codes; the outputs and inputs are
    /// addresses ("%Q0.0", "%I0.1").
    /// </summary>
    public class PtoConfiguration
    {
        public int OutputMode { get; set; }

        public string OutputModeFirstOutput { get; set; }

        public string OutputModeSecondOutput { get; set; }

        public int MaximumVelocity { get; set; }

        public int StartVelocity { get; set; }

        public int StopVelocity { get; set; }

        public int MaximumAcceleration { get; set; }

        public int MaximumDeceleration { get; set; }

        public int FastStopDeceleration { get; set; }

        public bool SoftwareLimitsEnable { get; set; }

        public int SoftwareLowLimit { get; set; }

        public int SoftwareHighLimit { get; set; }

        public bool RefInputEnable { get; set; }

        public int RefInputType { get; set; }

        public string RefInput { get; set; }

        public bool ProbeInputEnable { get; set; }

        public string ProbeInput { get; set; }

        public bool ZPhaseInputEnable { get; set; }

        public int ZPhaseInputType { get; set; }

        public string ZPhaseInput { get; set; }

        public int BacklashCompensation { get; set; }
    }

    /// <summary>A fast counter %FCi.</summary>
    public class FastCounter : BasePlcObject
    {
        public bool IsConfigured { get; set; }

        public FastCounterConfigurationEnum Configured { get; set; }

        public bool UseDoubleWord { get; set; }

        public int Preset { get; set; }
    }
}
