using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using Xunit;

namespace CodeGeneratorService.Tests
{
    public class ConversionRuleTests
    {
        // btnCode 0 OK/Cancel (Cancel in the job tests), 1 Yes/No, 2 Retry/Cancel, 3 OK; dialog ids IDOK 1, IDCANCEL 2,
        // IDRETRY 4, IDYES 6, IDNO 7
        [Theory]
        [InlineData(QuestionResponses.Yes, 0, 1)]
        [InlineData(QuestionResponses.Yes, 1, 6)]
        [InlineData(QuestionResponses.No, 1, 7)]
        [InlineData(QuestionResponses.Yes, 2, 4)]
        [InlineData(QuestionResponses.No, 2, 2)]
        [InlineData(QuestionResponses.Yes, 3, 1)]
        [InlineData(QuestionResponses.No, 3, 0)]
        public void AnswerBecomesTheDialogIdOfItsButtons(QuestionResponses answer, int btnCode, int dialogId)
        {
            Assert.Equal(dialogId, ConversionHelper.QuestionResponseToInt(answer, btnCode));
        }

        [Theory]
        [InlineData(0, QuestionResponses.OkCancel)]
        [InlineData(1, QuestionResponses.YesNo)]
        [InlineData(2, QuestionResponses.YesNo)]
        [InlineData(3, QuestionResponses.Yes)]
        [InlineData(9, QuestionResponses.None)]
        public void ButtonCodeBecomesTheButtonsAsked(int btnCode, QuestionResponses buttons)
        {
            Assert.Equal(buttons, ConversionHelper.IntToQuestionResponse(btnCode));
        }

        [Fact]
        public void PlcStatesKeepTheirMeaningAndNotGeneratedIsRefused()
        {
            foreach (var state in Enum.GetValues(typeof(SwCompilerPlcState)).Cast<SwCompilerPlcState>().Skip(1))
            {
                var expected = state == SwCompilerPlcState.WaitingForWakeup ? "WakingUp" : state.ToString();
                Assert.Equal(expected, ConversionHelper.SwCompilerPlcStateToPlcStates(state).ToString());
            }

            Assert.Throws<ArgumentOutOfRangeException>(() => ConversionHelper.SwCompilerPlcStateToPlcStates(SwCompilerPlcState.PLCSTATE_GENERATED));
        }

        [Fact]
        public void TimerTypesBasesAndInputTriggersKeepTheirMeaning()
        {
            foreach (var type in Enum.GetValues(typeof(TimerTypeEnum)).Cast<TimerTypeEnum>())
            {
                Assert.Equal(type.ToString(), type.TimerTypeEnumToSwCompilerTimerType().ToString());
            }

            foreach (var timeBase in Enum.GetValues(typeof(TimerTimeBaseEnum)).Cast<TimerTimeBaseEnum>())
            {
                Assert.Equal(timeBase.ToString(), timeBase.TimerTimeBaseEnumToSwCompilerTimerTimeBase().ToString());
            }

            foreach (var trigger in Enum.GetValues(typeof(TriggerEventTypeEnum)).Cast<TriggerEventTypeEnum>())
            {
                Assert.Equal(trigger.ToString(), trigger.TriggerEventTypeEnumToSwCompilerBaseDigitalInputTrigger().ToString());
            }
        }

        [Theory]
        [InlineData(false, false, SwCompilerHighSpeedCounterReflexOutput.HscRefNone)]
        [InlineData(true, false, SwCompilerHighSpeedCounterReflexOutput.HscRef1)]
        [InlineData(false, true, SwCompilerHighSpeedCounterReflexOutput.HscRef2)]
        [InlineData(true, true, SwCompilerHighSpeedCounterReflexOutput.HscRef1Ref2)]
        public void HscReflexOutputsAreTheBitsOfTheOutputsSetForEachZone(bool first, bool second, SwCompilerHighSpeedCounterReflexOutput expected)
        {
            var outputs = new HighSpeedCounter().ReflexOutputs;
            outputs[0].LessThanS0 = outputs[1].GreaterOrEqualThanS0 = outputs[0].GreaterOrEqualThanS1 = first;
            outputs[1].LessThanS0 = outputs[0].GreaterOrEqualThanS0 = outputs[1].GreaterOrEqualThanS1 = second;
            var swapped = expected == SwCompilerHighSpeedCounterReflexOutput.HscRef1 ? SwCompilerHighSpeedCounterReflexOutput.HscRef2
                : expected == SwCompilerHighSpeedCounterReflexOutput.HscRef2 ? SwCompilerHighSpeedCounterReflexOutput.HscRef1 : expected;

            Assert.Equal(expected, ConversionHelper.HscLessThanS0ToSwCompilerHighSpeedCounterReflexOutput(outputs));
            Assert.Equal(swapped, ConversionHelper.HscGreaterOrEqualThanS0ToSwCompilerHighSpeedCounterReflexOutput(outputs));
            Assert.Equal(expected, ConversionHelper.HscGreaterOrEqualThanS1ToSwCompilerHighSpeedCounterReflexOutput(outputs));
        }

        [Theory]
        [InlineData(0, SwCompilerModifOnlineMode.SwOnlineModificationNone)]
        [InlineData(1, SwCompilerModifOnlineMode.SwOnlineModificationC0)]
        [InlineData(2, SwCompilerModifOnlineMode.SwOnlineModificationC1)]
        [InlineData(3, SwCompilerModifOnlineMode.SwOnlineModificationC2)]
        [InlineData(4, SwCompilerModifOnlineMode.SwOnlineModificationC3)]
        public void OnlineModificationProgressSelectsTheMode(int progress, SwCompilerModifOnlineMode mode)
        {
            Assert.Equal(mode, ConversionHelper.OnlineModifProgressToSwCompilerModifOnlineMode(progress));
        }

        [Fact]
        public void BcdHasOneNibblePerDecimalDigitUpTo9999()
        {
            Assert.Equal(0x9407, ConversionHelper.ToBcd(9407));
            Assert.Equal(8056, ConversionHelper.Bcd2Int(0x8056));
            Assert.Throws<ArgumentOutOfRangeException>(() => ConversionHelper.ToBcd(10000));
            Assert.Throws<ArgumentOutOfRangeException>(() => ConversionHelper.ToBcd(-1));
        }

        [Fact]
        public void CatalogVersionIsUnpackedOneBytePerPartAndZeroMeansLevel1()
        {
            Host.RegisterServices();
            Assert.Equal(new Version(1, 18, 3, 4), ConversionHelper.UintToCatalogVersion(0x01120304u));
            Assert.Equal(new ManagementLevelService().GetCatalogVersionFromMntLevel(ManagementLevel.Level1), ConversionHelper.UintToCatalogVersion(0));
        }

        [Theory]
        [InlineData(0, ManagementLevel.Level1)]
        [InlineData(12, ManagementLevel.Level12)]
        [InlineData(19, ManagementLevel.NoManagementLevel)]
        public void CompatibilityFlagBecomesTheManagementLevel(ushort flag, ManagementLevel level)
        {
            Host.RegisterServices();
            Assert.Equal(level, ConversionHelper.ConvertToManagementLevel(flag));
        }

        [Theory]
        [InlineData(48, FamilyType.M221)]
        [InlineData(50, FamilyType.Xintu)]
        [InlineData(7, FamilyType.NONE)]
        public void FamilyNumberBecomesTheFamilyTheCatalogueActivates(int number, FamilyType family)
        {
            Assert.Equal(family, ConversionHelper.IntToFamilyTypeConverter(number));
        }

        [Fact]
        public void ReadValuesKeepTheFirstOfEachAddressWithAValue()
        {
            var values = ConversionHelper.StringArrayToObjectValues(new[] { "%MW0;12", "%MW1;5;FORCE", "%MW0;99", ";3", "%MW2;", "%MW3" });

            Assert.Equal(new[] { "%MW0=12", "%MW1=5;FORCE" }, values.Select(v => v.Key + "=" + v.Value));
            Assert.Throws<ArgumentOutOfRangeException>(() => ConversionHelper.StringArrayToObjectValues(null));
        }

        [Fact]
        public void InputMasksHaveOneBitPerInputCountedFromTheRangeStart()
        {
            var inputs = Enumerable.Range(0, 34).Select(i => new DiscretInput { Filtering = Filterings.NormalFiltering }).ToList();
            inputs[1].Filtering = inputs[33].Filtering = Filterings.RapidFiltering;
            inputs[2].Latched = inputs[5].Latched = true;

            Assert.Equal(0x2u, ConversionHelper.Create3MsMask(inputs, 0, 31));
            Assert.Equal(0x2u, ConversionHelper.Create3MsMask(inputs, 32, 47));
            Assert.Equal(0xFFFFFFFDu, ConversionHelper.Create12MsMask(inputs, 0, 31));
            Assert.Equal(0x1u, ConversionHelper.Create12MsMask(inputs, 32, 47));
            Assert.Equal(0x24u, ConversionHelper.CreateDigitalInputLatchMask(inputs));
        }

        [Fact]
        public void RealIsSentAsTheBitsOfItsSingle()
        {
            Assert.Equal(0x3FC00000u, ConversionHelper.ToUint(1.5));
            Assert.Equal(ConversionHelper.ToUint(-2.25f), ConversionHelper.ToUint(-2.25));
        }

        [Fact]
        public void OutputFallbackMasksHaveOneBitPerOutputSetToOne()
        {
            var outputs = Enumerable.Range(0, 18).Select(i => new DiscretOutput { FallbackValue = i == 0 || i == 15 || i == 17 }).ToList();

            Assert.Equal(0x8001, ConversionHelper.CreateDigitalOutputsFallbackMask(outputs, 0, 15));
            Assert.Equal(0x2, ConversionHelper.CreateDigitalOutputsFallbackMask(outputs, 16, 31));
            Assert.Equal(0x28001u, ConversionHelper.CreateDigitalExpansionOutputsFallbackMask(outputs));
        }
    }

    public class VersionAndSmsRuleTests
    {
        [Theory]
        [InlineData("1.2.3.4", "1.2.3.4")]
        [InlineData("1.x.3.4", "1.0.3.4")]
        public void FirmwareVersionTextIsReadPartByPart(string text, string version)
        {
            Assert.Equal(version, new CpuFirmwareVersion(text).ToString());
        }

        [Fact]
        public void EmptyFirmwareVersionIsUnknownAndEqualsOnlyUnknown()
        {
            var unknown = new CpuFirmwareVersion(string.Empty);

            Assert.True(unknown.Unknown);
            Assert.Equal(LocalizationResources.Unknown, unknown.ToString());
            Assert.Equal(new CpuFirmwareVersion(), unknown);
            Assert.NotEqual(new CpuFirmwareVersion(0, 0), unknown);
        }

        [Fact]
        public void FirmwareVersionsCompareNumericallyAndAboveNone()
        {
            var older = new CpuFirmwareVersion("1.2.0.0");
            var newer = new CpuFirmwareVersion(1, 10);

            Assert.True(newer > older && older < newer && !(older > newer));
            Assert.True(older > null && !(null > older));
            Assert.True(older > new CpuFirmwareVersion() && !(new CpuFirmwareVersion() > older));
            Assert.Equal(newer, CpuFirmwareVersion.Max(new List<CpuFirmwareVersion> { new CpuFirmwareVersion(), newer, older }));
            Assert.True(new CpuFirmwareVersion(1, 0, 7, 0).IsStep1 && !older.IsStep1);
        }

        // GSM 7-bit text: one byte per character, then one zero byte (odd length) or two; otherwise UCS-2 big endian and two
        // zero bytes, encoding 2
        [Theory]
        [InlineData("@$", "00020000", 0)]
        [InlineData("_Ab", "11416200", 0)]
        [InlineData("a\u0416", "006104160000", 2)]
        public void SmsTextIsGsmWhenItCanBeElseUcs2(string text, string bytes, int encoding)
        {
            var content = SmsHelper.ConvertSmsContentToByte(text, out ushort used);

            Assert.Equal(bytes, BitConverter.ToString(content).Replace("-", string.Empty));
            Assert.Equal(encoding, used);
        }
    }
}
