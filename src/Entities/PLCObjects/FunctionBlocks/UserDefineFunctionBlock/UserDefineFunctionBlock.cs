using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock
{
    /// <summary>
    /// An instance of a user-defined function block. Its objects are written "Address.NAME" where %NAME is their displayed
    /// address: %PARAM... are its inputs, %RET... its outputs and %VAR... its variables.
    /// </summary>
    public class UserDefineFunctionBlock : BasePlcObject, IOtherFunctionBlock
    {
        public int UdfbIndex { get; set; }

        public List<UserFunctionObject> UserFunctionObjects { get; } = new List<UserFunctionObject>();

        /// <summary>All the objects of the instance (it holds no nested objects, so these are its own).</summary>
        public IEnumerable<UserFunctionObject> AllUserFunctionObjects => UserFunctionObjects;

        public IEnumerable<string> GetFunctionBlockInputs => Members("%PARAM");

        public IEnumerable<string> GetFunctionBlockOutputs => Members("%RET");

        public IEnumerable<string> GetFunctionBlockExtensions => Members("%VAR");

        private IEnumerable<string> Members(string displayedPrefix)
        {
            return UserFunctionObjects.Where(u => u.DisplayedAddress != null && u.DisplayedAddress.StartsWith(displayedPrefix))
                .Select(u => Address + "." + u.DisplayedAddress.Substring(1)).ToList();
        }
    }
}
