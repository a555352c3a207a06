using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace Example
{
    /// <summary>
    /// Drives the code generator service as its host application does: load a small project, compile it,
    /// download it to the controller (the compiler stand-in), run it and watch an object online.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Host.RegisterServices();
            ProjectDescriptor project = BuildProject();
            SoMachineBasicContext.Instance.CurrentProject = project;

            using (IAsyncCodeGeneratorService service = AsyncCodeGeneratorService.CreateInstance(new ConsoleUser(), project))
            {
                Print("Open project", service.EndOpenProject(Wait(service.BeginOpenProject(project, new Version(1, 18, 0, 0), null, null))));
                Print("Set IL code", service.EndSetCodeIl(Wait(service.BeginSetCodeIl(project, null, null, null))));
                Console.WriteLine("  sections: {0} ({1} IL/Ladder POUs)", service.PouSectionsOrdering.Count, service.IlLadderSections.Count);
                Print("Compile", service.EndCompileProject(Wait(service.BeginCompileProject(project, new byte[0], null, null, null))));

                ActionResult messages = service.EndGetCompilationMessages(Wait(service.BeginGetCompilationMessages(null, null)));
                Print("Compilation messages", messages);
                foreach (var error in messages.CompilationErrors)
                {
                    Console.WriteLine("  {0} section {1} line {2}: {3}", error.Level, error.PouIndex, error.Line, error.Message);
                }

                Print("Ethernet connection 127.0.0.1", service.EndSetEthernetConnection(Wait(service.BeginSetEthernetConnection(project, "127.0.0.1", "255", "1000", "3000", null, null, null))));
                Print("Connect", service.EndConnect(Wait(service.BeginConnect(null, null, null))));
                Print("Transfer to the controller", service.EndPcToPlcTransfert(Wait(service.BeginPcToPlcTransfert(project, null, null))));
                Print("Run", service.EndRunPlc(Wait(service.BeginRunPlc(null, null))));
                Print("Controller state", service.EndGetPlcState(Wait(service.BeginGetPlcState(null, null))));
                Print("Scan list %MW10", service.EndSetScanList(Wait(service.BeginSetScanList(new string[0], new[] { "%MW10" }, null, null))));
                Print("Write %MW10 := 42", service.EndWriteObjectOnline(Wait(service.BeginWriteObjectOnline("%MW10", "42", null, null))));
                Print("Read the scan list", service.EndUpdateAndReadScanList(Wait(service.BeginUpdateAndReadScanList(null, null))));
                Print("Stop", service.EndStopPlc(Wait(service.BeginStopPlc(null, null))));
                Print("Controller state", service.EndGetPlcState(Wait(service.BeginGetPlcState(null, null))));
            }

            Console.WriteLine("Service disposed");
            return 0;
        }

        /// <summary>
        /// A TM221 controller with two inputs and two outputs, a timer, a counter and one IL POU.
        /// </summary>
        private static ProjectDescriptor BuildProject()
        {
            var project = new ProjectDescriptor { ManagementLevel = ManagementLevel.Level18 };
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            cpu.Reference = "TM221CE16R";
            cpu.DigitalInputs.Add(new DiscretInput { Index = 0, Address = "%I0.0" });
            cpu.DigitalInputs.Add(new DiscretInput { Index = 1, Address = "%I0.1" });
            cpu.DigitalOutputs.Add(new DiscretOutput { Index = 0, Address = "%Q0.0" });
            cpu.DigitalOutputs.Add(new DiscretOutput { Index = 1, Address = "%Q0.1", FallbackValue = true });

            var software = project.SoftwareConfiguration;
            software.Timers.Add(new TimerTM { Index = 0, Address = "%TM0", Type = TimerTypeEnum.TimerTypeTon, Base = TimerTimeBaseEnum.TimerBaseTb100Ms, Preset = 50 });
            software.Counters.Add(new Counter { Index = 0, Address = "%C0", Preset = 10, Used = true });

            var pou = new IlLadderPou();
            foreach (var rung in new[] { new[] { "LD %I0.0", "ST %Q0.0" }, new[] { "BLK %TM0", "LD %I0.1", "IN", "OUT_BLK", "LD Q", "ST %Q0.1", "END_BLK" } })
            {
                var rungEntity = new RungEntity();
                rungEntity.InstructionLines.AddRange(rung.Select(line => new InstructionLineEntity { InstructionLine = line }));
                pou.RungEntities.Add(rungEntity);
            }

            software.MastPous.Add(pou);
            return project;
        }

        private static IAsyncResult Wait(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return result;
        }

        private static void Print(string step, ActionResult result)
        {
            var values = result.Result is string ? null : result.Result as System.Collections.IEnumerable;
            string text = values != null ? string.Join(", ", values.Cast<object>()) : Convert.ToString(result.Result);
            Console.WriteLine("{0}: {1}{2}", step, result.Success ? "ok" : "failed", string.IsNullOrEmpty(text) ? string.Empty : " -> " + text);
            foreach (var message in result.ExecutionMessages)
            {
                Console.WriteLine("  {0}: {1}", message.Level, message.Message);
            }
        }
    }
}
