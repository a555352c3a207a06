using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public interface ISoMachineBasicContext
    {
        ProjectDescriptor CurrentProject { get; }

        PlcObjects PlcObjects { get; }
    }

    /// <summary>
    /// The application-wide context: the open project, its PLC objects and the cultures. One object (Instance),
    /// which the host registers as the locator's ISoMachineBasicContext.
    /// </summary>
    public class SoMachineBasicContext : ISoMachineBasicContext
    {
        public static SoMachineBasicContext Instance { get; } = new SoMachineBasicContext();

        public ProjectDescriptor CurrentProject { get; set; }

        public PlcObjects PlcObjects { get; set; } = new PlcObjects();

        public ApplicationContext ApplicationContext { get; } = new ApplicationContext();
    }

    public class ApplicationContext
    {
        public CultureInfo ApplicationCulture { get; set; } = CultureInfo.CurrentCulture;

        public CultureInfo ApplicationUiCulture { get; set; } = CultureInfo.CurrentUICulture;
    }
}
