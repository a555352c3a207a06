/*
 * Converts user-function object addresses between the symbolic form written by the user and the
 * compiled form. The symbolic form is "%UDF<n>." followed by PARAM, VAR or RET, a W, D or F size,
 * and a number. Forward, the index n of each match is looked up as n+1 among user define function
 * blocks, then user function block POUs, then user function POUs. The first object whose Address
 * equals the whole match supplies its CompiledAddress. Backward, compiled tokens are searched
 * across the same three collections by CompiledAddress, but in a different order. The collections
 * are fetched once and held until ClearContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    public class UdfObjectTranslator : IlInstructionTranslator
    {
        /// <summary>
        /// Name of the regex group that holds the digits after %UDF.
        /// </summary>
        private const string UdfIndex = "udfIndex";
        private readonly Regex _translateRegex;
        private readonly Regex _translateBackRegex;

        private IEnumerable<UserFunctionPou> _userFunctionPous;
        private IEnumerable<UserFunctionPou> UserFunctionPous
        {
            // The reference is fetched from the project descriptor on first access and held until
            // ClearContext.
            get { return _userFunctionPous ?? (_userFunctionPous = _projectDescriptor.SoftwareConfiguration.UserFunctionPous); }
        }
        private IEnumerable<UserFunctionBlockPou> _userFunctionBlockPous;
        private IEnumerable<UserFunctionBlockPou> UserFunctionBlockPous
        {
            get { return _userFunctionBlockPous ?? (_userFunctionBlockPous = _projectDescriptor.SoftwareConfiguration.UserFunctionBlockPous); }
        }
        private IEnumerable<UserDefineFunctionBlock> _userFunctionBlocks;
        private IEnumerable<UserDefineFunctionBlock> UserFunctionBlocks
        {
            get { return _userFunctionBlocks ?? (_userFunctionBlocks = _projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks); }
        }

        public UdfObjectTranslator(PlcObjects plcObjects, ProjectDescriptor projectDescriptor)
            : base(plcObjects, projectDescriptor)
        {
            // Example: "%UDF0.PARAMW3" matches, with group udfIndex holding "0".
            _translateRegex = new Regex(string.Format(@"%UDF(?<{0}>(\d+)).(PARAM|VAR|RET)(W|D|F)\d+", UdfIndex));
            // Matches the compiled form, which carries no index and spells the return kind RETURN,
            // for example "%UDFRETURNW0".
            _translateBackRegex = new Regex("%UDF(PARAM|VAR|RETURN)(W|D|F)\\d+");
        }

        public override bool TryTranslate(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            // The Contains check is a cheap filter before running the regex.
            if (userIlInstruction.Contains("%UDF") && _translateRegex.IsMatch(userIlInstruction))
            {
                translatedIlInstruction = _translateRegex.Replace(userIlInstruction, match =>
                {
                    // The written index is one lower than the stored one: "%UDF0..." looks for
                    // UdfbIndex 1. A digit run too large for int makes int.Parse throw.
                    var userDefineFunctionBlock = UserFunctionBlocks.FirstOrDefault(udf => udf.UdfbIndex == int.Parse(match.Groups[UdfIndex].Value) + 1);
                    if (userDefineFunctionBlock != null)
                    {
                        // The whole match, index included, must equal the object's Address
                        // exactly, case-sensitively.
                        var userFunctionObject = userDefineFunctionBlock.AllUserFunctionObjects.FirstOrDefault(udfo => udfo.Address == match.Value);
                        if (userFunctionObject != null)
                        {
                            return userFunctionObject.CompiledAddress;
                        }
                    }
                    // Reached when no define block has that index or none of its objects has that
                    // address. Block POUs are then tried by UdfbPouIndex.
                    var userFunctionBlockPou = UserFunctionBlockPous.FirstOrDefault(udf => udf.UdfbPouIndex == int.Parse(match.Groups[UdfIndex].Value) + 1);
                    if (userFunctionBlockPou != null)
                    {
                        var userFunctionObject = userFunctionBlockPou.AllUserFunctionObjects.FirstOrDefault(udfo => udfo.Address == match.Value);
                        if (userFunctionObject != null)
                        {
                            return userFunctionObject.CompiledAddress;
                        }
                    }
                    // Last resort: user function POUs by PouIndex, searching their
                    // UserFunctionObjects rather than AllUserFunctionObjects.
                    var pou = UserFunctionPous.FirstOrDefault(udf => udf.PouIndex == int.Parse(match.Groups[UdfIndex].Value) + 1);
                    if (pou != null)
                    {
                        var userFunctionObject = pou.UserFunctionObjects.FirstOrDefault(udfo => udfo.Address == match.Value);
                        if (userFunctionObject != null)
                        {
                            return userFunctionObject.CompiledAddress;
                        }

                    }
                    // Unresolved tokens are kept as written, and the method still reports true.
                    return match.Value;
                });
                return true;
            }
            return false;
        }

        public override bool TryTranslateBack(IlLadderPou ilLadderPou, string userIlInstruction, out string translatedIlInstruction)
        {
            translatedIlInstruction = string.Empty;
            if (userIlInstruction.Contains("%UDF") && _translateBackRegex.IsMatch(userIlInstruction))
            {
                translatedIlInstruction = _translateBackRegex.Replace(userIlInstruction, match =>
                {
                    // The search order differs from TryTranslate: block POUs first, then define
                    // blocks, then function POUs. The first equal CompiledAddress wins, so a
                    // compiled address shared by two objects resolves to the earlier one.
                    foreach (var userFunctionBlockPou in UserFunctionBlockPous)
                    {
                        foreach (var userFunctionObject in userFunctionBlockPou.AllUserFunctionObjects)
                        {
                            if (userFunctionObject.CompiledAddress == match.Value)
                            {
                                return userFunctionObject.Address;
                            }
                        }
                    }

                    foreach(var userDefineFunctionBlock in UserFunctionBlocks)
                    {
                        foreach (var userFunctionObject in userDefineFunctionBlock.AllUserFunctionObjects)
                        {
                            if (userFunctionObject.CompiledAddress == match.Value)
                            {
                                return userFunctionObject.Address;
                            }
                        }
                    }

                    foreach (var userFunctionPou in UserFunctionPous)
                    {
                        foreach (var userFunctionObject in userFunctionPou.UserFunctionObjects)
                        {
                            if (userFunctionObject.CompiledAddress == match.Value)
                            {
                                // Function POU objects yield DisplayedAddress, while the two block
                                // collections yield Address.
                                return userFunctionObject.DisplayedAddress;
                            }
                        }
                    }

                    return match.Value;
                });
                return true;
            }
            return false;
        }

        public override void ClearContext()
        {
            // Nulling the caches makes the next access reread all three collections from the
            // project descriptor.
            _userFunctionPous = null;
            _userFunctionBlockPous = null;
            _userFunctionBlocks = null;
        }
    }
}
