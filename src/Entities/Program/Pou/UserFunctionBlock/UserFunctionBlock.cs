using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>The IL/Ladder section of a user function block, its objects and the function blocks it uses.</summary>
    public class UserFunctionBlockPou : IlLadderPou
    {
        public int UdfbPouIndex { get; set; }

        public List<UserFunctionObject> AllUserFunctionObjects { get; } = new List<UserFunctionObject>();

        public List<TemplateFunctionBlock> TemplateFunctionBlocks { get; } = new List<TemplateFunctionBlock>();
    }

    /// <summary>
    /// A function block used inside a user function block: written with its template address, compiled as an
    /// indexed access "BLK_IND RootAddress0[index object]".
    /// </summary>
    public class TemplateFunctionBlock
    {
        public string TemplateAddress { get; set; }

        public string Address { get; set; }

        public string RootAddress { get; set; }

        public UserFunctionObject IndexedUserFunctionObject { get; set; }
    }
}
