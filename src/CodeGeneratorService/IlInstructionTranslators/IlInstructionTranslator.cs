using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    public abstract class IlInstructionTranslator : IIlInstructionTranslator
    {
        protected readonly ProjectDescriptor _projectDescriptor;
        protected readonly PlcObjects _plcObjects;

        public abstract void ClearContext();

        public abstract bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction);

        public abstract bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction);

        protected IlInstructionTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
        {
            _projectDescriptor = projectDescriptor;
            _plcObjects = plcObjects;
        }
    }
}
