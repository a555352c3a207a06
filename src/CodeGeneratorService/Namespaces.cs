// Namespaces that files import but whose types nobody names.
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Enums
{
}

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Converters
{
}

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.AmuInitialiserService
{
}
