using System;
using System.Linq;
using Example;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CodeGeneratorService.Tests
{
    /// <summary>
    /// What every test needs, as the host joins it: the services in the locator, a project, the service.
    /// </summary>
    public static class TestHost
    {
        public static IAsyncCodeGeneratorService Create(ProjectDescriptor project, ConsoleUser user = null)
        {
            Host.RegisterServices();
            SoMachineBasicContext.Instance.CurrentProject = project;
            return AsyncCodeGeneratorService.CreateInstance(user ?? new ConsoleUser(), project);
        }

        /// <summary>
        /// A TM221 project whose master task holds one IL POU per array of lines (one rung each).
        /// </summary>
        public static ProjectDescriptor Project(params string[][] pous)
        {
            var project = new ProjectDescriptor { ManagementLevel = ManagementLevel.Level18 };
            project.HardwareConfiguration.Plc.Cpu.Reference = "TM221CE16R";
            foreach (var lines in pous)
            {
                project.SoftwareConfiguration.MastPous.Add(Pou(lines));
            }

            return project;
        }

        public static IlLadderPou Pou(params string[] lines)
        {
            var rung = new RungEntity();
            rung.InstructionLines.AddRange(lines.Select(line => new InstructionLineEntity { InstructionLine = line }));
            var pou = new IlLadderPou();
            pou.RungEntities.Add(rung);
            return pou;
        }

        public static IAsyncResult Wait(this IAsyncResult result)
        {
            Assert.True(result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)), "the job did not complete");
            return result;
        }
    }
}
