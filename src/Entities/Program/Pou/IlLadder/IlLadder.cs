using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>An IL/Ladder section: its rungs.</summary>
    public class IlLadderPou : ProgramOrganizationUnits
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public List<RungEntity> RungEntities { get; } = new List<RungEntity>();
    }

    public class RungEntity
    {
        public List<InstructionLineEntity> InstructionLines { get; } = new List<InstructionLineEntity>();
    }

    /// <summary>A line of IL code of a rung.</summary>
    public class InstructionLineEntity
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string InstructionLine { get; set; }
    }
}
