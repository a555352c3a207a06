// Namespaces that files import but whose types nobody names.
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Variable { }

namespace JaldeMex.Automation.SoMachineBasic.Entities.Symbol { }

namespace JaldeMex.Automation.SoMachineBasic.Entities.Symbol.Memory { }

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement { }
