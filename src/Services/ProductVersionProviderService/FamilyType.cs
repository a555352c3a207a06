namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    /// <summary>
    /// The controller families; M221 and Xintu are the product names of the TM200 and TM251 families.
    /// </summary>
    public enum FamilyType
    {
        NONE = 0,
        TM200 = 1,
        M221 = TM200,
        TM251 = 2,
        Xintu = TM251
    }
}
