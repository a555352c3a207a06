// Stand-in for the native compiler wrapper and the controller behind it: the class form
// `SwCompilerManager.BinaryCodeGen.X(...)` / `SwCompilerManager.DisposeRessources()` some service files use.
// It hands everything on to the stand-in BinaryCodeGen; it opens no port and sends nothing over a network.
namespace JaldeMex.Automation.SoMachineBasic
{
    public static class SwCompilerManager
    {
        /// <summary>Frees what the compiler holds: resets the project side (the controller, a device, keeps its content).</summary>
        public static void DisposeRessources() => BinaryCodeGen.DisposeRessources();

        /// <summary>The stand-in's static members, reached through this derived name.</summary>
        public class BinaryCodeGen : global::JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.BinaryCodeGen
        {
        }
    }
}
