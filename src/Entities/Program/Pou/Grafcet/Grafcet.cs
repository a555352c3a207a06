using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>A Grafcet POU: each step's actions are an IL/Ladder section.</summary>
    public class GrafcetPou : ProgramOrganizationUnits
    {
        public List<GrafcetNodeStep> Steps { get; } = new List<GrafcetNodeStep>();
    }

    /// <summary>A step %Xn of a Grafcet POU and the rungs of its actions.</summary>
    public class GrafcetNodeStep : IlLadderPou
    {
        public ushort Number { get; set; }
    }
}
