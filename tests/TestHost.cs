using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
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

        /// <summary>Opens the project in the compiler (catalog 1.18).</summary>
        public static void Open(this IAsyncCodeGeneratorService service, ProjectDescriptor project)
        {
            Assert.True(service.EndOpenProject(service.BeginOpenProject(project, new Version(1, 18, 0, 0), null, null).Wait()).Success);
        }

        /// <summary>Sets an Ethernet connection (only recorded by the stand-in) and connects.</summary>
        public static void Connect(this IAsyncCodeGeneratorService service, ProjectDescriptor project)
        {
            Assert.True(service.EndSetEthernetConnection(service.BeginSetEthernetConnection(project, "127.0.0.1", "255", "1000", "3000", null, null, null).Wait()).Success);
            Assert.True(service.EndConnect(service.BeginConnect(null, null, null).Wait()).Success);
        }

        /// <summary>Sets the memories to read and reads them: address -> value.</summary>
        public static Dictionary<string, string> Memories(this IAsyncCodeGeneratorService service, params string[] addresses)
        {
            Assert.True(service.EndSetReadMemories(service.BeginSetReadMemories(addresses, null, null, null).Wait()).Success);
            return (Dictionary<string, string>)service.EndReadMemories(service.BeginReadMemories(null, null, null).Wait()).Result;
        }

        /// <summary>A new empty temporary folder.</summary>
        public static string Folder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cgs-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>What the compiler holds, read from the project it saves through BeginSaveProject.</summary>
        public static XElement Saved(this IAsyncCodeGeneratorService service)
        {
            string file = Path.Combine(Folder(), "project.xml");
            Assert.True(service.EndSaveProject(service.BeginSaveProject(file, null, null).Wait()).Success);
            return XElement.Load(file);
        }

        /// <summary>The lines the compiler holds in a section (null when it has no such section).</summary>
        public static string[] Lines(this IAsyncCodeGeneratorService service, int section)
        {
            return service.Saved().Elements("Section").Where(s => (int)s.Attribute("Number") == section).Select(s => s.Elements("Line").Select(l => l.Value).ToArray()).SingleOrDefault();
        }

        /// <summary>The values of a configuration entry the compiler holds (null when it has none).</summary>
        public static string[] Config(this IAsyncCodeGeneratorService service, string key)
        {
            return service.Saved().Elements("Config").Where(c => (string)c.Attribute("Key") == key).Select(c => c.Elements("Value").Select(v => v.Value).ToArray()).SingleOrDefault();
        }
    }
}
