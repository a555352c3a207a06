using System.Linq;
using Example;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using Xunit;

namespace CodeGeneratorService.Tests
{
    /// <summary>
    /// The IL instruction translators, run by their manager over the current project as the line jobs do.
    /// </summary>
    public class TranslatorRuleTests
    {
        /// <summary>
        /// The current project: a user function block using %TM0 as a template, drive block %MC_POWER_ATV0, motion task
        /// block %MC_MOTIONTASK_PTO0, SMS block %SMS0 and a bus coupler %DRV2 (device id 5) holding one module.
        /// </summary>
        private static UserFunctionBlockPou Use(ProjectDescriptor project, string driveAddress = "%MC_POWER_ATV0")
        {
            var udfb = new UserFunctionBlockPou();
            udfb.TemplateFunctionBlocks.Add(new TemplateFunctionBlock
            {
                TemplateAddress = "%TM0", Address = "%TMX", RootAddress = "%TM",
                IndexedUserFunctionObject = new UserFunctionObject { CompiledAddress = "%UDFPARAMW0" }
            });
            project.SoftwareConfiguration.UserFunctionBlockPous.Add(udfb);
            var blocks = project.SoftwareConfiguration.FunctionBlocks;
            blocks.Add(new McPowerAtv { Address = driveAddress });
            blocks.Add(new McMotionTaskPto { Address = "%MC_MOTIONTASK_PTO0" });
            blocks.Add(new SendRecvSMS { Address = "%SMS0" });
            var line = new SerialLineEntity { Protocol = Protocol.IoScanner };
            var coupler = new SerialLineIoScannerDeviceEntity { Address = "%DRV2", DeviceId = 5 };
            coupler.ModulesExtensionObject.Add(new ModuleExtensionObject { Reference = "TM3DI8" });
            line.IoScannerEntity.Devices.Add(coupler);
            project.HardwareConfiguration.Plc.Cpu.SerialLines.Add(line);

            Host.RegisterServices();
            SoMachineBasicContext.Instance.CurrentProject = project;
            return udfb;
        }

        [Theory]
        [InlineData("BLK %TM0", "BLK_IND %TM0[%UDFPARAMW0]")]
        [InlineData("BLK %TMX", "BLK_IND %TM0[%UDFPARAMW0]")]
        [InlineData("LD [%MC_POWER_ATV0.Axis := %DRV1]", "LD [%MC_POWER_ATV0.Axis := 1]")]
        [InlineData("AND( [%MC_MOTIONTASK_PTO0.TABLE = %MKF2]", "AND( [%MC_MOTIONTASK_PTO0.TABLE = 2]")]
        [InlineData("LD %IW2.1.3", "LD %IWN5.0.3")]
        [InlineData("ST %QN5.0.1", "ST %Q2.1.1")]
        [InlineData("LD %I3.1.0", "LD %I3.1.0")]
        [InlineData("LD %I0.1", "LD %I0.1")]
        public void EachTranslatorRewritesOnlyItsOwnInstructions(string line, string expected)
        {
            var udfb = Use(TestHost.Project());

            Assert.Equal(expected, IlInstructionTranslatorManager.Instance.Translate(udfb, line));
        }

        [Fact]
        public void TemplateBlockIsOnlyIndexedInsideAUserFunctionBlock()
        {
            Use(TestHost.Project());

            Assert.Equal("BLK %TM0", IlInstructionTranslatorManager.Instance.Translate(new IlLadderPou(), "BLK %TM0"));
        }

        [Fact]
        public void SmsSendInputIsRenamedOnlyBetweenBlkAndEndBlk()
        {
            var pou = Use(TestHost.Project());
            var lines = new[] { "S", "BLK %SMS0", "S", "END_BLK", "S", "BLK %SMS0", "OUT_BLK", "S" };

            var translated = lines.Select(l => IlInstructionTranslatorManager.Instance.Translate(pou, l));

            Assert.Equal(new[] { "S", "BLK %SMS0", "RS", "END_BLK", "S", "BLK %SMS0", "OUT_BLK", "S" }, translated);
        }

        [Fact]
        public void EdgeLinesAreNumberedPerKindInProgramOrderByLineId()
        {
            var project = TestHost.Project(new[] { "LD %I0.0", "RISING", "FALLING" }, new[] { "RISING" });
            Use(project);
            var ids = project.SoftwareConfiguration.MastPous.Cast<IlLadderPou>().SelectMany(p => p.RungEntities[0].InstructionLines)
                .Select(l => l.Id.ToString()).ToList();
            var pou = (IlLadderPou)project.SoftwareConfiguration.MastPous[0];

            Assert.Equal(new[] { "RISING0", "FALLING0", "RISING1" }, ids.Skip(1).Select(id => IlInstructionTranslatorManager.Instance.Translate(pou, id)));
            Assert.Equal(ids[0], IlInstructionTranslatorManager.Instance.Translate(pou, ids[0]));
        }

        [Fact]
        public void TranslatorsAreRebuiltWhenTheProjectChanges()
        {
            var first = Use(TestHost.Project());
            Assert.Equal("[%MC_POWER_ATV0.Axis = 1]", IlInstructionTranslatorManager.Instance.Translate(first, "[%MC_POWER_ATV0.Axis = %DRV1]"));

            var second = Use(TestHost.Project(), "%MC_POWER_ATV7");

            Assert.Equal("[%MC_POWER_ATV0.Axis = %DRV1]", IlInstructionTranslatorManager.Instance.Translate(second, "[%MC_POWER_ATV0.Axis = %DRV1]"));
            Assert.Equal("[%MC_POWER_ATV7.Axis = 1]", IlInstructionTranslatorManager.Instance.Translate(second, "[%MC_POWER_ATV7.Axis = %DRV1]"));
        }
    }
}
