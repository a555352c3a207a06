using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>The type the compiler gives a user function object (0 bool, 1 int, 2 real).</summary>
    public enum UserFunctionObjectCompiledType { Bool = 0, Int = 1, Real = 2 }

    /// <summary>A user function: an IL/Ladder section and its parameters, variables and return value.</summary>
    public class UserFunctionPou : IlLadderPou
    {
        public int PouIndex { get; set; }

        public List<UserFunctionObject> UserFunctionObjects { get; } = new List<UserFunctionObject>();
    }

    /// <summary>
    /// A parameter, variable or return value of a user function or block: the address the program writes
    /// ("%UDF0.PARAMW1"), the one the user sees ("%PARAMW1") and the one the compiler uses.
    /// </summary>
    public class UserFunctionObject
    {
        public string Address { get; set; }

        public string DisplayedAddress { get; set; }

        public string CompiledAddress { get; set; }

        public UserFunctionObjectCompiledType CompiledType { get; set; }
    }
}
