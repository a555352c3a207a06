using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    /// <summary>
    /// Translates an IL instruction written by the user into the IL the compiler understands, and back.
    /// </summary>
    public interface IIlInstructionTranslator
    {
        void ClearContext();

        bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction);

        bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction);
    }
}
