using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Example;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace CodeGeneratorService.Tests
{
    /// <summary>The jobs on the controller, its protection, buffers and files, each through CreateInstance and its Begin/End methods.</summary>
    public class ControllerJobTests
    {
        [Fact]
        public void ChangeTheConfigurationOnline()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            project.SoftwareConfiguration.Timers.Add(new TimerTM { Index = 0, Address = "%TM0", Type = TimerTypeEnum.TimerTypeTon, Base = TimerTimeBaseEnum.TimerBaseTb100Ms, Preset = 50 });
            var changed = new TimerTM { Index = 0, Address = "%TM0", Type = TimerTypeEnum.TimerTypeTon, Base = TimerTimeBaseEnum.TimerBaseTb100Ms, Preset = 77 };
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.Equal("50", service.Config("Timer.0")[2]);
                Assert.True(service.EndSetConfigurationOnline(service.BeginSetOnlineConfiguration(project, new BasePlcObject[] { changed }, null, null).Wait()).Success);
                Assert.Equal("77", service.Config("Timer.0")[2]);
            }
        }

        [Fact]
        public void ProtectionAndPasswords()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            var protection = project.GlobalProperties.ApplicationProtection;
            protection.Active = protection.DownloadActive = true;
            protection.Password = Convert.ToBase64String(Encoding.UTF8.GetBytes("secret"));
            protection.DownloadPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes("load"));
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.Equal(Tuple.Create(true, true), service.EndGetPlcAppProtection(service.BeginGetPlcAppProtection(null, null).Wait()).Result);
                Assert.Equal("load", service.EndGetPlcAppPassword(service.BeginGetPlcAppPassword(PasswordType.Download, null, null).Wait()).Result);
                Assert.True((bool)service.EndVerifyPlcApplicationPassword(service.BeginVerifyPlcApplicationPassword(PasswordType.Application, "secret", null, null).Wait()).Result);
                var wrong = service.EndVerifyPlcApplicationPassword(service.BeginVerifyPlcApplicationPassword(PasswordType.Application, "Secret", null, null).Wait());
                Assert.False(wrong.Success);
                Assert.Equal("The password is wrong.", wrong.ExecutionMessages.Single().Message);

                Assert.True(service.EndSetAppProtection(service.BeginSetAppProtection(false, true, null, null).Wait()).Success);
                Assert.True(service.EndSetPassword(service.BeginSetPassword(false, string.Empty, true, "other", null, null).Wait()).Success);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.Equal(Tuple.Create(false, true), service.EndGetPlcAppProtection(service.BeginGetPlcAppProtection(null, null).Wait()).Result);
                Assert.Equal("other", service.EndGetPlcAppPassword(service.BeginGetPlcAppPassword(PasswordType.Download, null, null).Wait()).Result);
            }
        }

        [Fact]
        public void ReadControllerInformation()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0", "ST %Q0.1" });
            project.SoftwareConfiguration.InstListBufferSize = 300;
            project.SoftwareConfiguration.ProgramBufferSize = 700;
            project.HardwareConfiguration.Plc.Extensions.Add(new ModuleExtensionObject { Reference = "TM3DI8", Index = 0 });
            project.HardwareConfiguration.Plc.Extensions.Add(new ModuleExtensionObject { Reference = "TM3XTRA1", Index = 1, IsExpander = true });
            project.HardwareConfiguration.Plc.Extensions.Add(new ModuleExtensionObject { Reference = "TM3DQ8R", Index = 2 });
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, null).Wait()).Success);
                Assert.Equal(1, service.EndGetExpanderIndex(service.BeginGetExpanderIndex(null, null).Wait()).Result);
                var sizes = (BuffersSizes)service.EndGetBuffersSizes(service.BeginGetBuffersSizes(null, null).Wait()).Result;
                Assert.Equal(new[] { 300, 700 }, new[] { sizes.InstListBufferSize, sizes.ProgramBufferSize });
                var lines = (uint[])service.EndGetProgramLineInfo(service.BeginGetProgramLineInfo(null, null).Wait()).Result;
                Assert.Equal(3u, lines[1] - lines[0]);
                Assert.Equal(12u, ((ApplicationMemoryUsages)service.EndGetAppMemUsage(service.BeginGetAppMemUsage(null, null).Wait()).Result).SizeExtMastUserLogic);

                service.Connect(project);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                var devices = (List<DeviceInfo>)service.EndGetConnectedDevices(service.BeginGetConnectedDevices(ManagementLevel.Level18, null, null).Wait()).Result;
                Assert.Equal(new ushort[] { 15, 15, 221 }, devices.Take(3).Select(d => d.HardwareId));
                Assert.Equal(6, devices.Count);
                Assert.True((bool)service.EndGetPlcAppCompatibility(service.BeginGetPlcAppCompatibility(null, null).Wait()).Result);

                Assert.True(service.EndDisconnectFromPlc(service.BeginDisconnectFromPlc(false, null, null).Wait()).Success);
                var offline = service.EndGetFirmwareVersion(service.BeginGetFirmwareVersion(null, null).Wait());
                Assert.False(offline.Success);
                Assert.Equal("The controller is not connected.", offline.ExecutionMessages.Single().Message);
            }
        }

        [Fact]
        public void ReadConfigurationBuffers()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            var sms = new SendRecvSMS { Index = 0, Address = "%SMS0" };
            sms.PhoneNumbers.Add(new SmsItem { Content = "0612345678" });
            sms.Messages.Add(new SmsItem { Content = "Pump on" });
            sms.Commands.Add(new SmsItem { Content = "START" });
            project.SoftwareConfiguration.FunctionBlocks.Add(sms);
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, null).Wait()).Success);
                var conf = (List<List<string>>)service.EndGetSmsConf(service.BeginGetSmsConf(null, null).Wait()).Result;
                Assert.Equal(new[] { "0612345678", "Pump on", "START" }, conf.SelectMany(table => table));
                Assert.False(service.EndGetSpecialConfBufferForAnalogModule(service.BeginGetSpecialConfBufferForAnalogModule(1, null, null).Wait()).Success);
            }
        }

        [Fact]
        public void GenerateTheBinaryTheParserOutputAndTheSimulatorFile()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.7" });
            string folder = TestHost.Folder(), binary = Path.Combine(folder, "Application.bin"), simulator = Path.Combine(folder, "simulator.txt");
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, null).Wait()).Success);
                Assert.True(service.EndGenerateBinaryFile(service.BeginGenerateBinaryFile(folder, null, null).Wait()).Success);
                Assert.Contains("ST %Q0.7", File.ReadAllText(binary));
                Assert.True(service.EndLaunchBinaryParser(service.BeginLaunchBinaryParser(binary, "TM221CE16R", "parsed.txt", folder, false, null, null).Wait()).Success);
                Assert.StartsWith("# CPU TM221CE16R", File.ReadAllText(Path.Combine(folder, "parsed.txt")));
                Assert.True(service.EndGenerateSimulatorExchangeFile(service.BeginGenerateSimulatorExchangeFile(simulator, null, null, null).Wait()).Success);
                Assert.Contains("ST %Q0.7", File.ReadAllText(simulator));

                string missing = Path.Combine(folder, "none.bin");
                var parse = service.EndLaunchBinaryParser(service.BeginLaunchBinaryParser(missing, "TM221CE16R", "none.txt", folder, false, null, null).Wait());
                Assert.Equal("The file " + missing + " cannot be read.", parse.ExecutionMessages.Single().Message);
            }
        }

        [Fact]
        public void BackUpRestoreEraseAndImageTheController()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.6" });
            string folder = TestHost.Folder(), image = Path.Combine(folder, "image.txt");
            using (var service = TestHost.Create(project))
            {
                service.Open(project);
                service.Connect(project);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.True(service.EndWriteObjectOnline(service.BeginWriteObjectOnline("%MW20", "5", null, null).Wait()).Success);
                Assert.True(service.EndBackUpPlc(service.BeginBackUpPlc(null, null).Wait()).Success);
                Assert.True(service.EndBackupFromController(service.BeginBackupFromController(LocationFileTypeEnum.BackupFolder, 0, folder, null, null, null).Wait()).Success);
                string file = Path.Combine(folder, "backup.txt");
                Assert.True(service.EndBackupFromController(service.BeginBackupFromController(LocationFileTypeEnum.BackupFile, 0, file, null, null, null).Wait()).Success);
                Assert.True(File.Exists(file));
                Assert.True(service.EndEraseOnController(service.BeginEraseOnController(0, null, null, null).Wait()).Success);
                Assert.False(service.EndIsLocalAppEqualPlcAppAction(service.BeginIsLocalAppEqualPlcAppAction(null, null).Wait()).Success);
                Assert.True(service.EndRestoreToController(service.BeginRestoreToController(LocationFileTypeEnum.BackupFolder, 0, folder, null, null, null).Wait()).Success);
                Assert.True(service.EndIsLocalAppEqualPlcAppAction(service.BeginIsLocalAppEqualPlcAppAction(null, null).Wait()).Success);
                Assert.Equal("5", service.Memories("%MW20")["%MW20"]);

                Assert.True(service.EndCreateControllerImage(service.BeginCreateControllerImage(0, image, null, null, null).Wait()).Success);
                service.Open(TestHost.Project(new[] { "LD %I0.5" }));
                Assert.True(service.EndReadImage(service.BeginReadImage(0, image, null, null, null).Wait()).Success);
                Assert.Equal(new[] { "LD %I0.0", "ST %Q0.6" }, service.Lines(1));

                string missing = Path.Combine(folder, "none.txt");
                var restore = service.EndRestoreToController(service.BeginRestoreToController(LocationFileTypeEnum.BackupFile, 0, missing, null, null, null).Wait());
                Assert.False(restore.Success);
                Assert.Equal("The file " + missing + " cannot be read.", restore.ExecutionMessages.Single().Message);
            }
        }

        [Fact]
        public void ModemCommands()
        {
            var project = TestHost.Project();
            using (var service = TestHost.Create(project))
            {
                Assert.True(service.EndSetModemCommand(service.BeginSetModemCommand("AT&F0E0", null, null).Wait()).Success);
                Assert.Equal(new[] { "AT&F0E0", "7", "0" }, service.Config("ModemCommand.1"));
                Assert.True(service.EndSendModemCommand(service.BeginSendModemCommand("ATZ", null, null).Wait()).Success);
                Assert.False(service.EndSendModemCommand(service.BeginSendModemCommand(string.Empty, null, null).Wait()).Success);
            }
        }

        [Fact]
        public void CatalogVersion()
        {
            var project = TestHost.Project(new[] { "LD %I0.0" });
            project.ManagementLevel = ManagementLevel.Level12;
            using (var service = TestHost.Create(project))
            {
                var levels = (ManagementLevelService)ServiceLocator.Current.GetInstance<IManagementLevelService>();
                levels.Load(ManagementLevel.Level1);
                service.Open(project); // a new compiler project asks for the project's level with the old level 0
                Assert.Equal(ManagementLevel.Level12, levels.CurrentManagementLevel);
                levels.Load(ManagementLevel.Level1);
                Assert.True(service.EndSetCatalogVersion(service.BeginSetCatalogVersion(new Version(1, 17, 2, 3), null, null).Wait()).Success);
                Assert.Equal("17891843", service.Config("CatalogVersion")[0]); // 0x01110203
                Assert.Equal(ManagementLevel.Level12, levels.CurrentManagementLevel);
            }
        }

        [Fact]
        public void AnswerTheCompilerCallbacks()
        {
            var user = new ConsoleUser();
            var project = TestHost.Project(new[] { "LD %I0.0", "ST %Q0.0" });
            var module = new ModuleExtensionObject { Reference = "TM3AM6", Index = 0 };
            foreach (short fallback in new short[] { 1234, -2 })
            {
                module.AnalogOutputs.Add(new AnalogIO { FallbackValue = fallback, Type = new DynamiqueEnumType { Name = "0 - 10 V" }, Scope = new DynamiqueEnumType { Name = "Normal" } });
            }

            project.HardwareConfiguration.Plc.Extensions.Add(module);
            project.HardwareConfiguration.Plc.Cpu.InputRegisters.Add(new FallbackRegister { FallbackValue = 300 });
            using (var service = TestHost.Create(project, user))
            {
                service.Open(project);
                var progress = new List<int>();
                Assert.True(service.EndCompileProject(service.BeginCompileProject(project, new byte[0], null, null, (s, e) => progress.Add(e.ProgressPercentage)).Wait()).Success);
                Assert.Equal(new[] { 0, 50, 100 }, progress);
                Assert.Equal(new byte[] { 0xD2, 0x04, 0xFE, 0xFF }, service.EndGetQFallbackModuleConf(service.BeginGetQFallbackModuleConf(1, null, null).Wait()).Result);
                Assert.Equal(new byte[] { 0x2C, 0x01 }, service.EndGetQFallbackModbusMapping(service.BeginGetQFallbackModbusMapping(null, null).Wait()).Result);

                service.Connect(project);
                Assert.True(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                service.Open(TestHost.Project(new[] { "LD %I0.1" }));
                user.Messages.Clear();
                user.Answer = QuestionResponses.Cancel;
                Assert.False(service.EndPcToPlcTransfert(service.BeginPcToPlcTransfert(project, null, null).Wait()).Success);
                Assert.Equal("The application in the controller will be overwritten. Continue?", user.Messages.Single());
                Assert.False(service.EndIsLocalAppEqualPlcAppAction(service.BeginIsLocalAppEqualPlcAppAction(null, null).Wait()).Success);
            }
        }
    }
}
