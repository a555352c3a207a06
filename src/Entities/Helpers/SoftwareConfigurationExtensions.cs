using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    public static class SoftwareConfigurationExtensions
    {
        /// <summary>
        /// Every IL/Ladder section of the program: master and fast task POUs (the steps of a Grafcet POU),
        /// subroutines, user functions and user function blocks.
        /// </summary>
        public static IEnumerable<IlLadderPou> GetAllIlLadderPous(this SoftwareConfiguration software)
        {
            return software.MastPous.Concat(software.FastPous).Concat(software.Subroutines)
                .Concat(software.UserFunctionPous).Concat(software.UserFunctionBlockPous)
                .SelectMany(pou => pou is GrafcetPou grafcet ? (IEnumerable<IlLadderPou>)grafcet.Steps : new[] { pou as IlLadderPou })
                .Where(pou => pou != null);
        }
    }
}
