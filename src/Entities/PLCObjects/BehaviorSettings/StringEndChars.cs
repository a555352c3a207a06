namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.BehaviorSettings
{
    /// <summary>The character(s) that end a string.</summary>
    public enum StringEndChars { None, Cr, Cr_Lf }
}
