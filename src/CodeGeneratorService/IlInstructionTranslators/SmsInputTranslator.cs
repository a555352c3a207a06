/*
 * Rewrites references to the S input of the project's SendRecvSMS function block by adding an "R"
 * prefix, and turns that prefixed form back into the plain name. TryTranslate keeps state across
 * calls. A "BLK <address>" line naming the SMS block sets a flag, and OUT_BLK or END_BLK clears
 * it. Only while the flag is set is a line equal to the S name rewritten, so lines must arrive in
 * program order. The block is looked up once and cached until ClearContext.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    class SmsInputTranslator : IlInstructionTranslator
    {
        /// <summary>
        /// Survives between calls and is not touched by ClearContext, so it reflects the last
        /// BLK/OUT_BLK/END_BLK line seen.
        /// </summary>
        private bool _isFunctionBlockSms = false;

        private SendRecvSMS _smsFunctionBlock;
        private SendRecvSMS SmsFunctionBlock
        {
            // Takes the first SendRecvSMS among the configured function blocks and caches it. When
            // there is none the result is null, and both translation directions then return false.
            get { return _smsFunctionBlock ?? (_smsFunctionBlock = _projectDescriptor.SoftwareConfiguration.FunctionBlocks.FirstOrDefault(item => item is SendRecvSMS) as SendRecvSMS); }
        }

        public SmsInputTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            if (SmsFunctionBlock != null)
            {
                // Spaces are stripped and case is ignored, so "BLK <address>" matches with any
                // spacing. The BLK line itself only sets the flag and returns false.
                if (String.Equals(userIlInstruction.Replace(" ", string.Empty), string.Format("BLK{0}", SmsFunctionBlock.Address), StringComparison.OrdinalIgnoreCase))
                {
                    _isFunctionBlockSms = true;
                }
                else
                {
                    // The exit keywords are compared without stripping spaces, unlike the BLK
                    // line.
                    if (_isFunctionBlockSms && (String.Equals("OUT_BLK", userIlInstruction, StringComparison.OrdinalIgnoreCase) || String.Equals("END_BLK", userIlInstruction, StringComparison.OrdinalIgnoreCase)))
                    {
                        _isFunctionBlockSms = false;
                    }
                    else if (_isFunctionBlockSms && String.Equals(SmsFunctionBlock.S.VisibleName, userIlInstruction, StringComparison.OrdinalIgnoreCase))
                    {
                        // If the visible name were X, the line "X" becomes "RX".
                        translatedIlInstruction = "R" + SmsFunctionBlock.S.VisibleName;
                        return true;
                    }
                }
            }

            return false;
        }

        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            // Needs an exact, case-sensitive match of the whole line, whereas the forward
            // direction ignores case.
            if (SmsFunctionBlock != null && userIlInstruction.Equals(string.Format("R{0}", SmsFunctionBlock.S.VisibleName)))
            {
                translatedIlInstruction = userIlInstruction.Replace(string.Format("R{0}", SmsFunctionBlock.S.VisibleName), SmsFunctionBlock.S.VisibleName);
                return true;
            }

            return false;
        }

        public override void ClearContext()
        {
            _smsFunctionBlock = null;
        }
    }
}
