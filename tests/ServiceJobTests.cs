using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Xunit;

namespace CodeGeneratorService.Tests
{
    /// <summary>The jobs on the project, the compiler and the connection, each through CreateInstance and its Begin/End methods.</summary>
    public class ServiceJobTests
    {
        [Fact]
        public void StartAndStopTheService()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            var service = TestHost.Create(project);
            service.Open(project);
            service.Connect(project);
            service.Dispose(); // disconnects, closes the compiler project, stops the worker
            Assert.False(service.EndIsPlcConnected(service.BeginIsPlcConnected(null, null).Wait()).Success);
            using (var next = TestHost.Create(project))
            {
                Assert.False((bool)next.EndIsPlcConnected(next.BeginIsPlcConnected(null, null).Wait()).Result);
                Assert.Null(next.Lines(1));
            }
        }

        [Fact]
        public void LoadAProjectIntoTheCompiler()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "RISING", "ST %Q0.0" });
            var fast = TestHost.Pou("LD %I0.1", "ST %Q0.1");
            var subroutine = new Subroutine { Number = 2 };
            subroutine.RungEntities.Add(new RungEntity());
            project.SoftwareConfiguration.FastPous.Add(fast);
            project.SoftwareConfiguration.Subroutines.Add(subroutine);
            var step = new GrafcetNodeStep { Number = 4 };
            step.RungEntities.AddRange(TestHost.Pou("ST %M1").RungEntities);
            var grafcet = new GrafcetPou();
            grafcet.Steps.Add(step);
            grafcet.Steps.Add(new GrafcetNodeStep { Number = 5 });
            var other = TestHost.Project();
            other.SoftwareConfiguration.MastPous.Add(grafcet);
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.Equal(new ProgramOrganizationUnits[] { project.SoftwareConfiguration.MastPous[0], fast, subroutine }, service.PouSectionsOrdering);
                Assert.Same(subroutine, service.IlLadderSections[subroutine.Id]);
                Assert.Equal(new[] { "LD %I0.0", "RISING0", "ST %Q0.0", "END" }, service.Lines(1));
                Assert.Equal(new[] { "LD" }, service.Lines(3)); // an empty rung gets the default instruction

                int progress = 0; // a reload starts afresh from section 1
                Assert.True(service.EndSetCodeIl(service.BeginSetCodeIl(other, (s, e) => progress = e.ProgressPercentage, null, null).Wait()).Success);
                Assert.Equal(100, progress);
                Assert.Same(step, service.GrafcetStepSections[step.Id]);
                Assert.Equal(new[] { "ST %M1" }, service.Lines(1));
                Assert.Null(service.Lines(3));
                Assert.Equal(new[] { "SECTION='1' DISPLAY='Grafcet' GRAFCETNUMBER='4'", "      ST %M1", "END SECTION", "", "SECTION='2' DISPLAY='Grafcet' GRAFCETNUMBER='5'", "END SECTION", "" },
                    CodeGeneratorHelper.DownloadedIlCode.IlLines); // one logged section per step
            }
        }

        [Fact]
        public void CompileAndReadTheMessages()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" }, new[] { "LD %I0.1", "ST %Q0.0", " " });
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.False(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, null).Wait()).Success);
                var messages = service.EndGetCompilationMessages(service.BeginGetCompilationMessages(null, null).Wait());
                Assert.False(messages.Success);
                var warning = messages.CompilationErrors.Single(e => e.Level == ErrorLevel.ProgWarn);
                Assert.Equal(new object[] { 2, 2, "The coil %Q0.0 is written several times." }, new object[] { warning.PouIndex, warning.Line, warning.Message });
                var error = messages.CompilationErrors.Single(e => e.Level == ErrorLevel.ProgError);
                Assert.Equal(new object[] { 2, 3, "Empty instruction at line 3 of section 2." }, new object[] { error.PouIndex, error.Line, error.Message });
            }
        }

        [Fact]
        public void EditProgramLines()
        {
            var pou = TestHost.Pou("LD %I0.0", "ST %Q0.0", "RISING", "ST %Q0.1");
            var project = TestHost.Project();
            project.SoftwareConfiguration.MastPous.Add(pou);
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                string edge = pou.RungEntities[0].InstructionLines[2].Id.ToString(); // the editor sends an edge line as its id
                Assert.True(service.EndInsertLine(service.BeginInsertLine(pou, 1, 1, edge, 0, 4, true, null, null).Wait()).Success);
                Assert.True(service.EndReplaceLine(service.BeginReplaceLine(pou, 1, 0, "LDN %I0.1", true, null, null).Wait()).Success);
                Assert.True(service.EndDeleteLine(service.BeginDeleteLine(1, 2, 0, true, null, null).Wait()).Success);
                Assert.True(service.EndDeleteLines(service.BeginDeleteLines(1, 2, 3, 0, true, null, null).Wait()).Success);
                Assert.Equal(new[] { "LDN %I0.1", "RISING0" }, service.Lines(1));

                var missing = service.EndReplaceLine(service.BeginReplaceLine(pou, 1, 5, "LD %I0.0", true, null, null).Wait());
                Assert.False(missing.Success);
                Assert.Equal("Line 6 does not exist in section 1.", missing.ExecutionMessages.Single().Message);
            }
        }

        [Fact]
        public void NewSaveAndCloseTheCompilerProject()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.Equal(new[] { "LD %I0.0", "ST %Q0.0" }, service.Lines(1));
                Assert.True(service.EndCloseCurrentProject(service.BeginCloseCurrentProject(null, null).Wait()).Success);
                Assert.Empty(service.Saved().Elements());
                Assert.True(service.EndCreateNewProject(service.BeginCreateNewProject(null, null).Wait()).Success);
                Assert.Equal(new[] { "TM221CE16R", "221" }, service.Config("DefaultPlc"));

                string notAFolder = System.IO.Path.GetTempFileName();
                Assert.False(service.EndSaveProject(service.BeginSaveProject(System.IO.Path.Combine(notAFolder, "project.xml"), null, null).Wait()).Success);
            }
        }

        [Fact]
        public void ConnectionSettingsConnectAndDisconnect()
        {
            var project = TestHost.Project();
            using (var service = TestHost.Create(project))
            {
                Assert.True(service.EndSetSerialConnection(service.BeginSetSerialConnection(project, "COM1", "1", "19200", "8", "Even", "1", "1000", "10", "", "", "", false, true, null, null, null).Wait()).Success);
                Assert.True(service.EndSetUsbConnection(service.BeginSetUsbConnection(project, "USB0", "1000", "1", null, null, null).Wait()).Success);
                service.Connect(project);
                Assert.True((bool)service.EndIsPlcConnected(service.BeginIsPlcConnected(null, null).Wait()).Result);
                Assert.True(service.EndDisconnectFromPlc(service.BeginDisconnectFromPlc(false, null, null).Wait()).Success);
                Assert.False((bool)service.EndIsPlcConnected(service.BeginIsPlcConnected(null, null).Wait()).Result);

                var run = service.EndRunPlc(service.BeginRunPlc(null, null).Wait());
                Assert.False(run.Success);
                Assert.Equal("The controller is not connected.", run.ExecutionMessages.Single().Message);
            }
        }

        [Fact]
        public void ControlThePlc()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndRunPlc(service.BeginRunPlc(null, null).Wait()).Success);
                Assert.Equal(PlcStates.Run, service.EndGetPlcState(service.BeginGetPlcState(null, null).Wait()).Result);
                Assert.True(service.EndStopPlc(service.BeginStopPlc(null, null).Wait()).Success);
                Assert.Equal(PlcStates.Stop, service.EndGetPlcState(service.BeginGetPlcState(null, null).Wait()).Result);

                Assert.True(service.EndSetRtcTime(service.BeginSetRtcTime("30", "1245", "0612", "2025", null, null).Wait()).Success);
                Assert.Equal(new[] { "30", "2025" }, service.Memories("%SW50", "%SW53").Values);
                Assert.True(service.EndInitializePlc(service.BeginInitializePlc(false, null, null).Wait()).Success);
                Assert.Equal(new[] { "0", "0" }, service.Memories("%SW50", "%SW53").Values);
            }
        }

        [Fact]
        public void TransferApplicationAndMetadata()
        {
            byte[] first = System.Text.Encoding.UTF8.GetBytes("<Project Name=\"A\" />"), second = System.Text.Encoding.UTF8.GetBytes("<Project Name=\"B\" />");
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            project.IncludeMetadata = true;
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, first, null, null, null).Wait()).Success);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.True(service.EndIsLocalAppEqualPlcAppAction(service.BeginIsLocalAppEqualPlcAppAction(null, null).Wait()).Success);
                Assert.True((bool)service.EndGetPlcSynchronizationWithMetadata(service.BeginGetPlcSynchronizationWithMetadata(first, null, null).Wait()).Result);

                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, second, null, null, null).Wait()).Success);
                Assert.True(service.EndPcToPlcTransfertMetadata(service.BeginPcToPlcTransfertMetadata(second, null, null, null).Wait()).Success);
                Assert.False((bool)service.EndGetPlcSynchronizationWithMetadata(service.BeginGetPlcSynchronizationWithMetadata(first, null, null).Wait()).Result);
                Assert.True(service.EndSetMetadataDesynchroWithApp(service.BeginSetMetadataDesynchroWithApp(true, null, null).Wait()).Success);
                Assert.True((bool)service.EndGetMetadataDesynchroWithApp(service.BeginGetMetadataDesynchroWithApp(null, null).Wait()).Result);
                Assert.True(service.EndSetMetadataDesynchroWithApp(service.BeginSetMetadataDesynchroWithApp(false, null, null).Wait()).Success);

                service.Open(TestHost.Project(new[] { "LD %I0.5" }));
                Assert.False(service.EndIsLocalAppEqualPlcAppAction(service.BeginIsLocalAppEqualPlcAppAction(null, null).Wait()).Success);
                var upload = service.EndPlcToPcTransfert(service.BeginPlcToPcTransfert(ManagementLevel.Level18, null, null).Wait());
                Assert.Equal("B", (string)((System.Xml.Linq.XDocument)upload.Result).Root.Attribute("Name"));
                Assert.Equal(new[] { "LD %I0.0", "ST %Q0.0" }, service.Lines(1));
            }
        }

        [Fact]
        public void WatchAndWriteObjectsOnline()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndSetScanList(service.BeginSetScanList(new[] { "%I0.3" }, new[] { "%MW10" }, null, null).Wait()).Success);
                Assert.True(service.EndAddObjectToScanList(service.BeginAddObjectToScanList("%MW11", false, null, null).Wait()).Success);
                int progress = 0;
                var objects = new Dictionary<string, string> { { "%MW10", "42" }, { "%MW11", "-7" } };
                Assert.True(service.EndWriteObjectsOnline(service.BeginWriteObjectsOnline(objects, (s, e) => progress = e.ProgressPercentage, null, null).Wait()).Success);
                Assert.Equal(100, progress);
                Assert.True(service.EndWriteObjectOnline(service.BeginWriteObjectOnline("%I0.3", "1", null, null).Wait()).Success);
                Assert.True(service.EndForceOnlineIo(service.BeginForceOnlineIo(ForceIoEnum.ForceToTrue, "%I0.3", null, null).Wait()).Success);
                var scan = (string[])service.EndUpdateAndReadScanList(service.BeginUpdateAndReadScanList(null, null).Wait()).Result;
                Assert.Equal(new[] { "%I0.3;1;ForceToTrue", "%MW10;42", "%MW11;-7" }, scan);
                Assert.Equal("-7", service.Memories("%MW11")["%MW11"]);

                var unknown = service.EndWriteObjectOnline(service.BeginWriteObjectOnline("%MW", "1", null, null).Wait());
                Assert.False(unknown.Success);
                Assert.Equal("Unknown object address: %MW.", unknown.ExecutionMessages.Single().Message);
            }
        }
    }
}
