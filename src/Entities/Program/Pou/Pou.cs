using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>A program organization unit: an IL/Ladder or a Grafcet section.</summary>
    public abstract class ProgramOrganizationUnits
    {
    }

    /// <summary>A subroutine %SRn.</summary>
    public class Subroutine : IlLadderPou
    {
        public string Name { get; set; }

        public int Number { get; set; }
    }

    /// <summary>A subroutine run by an event (input edge, counter threshold).</summary>
    public class EventPou : Subroutine
    {
    }
}
