namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    /// <summary>
    /// The compiled type class of a monitorable value.
    /// </summary>
    public enum TypeClass
    {
        BOOL,
        DINT,
        TIME,
        REAL,
        TIMERS
    }
}
