namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum HscTypeEnum
    {
        Disabled, AB, AB4X, PulseAB, CWCCW, NonRetriggerableSinglePhase, CWCCWWithReset, CWCCWWithEnable, ABWithEnable,
        PulseWithDirection, PulseWithDirectionAndReset, NonQuadratureWithEnable, GrayCode, RetriggerableSinglePhase, SyncDir
    }

    public enum HscTimeWindowEnum { FiveHundredKiloHertz, FiveKiloHertz }

    /// <summary>None and Disabled are one value (both spellings are used).</summary>
    public enum TriggerEventTypeEnum { None, Disabled = None, RisingEdge, FallingEdge, BothEdge }

    /// <summary>FreqGen and FrequencyGenerator are one value (both spellings are used).</summary>
    public enum PtoTypeEnum { Ptoch1, FreqGen, FrequencyGenerator = FreqGen, Pwm, Pulse }

    public enum PtoTimeBaseEnum { PlsPwmTimeBase20Us, PlsPwmTimeBase1Ms, PlsPwmTimeBase10Ms, PlsPwmTimeBase100Ms }

    public enum FastCounterConfigurationEnum { NonCounting, Counting, ExpandedCounting }

    public enum Filterings { RapidFiltering, NormalFiltering }

    public enum DILatch { HighSpeed, PositiveEdge, NegativeEdge, BothEdges }

    public enum DIFilterings { NoFiltering, Filtering3ms, Filtering5ms, Filtering12ms, Filtering20ms, SlowFiltering, VerySlowFiltering }

    public enum DIOFunctionalMode { Display, Simple }

    /// <summary>How an input or output is forced online.</summary>
    public enum ForceIoEnum { Unforce = 0, ForceToFalse = 1, ForceToTrue = 2 }
}
