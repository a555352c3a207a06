namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// Level of a compilation error; the values are the compiler's (SwStatusMessageErrorLevel).
    /// </summary>
    public enum ErrorLevel
    {
        ProgWarn = 1,
        ProgError = 2
    }

    public enum LocationFileTypeEnum
    {
        BackupFolder,
        BackupFile
    }

    public enum PlcStates
    {
        PlcNotGenerated,
        Stop,
        Halt,
        Run,
        Undefined,
        Unknown,
        Abnormal,
        Invalid,
        Incompatible,
        WakingUp
    }
}
