using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    class DriveAxisRefTranslator : IlInstructionTranslator
    {
        private const string AxisRefIndexGroup = "axisRef";
        private IEnumerable<DriveFunctionBlockBase> _driveFunctionBlocks;

        private IEnumerable<DriveFunctionBlockBase> DriveFunctionBlocks
        {
            get
            {
                return _driveFunctionBlocks ?? (_driveFunctionBlocks =
                    _projectDescriptor.SoftwareConfiguration.FunctionBlocks.Where(item => item is DriveFunctionBlockBase)
                    .Cast<DriveFunctionBlockBase>()
                    .ToList());
            }
        }

        public DriveAxisRefTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;

            if (userIlInstruction.Contains("%DRV"))
            {
                foreach (var fb in DriveFunctionBlocks)
                {
                    var axisRefRegex = new Regex(string.Format(@"^((LD|AND|OR)(\()?\s*)?\[\s*{0}\.({1}|{2})\s*(:=|<>|=)\s*{3}(?<{4}>(\d+))\s*\]$", //Op(...)[DriveInstance.FuncName := %DRV1]
                        fb.Address, fb.Axis.VisibleName, fb.Axis.VisibleName.ToUpperInvariant(), "%DRV", AxisRefIndexGroup));

                    if (axisRefRegex.IsMatch(userIlInstruction))
                    {
                        translatedIlInstruction = axisRefRegex.Replace(userIlInstruction, match =>
                        {
                            var startIndex = match.Groups[AxisRefIndexGroup].Index;
                            // remove '%DRV'
                            return match.Value.Remove(startIndex - ("%DRV".Length), "%DRV".Length);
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
            if (DriveFunctionBlocks.Any())
            {
                var usedDriveFbs = DriveFunctionBlocks.Where(fb => fb.Address != null && userIlInstruction.Contains(fb.Address));

                foreach (var driveFb in usedDriveFbs)
                {
                    var axisRefRegex = new Regex(string.Format(@"^((LD|AND|OR)(\()?\s*)?\[ {0}\.({1}|{2})( )+(:=|<>|=)( )+(?<{3}>(\d+))( )+\]$", //Op(...)[DriveInstance.FuncName:=1]
                        driveFb.Address, driveFb.Axis.VisibleName, driveFb.Axis.VisibleName.ToUpperInvariant(), AxisRefIndexGroup));

                    if (axisRefRegex.IsMatch(userIlInstruction))
                    {
                        translatedIlInstruction = axisRefRegex.Replace(userIlInstruction, match =>
                        {
                            int startIndex = match.Groups[AxisRefIndexGroup].Index;
                            var correspondingVariableMapping = "%DRV" + match.Groups[AxisRefIndexGroup].Value;
                            if (_plcObjects.GetPlcObject(correspondingVariableMapping, false, true) == null)
                            {
                                return match.Value;
                            }
                            return match.Value.Insert(startIndex, "%DRV");
                        });

                        return true;
                    }
                }
            }
            return false;
        }

        public override void ClearContext()
        {
            _driveFunctionBlocks = null;
        }
    }
}
