using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.BehaviorSettings;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    public enum StartingModes { PersistMode, ColdMode, WarmMode, HaltAllMode }

    public class CpuBehaviorConfiguration
    {
        public int WatchdogPeriod { get; set; }

        public StartingModes StartingMode { get; set; }

        public bool MaintainOnFallback { get; set; }

        public StringEndChars StringEndChar { get; set; }
    }

    /// <summary>The master task: cyclic (PeriodScan not used) or periodic.</summary>
    public class MastTaskConfiguration
    {
        public bool UsePeriodScanMode { get; set; }

        public int PeriodScan { get; set; }
    }

    public class FastTaskConfiguration
    {
        public int Period { get; set; }
    }
}
