/*
 * Rewrites "BLK <address>" calls inside a user function block POU so that a template function
 * block instance is called indirectly. The result has the form "BLK_IND <root>0[<compiled
 * address>]". The POU passed in must be a UserFunctionBlockPou, and its own TemplateFunctionBlocks
 * supply the mapping from the written address to root and compiled addresses. TryTranslateBack
 * returns false with an empty result on every path. Lazily built members are dropped by
 * ClearContext so they are rebuilt from the current project descriptor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    public class TemplateFunctionBlockTranslator : IlInstructionTranslator
    {
        private const string TemplateFunctionBlockAddress = "TemplateFunctionBlockAddress";
        private const string UdftRetAddress = "UdftRetAddress";
        private readonly Regex _translateRegex;
        private readonly Regex _translateBackRegex;

        private UdfObjectTranslator _udfObjectTranslator;
        private UdfObjectTranslator UdfObjectTranslator
        {
            get { return _udfObjectTranslator ?? (_udfObjectTranslator = new UdfObjectTranslator(_plcObjects, _projectDescriptor)); }
        }

        private IList<TemplateFunctionBlock> _templateFunctionBlocks;
        /// <summary>
        /// Flattens the template function blocks of every user function block POU in the
        /// configuration into one list. The list is built on first access and kept until
        /// ClearContext.
        /// </summary>
        private IEnumerable<TemplateFunctionBlock> TemplateFunctionBlocks
        {
            get 
            {
                if (_templateFunctionBlocks == null)
                {
                    _templateFunctionBlocks = new List<TemplateFunctionBlock>();
                    foreach (var userFunctionBlockPou in _projectDescriptor.SoftwareConfiguration.UserFunctionBlockPous)
                    {
                        foreach (var templateFunctionBlock in userFunctionBlockPou.TemplateFunctionBlocks)
                        {
                            _templateFunctionBlocks.Add(templateFunctionBlock);
                        }
                    }
                }

                return _templateFunctionBlocks;
            }
        }

        public TemplateFunctionBlockTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {            
            // Captures the token after BLK and whitespace that starts with "%" followed by
            // letters, digits or underscores. The capture stops at the first other character.
            _translateRegex = new Regex(string.Format(@"BLK\s+(?<{0}>%[a-zA-Z0-9_]*)", TemplateFunctionBlockAddress));
            _translateBackRegex = new Regex(string.Format(@"BLK_IND\s+%(?<{0}>%[a-zA-Z_]*)", UdftRetAddress));
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            // The prefix test requires exactly one space after BLK, although the regex itself
            // allows more whitespace.
            if (userIlInstruction.StartsWith("BLK "))
            {
                var udfbp = ilLadderPou as UserFunctionBlockPou;
                if (udfbp != null)
                {
                    // Substring prefilter: the line must mention the template or instance address
                    // of one of this POU's templates before the regex runs. Other POU types never
                    // get this far.
                    if (udfbp.TemplateFunctionBlocks.Any(t => userIlInstruction.Contains(t.TemplateAddress) || userIlInstruction.Contains(t.Address)))
                    {
                        if (_translateRegex.IsMatch(userIlInstruction))
                        {
                            translatedIlInstruction = _translateRegex.Replace(userIlInstruction, match =>
                            {
                                var templateAddress = match.Groups[TemplateFunctionBlockAddress].Value;
                                // A template address takes priority. The instance address is tried
                                // only when no template address equals the captured token.
                                var templateFunctionBlock = udfbp.TemplateFunctionBlocks.FirstOrDefault(template => template.TemplateAddress == templateAddress) ??
                                                            udfbp.TemplateFunctionBlocks.FirstOrDefault(template => template.Address == templateAddress);
                                if (templateFunctionBlock != null)
                                {
                                    // With RootAddress R and compiled address C, "BLK %T" becomes
                                    // "BLK_IND R0[C]". The 0 is a fixed literal, not an index
                                    // taken from the input.
                                    return string.Format("BLK_IND {0}{1}[{2}]", templateFunctionBlock.RootAddress, 0, templateFunctionBlock.IndexedUserFunctionObject.CompiledAddress);
                                }

                                // Tokens with no matching template are left as written. The method
                                // still returns true because the regex matched.
                                return match.Value;
                            });
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every path returns false and leaves the output empty.
        /// </summary>
        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            if (userIlInstruction.StartsWith("BLK_IND "))
            {
                var udfbp = ilLadderPou as UserFunctionBlockPou;
            }
            return false;
        }

        public override void ClearContext()
        {
            _udfObjectTranslator = null;
            _templateFunctionBlocks = null;
        }
    }
}
