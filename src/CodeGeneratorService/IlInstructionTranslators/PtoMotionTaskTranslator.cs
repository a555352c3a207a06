using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    class PtoMotionTaskTranslator : IlInstructionTranslator
    {
        private const string MotionTaskRefIndexGroup = "table";
        private IEnumerable<McMotionTaskPto> _motionTaskPtoFunctionBlocks;

        private IEnumerable<McMotionTaskPto> MotionTaskPtoFunctionBlocks
        {
            get
            {
                return _motionTaskPtoFunctionBlocks ?? (_motionTaskPtoFunctionBlocks =
                    _projectDescriptor.SoftwareConfiguration.FunctionBlocks.OfType<McMotionTaskPto>()
                    .ToList());
            }
        }

        public PtoMotionTaskTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;

            if (userIlInstruction.Contains(PlcObjectNameConstants.MotionTaskTableNameConstant))
            {
                foreach (var fb in MotionTaskPtoFunctionBlocks)
                {
                    var motionTaskRefRegex = new Regex(string.Format(@"^((LD|AND|OR)(\()?\s*)?\[\s*{0}\.({1}|{2})\s*(:=|<>|=)\s*{3}(?<{4}>(\d+))\s*\]$", //Op(...)[DriveInstance.FuncName := %MKF1]
                        fb.Address, fb.Table.VisibleName, fb.Table.VisibleName.ToUpperInvariant(), PlcObjectNameConstants.MotionTaskTableNameConstant, MotionTaskRefIndexGroup));

                    if (motionTaskRefRegex.IsMatch(userIlInstruction))
                    {
						translatedIlInstruction = motionTaskRefRegex.Replace(userIlInstruction, match =>
						{
							var startIndex = match.Groups[MotionTaskRefIndexGroup].Index;
							// remove '%MKF'
							return match.Value.Remove(startIndex - (PlcObjectNameConstants.MotionTaskTableNameConstant.Length), PlcObjectNameConstants.MotionTaskTableNameConstant.Length);
						});
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            if (MotionTaskPtoFunctionBlocks.Any())
            {
                var usedMotionTaskFbs = (MotionTaskPtoFunctionBlocks.Where(fb => fb.Address != null && userIlInstruction.Contains(fb.Address)));

                foreach (var mctFb in usedMotionTaskFbs)
                {
                    var motionTaskRefRegex = new Regex(string.Format(@"^((LD|AND|OR)(\()?\s*)?\[ {0}\.({1}|{2})( )+(:=|<>|=)( )+(?<{3}>(\d+))( )+\]$", //Op(...)[DriveInstance.FuncName:=1]
                        mctFb.Address, mctFb.Table.VisibleName, mctFb.Table.VisibleName.ToUpperInvariant(), MotionTaskRefIndexGroup));

                    if (motionTaskRefRegex.IsMatch(userIlInstruction))
                    {
                        translatedIlInstruction = motionTaskRefRegex.Replace(userIlInstruction, match =>
                        {
                            int startIndex = match.Groups[MotionTaskRefIndexGroup].Index;
                            var correspondingVariableMapping = PlcObjectNameConstants.MotionTaskTableNameConstant + match.Groups[MotionTaskRefIndexGroup].Value;
                            if (_plcObjects.GetPlcObject(correspondingVariableMapping, false, true) == null)
                            {
                                return match.Value;
                            }
                            return match.Value.Insert(startIndex, PlcObjectNameConstants.MotionTaskTableNameConstant);
                        });

                        return true;
                    }    
                }
            }
            return false;
        }

        public override void ClearContext()
        {
            _motionTaskPtoFunctionBlocks = null;
        }
    }
}
