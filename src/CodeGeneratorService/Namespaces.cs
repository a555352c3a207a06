// Namespaces imported by first-commit files that use none of their types.
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Enums
{
}

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Converters
{
}

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.AmuInitialiserService
{
}
