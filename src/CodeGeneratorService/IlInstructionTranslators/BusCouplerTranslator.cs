using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    public class BusCouplerTranslator : IlInstructionTranslator
    {
        public BusCouplerTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        { }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            try
            {
                translatedIlInstruction = PlcObjects.ConvertInstructionFromBusCoupler(_projectDescriptor, userIlInstruction);
                return true;
            }
            catch (System.Exception)
            {
                translatedIlInstruction = userIlInstruction;
                return false;
            }
        }

        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
			translatedIlInstruction = PlcObjects.ConvertBackInstructionFromBusCoupler(_projectDescriptor, userIlInstruction);
			return true;
        }

        public override void ClearContext()
        {
          
        }      
    }
}
