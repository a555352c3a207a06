using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
	public class RisingFallingTranslator : IlInstructionTranslator
    {
        private const string RisingLbl = "RISING";
        private const string FallingLbl = "FALLING";
        private const string RisingFallingIndex = "risingFallingIndex";
        private static Dictionary<Guid, int> _risingIndexesByLine;
        private static Dictionary<Guid, int> _fallingIndexesByLine;

        public RisingFallingTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {
            _risingIndexesByLine = new Dictionary<Guid, int>();
            _fallingIndexesByLine = new Dictionary<Guid, int>();

            foreach (var pou in projectDescriptor.SoftwareConfiguration.GetAllIlLadderPous())
            {
                foreach (var rung in pou.RungEntities)
                {
                    PopulateByRung(rung);
                }
            }
        }
        
        private void PopulateByRung(RungEntity rung)
        {
            foreach (var instructionLineEntity in rung.InstructionLines)
            {
                if (instructionLineEntity.InstructionLine.Equals(RisingLbl))
                {
                    if (!_risingIndexesByLine.ContainsKey(instructionLineEntity.Id))
                    {
                        _risingIndexesByLine.Add(instructionLineEntity.Id, _risingIndexesByLine.Keys.Count);
                    }
                }
                else if (instructionLineEntity.InstructionLine.Equals(FallingLbl))
                {
                    if (!_fallingIndexesByLine.ContainsKey(instructionLineEntity.Id))
                    {
                        _fallingIndexesByLine.Add(instructionLineEntity.Id, _fallingIndexesByLine.Keys.Count);
                    }
                }
            }
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string ilLineIdStr, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            Guid ilLineId;
            if (Guid.TryParse(ilLineIdStr, out ilLineId))
            {
                translatedIlInstruction = string.Empty;

                if (_risingIndexesByLine.ContainsKey(ilLineId))
                {
                    translatedIlInstruction = string.Format("{0}{1}", RisingLbl, _risingIndexesByLine[ilLineId]);
                    return true;
                }
                else if (_fallingIndexesByLine.ContainsKey(ilLineId))
                {
                    translatedIlInstruction = string.Format("{0}{1}", FallingLbl, _fallingIndexesByLine[ilLineId]);
                    return true;
                }
            }
            return false;
        }
        
        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;

            var risingFallingRegex = new Regex(string.Format(@"(?<{0}>(RISING|FALLING))\d+", RisingFallingIndex));

            if (risingFallingRegex.IsMatch(userIlInstruction))
            {
                translatedIlInstruction = userIlInstruction; 
                return true;
            }

            return false;
        }

        public override void ClearContext()
        {
            //Dictionaries do not change; no need to clean context
        } 
    }
}
