// Imported by the code generator; no type of this namespace is used.
namespace JaldeMex.Automation.SoMachineBasic.ServicesCatalog
{
}
