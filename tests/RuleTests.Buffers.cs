using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using Xunit;

namespace CodeGeneratorService.Tests
{
    /// <summary>
    /// The configuration buffers of expansion modules the compiler callbacks build, and the IO scanner buffers read back.
    /// </summary>
    public class BufferRuleTests
    {
        private static ModuleExtensionObject Module(string reference, int inputs, int outputs)
        {
            var module = new ModuleExtensionObject { Reference = reference, DIOFunctionalMode = DIOFunctionalMode.Simple, HoldupTime = 7 };
            module.DigitalInputs.AddRange(Enumerable.Range(0, inputs).Select(i => new DiscretInput { DILatch = DILatch.HighSpeed }));
            module.DigitalOutputs.AddRange(Enumerable.Range(0, outputs).Select(i => new DiscretOutput()));
            return module;
        }

        private static byte[] Digital(ModuleExtensionObject module, bool maintainOnFallback, out int functionalMode, out int addr)
        {
            var project = TestHost.Project();
            project.SoftwareConfiguration.CpuBehavior.MaintainOnFallback = maintainOnFallback;
            Use(project);
            byte[] buffer = null;
            functionalMode = addr = -1;
            int moduleType = -1;
            AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForDigitalModule(module, ref buffer, ref functionalMode, ref addr, ref moduleType);
            return buffer;
        }

        private static void Use(ProjectDescriptor project)
        {
            Example.Host.RegisterServices();
            SoMachineBasicContext.Instance.CurrentProject = project;
        }

        private static string Hex(byte[] bytes) => bytes == null ? null : BitConverter.ToString(bytes).Replace("-", string.Empty);

        [Theory]
        [InlineData(DILatch.HighSpeed, DIFilterings.NoFiltering, "20")]
        [InlineData(DILatch.PositiveEdge, DIFilterings.Filtering3ms, "53")]
        [InlineData(DILatch.NegativeEdge, DIFilterings.Filtering5ms, "75")]
        [InlineData(DILatch.BothEdges, DIFilterings.Filtering12ms, "81")]
        [InlineData(DILatch.HighSpeed, DIFilterings.Filtering20ms, "22")]
        [InlineData(DILatch.HighSpeed, DIFilterings.SlowFiltering, "24")]
        [InlineData(DILatch.HighSpeed, DIFilterings.VerySlowFiltering, "2C")]
        public void InputModuleHasOneBytePerInputOfLatchAndFilter(DILatch latch, DIFilterings filter, string conf)
        {
            var module = Module("TM3DI8", 2, 0);
            module.DigitalInputs[1].DILatch = latch;
            module.DigitalInputs[1].DIFiltering = filter;

            Assert.Equal("20" + conf, Hex(Digital(module, false, out int mode, out int addr)));
            Assert.Equal(1, mode);
            Assert.Equal(6, addr);
        }

        [Theory]
        [InlineData(false, "07" + "01FF" + "81FF")]
        [InlineData(true, "00" + "0100" + "8100")]
        public void OutputModuleHasHoldupThenAFallbackByteAndMaskPerEightOutputs(bool maintainOnFallback, string conf)
        {
            var module = Module("TM3DQ8R", 0, 16);
            module.DigitalOutputs[0].FallbackValue = module.DigitalOutputs[8].FallbackValue = module.DigitalOutputs[15].FallbackValue = true;

            Assert.Equal(conf, Hex(Digital(module, maintainOnFallback, out int mode, out int addr)));
            Assert.Equal(3, addr);
        }

        [Fact]
        public void MixedModuleHasItsOutputBytesThenItsInputBytesAndDisplayModeNone()
        {
            var module = Module("TM3DM8R", 2, 4);
            module.DigitalOutputs[1].FallbackValue = true;

            Assert.Equal("07" + "02FF" + "2020", Hex(Digital(module, false, out int mode, out int addr)));
            Assert.Equal(3, addr);

            module.DIOFunctionalMode = DIOFunctionalMode.Display;
            Assert.Null(Digital(module, false, out mode, out addr));
            Assert.Equal(0, mode);
            Assert.Equal(-1, addr);
        }

        private static AnalogIO Analog(string type, int typeValue, string scope, int scopeValue, int min, int max)
        {
            return new AnalogIO
            {
                Type = new DynamiqueEnumType { Name = type, Value = typeValue },
                Scope = new DynamiqueEnumType { Name = scope, Value = scopeValue },
                Minimum = min, Maximum = max
            };
        }

        [Fact]
        public void AnalogModuleBufferFollowsTheCatalogueLayoutOfTm3Am6()
        {
            var module = new ModuleExtensionObject { Reference = "TM3AM6" };
            var signed = Analog("-10 - +10 V", 0x10, "Normal", 1, -10000, 10000);
            signed.InputFilter = 5;
            signed.Sampling.Value = 1;
            module.AnalogInputs.Add(signed);
            module.AnalogInputs.Add(Analog("4 - 20 mA", 0x20, "Extended", 7, 4000, 20000));
            module.AnalogInputs.Add(Analog("Not used", 0x40, "Not used", 3, 0, 0));
            module.AnalogInputs.Add(Analog("Not used", 0, "Not used", 0, 0, 0));
            module.AnalogOutputs.Add(Analog("0 - 10 V", 0x30, "Normal", 1, 0, 10000));
            module.AnalogOutputs.Add(Analog("Not used", 0, "Not used", 0, 0, 0));
            byte[] buffer = null;
            int size = 0;
            Use(TestHost.Project());

            AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForSpecialModule(module, ref buffer, ref size);

            // per input: type + scope (the Normal scope for a special one, the scope alone when not used), then the
            // minimums, maximums and filters (2 bytes each) and samplings; per output: type + scope, minimums, maximums
            Assert.Equal(42, size);
            Assert.Equal("11210300" + "F0D8A00F00000000" + "1027204E00000000" + "0500000000000000" + "01000000"
                + "3100" + "00000000" + "10270000", Hex(buffer));
        }

        [Fact]
        public void IoScannerBuffersGiveBackTheDevicesLoaded()
        {
            var project = TestHost.Project();
            var line = new SerialLineEntity { Protocol = Protocol.IoScanner };
            var drive = new SerialLineIoScannerDeviceEntity
            {
                Address = "%DRV1", DeviceTypeId = 1, SlaveAddress = "5", ResponseTime = "10", ResetVariable = "%M7"
            };
            drive.InitRequests.Add(new SerialLineIoScannerInitRequestEntity
            {
                AccessType = IoScannerInitRequestAccessType.WriteMultipleRegisters, Offset = "0x64", Length = 2, InitializationValue = "16,20"
            });
            drive.Channels.Add(new SerialLineIoScannerChannelEntity
            {
                AccessType = IoScannerChannelAccessType.ReadHoldingRegisters, CyclingTime = 20, ReadOffset = "3", ReadLength = 4,
                ErrorHandling = IoScannerChannelErrorHandling.KeepLastValue
            });
            drive.ModulesExtensionObject.Add(Module("TM3DI8", 1, 0));
            var slave = new SerialLineIoScannerDeviceEntity { Address = string.Empty, DeviceId = 1, SlaveAddress = "9" };
            slave.Channels.Add(new SerialLineIoScannerChannelEntity
            {
                AccessType = IoScannerChannelAccessType.WriteMultipleRegisters, Trigger = IoScannerChannelTrigger.RisingEdge, MemoryBit = "%M12",
                WriteOffset = "8", WriteLength = 2
            });
            line.IoScannerEntity.Devices.Add(drive);
            line.IoScannerEntity.Devices.Add(slave);
            project.HardwareConfiguration.Plc.Cpu.SerialLines.Add(line);
            var read = new SerialLineIoScannerEntity();
            read.Devices.Add(new SerialLineIoScannerDeviceEntity());
            read.Devices[0].InitRequests.AddRange(new[] { new SerialLineIoScannerInitRequestEntity(), new SerialLineIoScannerInitRequestEntity() });
            read.Devices[0].Channels.AddRange(new[] { new SerialLineIoScannerChannelEntity(), new SerialLineIoScannerChannelEntity() }); // reused in place
            read.Devices.Add(new SerialLineIoScannerDeviceEntity());

            using (var service = TestHost.Create(project))
            {
                Assert.True(service.EndOpenProject(service.BeginOpenProject(project, new Version(1, 18, 0, 0), null, null).Wait()).Success);
                Assert.True(service.EndGetModbusIoScannerBuffers(service.BeginGetModbusIoScannerBuffers(read, 0, null, null).Wait()).Success);
            }

            var first = read.Devices[0];
            Assert.Equal(new object[] { "%DRV1", 0, "Generic drive", "5", "10", "%M7" },
                new object[] { first.Address, first.DeviceId, first.DeviceTypeName, first.SlaveAddress, first.ResponseTime, first.ResetVariable });
            var request = first.InitRequests[0];
            Assert.Equal(new object[] { 0, IoScannerInitRequestAccessType.WriteMultipleRegisters, "100", (ushort)2, "16,20", false },
                new object[] { request.RequestId, request.AccessType, request.Offset, request.Length, request.InitializationValue, request.CanEditInitRequest });
            var cyclic = first.Channels[0];
            Assert.Equal(new object[] { 0, IoScannerChannelAccessType.ReadHoldingRegisters, IoScannerChannelTrigger.Cyclic, (ushort)20, "3", (ushort)4, IoScannerChannelErrorHandling.KeepLastValue, true },
                new object[] { cyclic.ChannelId, cyclic.AccessType, cyclic.Trigger, cyclic.CyclingTime, cyclic.ReadOffset, cyclic.ReadLength, cyclic.ErrorHandling, cyclic.CanEditChannel });
            var module = first.ModulesExtensionObject.Single();
            Assert.Equal(new object[] { "TM3DI8", "20", false }, new object[] { module.Reference, Hex(module.ConfBuffer), module.IsExpander });

            var second = read.Devices[1];
            Assert.Equal(new object[] { null, 1, "9", null, 0 }, new object[] { second.Address, second.DeviceId, second.SlaveAddress, second.ResetVariable, second.InitRequests.Count });
            var onEdge = second.Channels.Single();
            Assert.Equal(new object[] { IoScannerChannelTrigger.RisingEdge, "%M12", "8", (ushort)2, (ushort)0 },
                new object[] { onEdge.Trigger, onEdge.MemoryBit, onEdge.WriteOffset, onEdge.WriteLength, onEdge.ReadLength });
        }
    }
}
