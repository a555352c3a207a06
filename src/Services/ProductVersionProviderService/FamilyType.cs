namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    /// <summary>
    /// The controller families.
    /// </summary>
    public enum FamilyType
    {
        NONE = 0,
        TM200 = 1,
        TM251 = 2,
        M221 = 3,
        Xintu = 4
    }
}
