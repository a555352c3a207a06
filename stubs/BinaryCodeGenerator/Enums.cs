// Stand-in for the native compiler wrapper (SwCompilerManager.BinaryCodeGen) and the controller behind it:
// the enums of its interface. A plain stand-in that keeps what it is told and answers from it;
// it opens no port and sends nothing over a network.
namespace JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator
{
    public enum SwStatusMessageErrorLevel { Info = 0, SwMessageProgWarn = 1, PogError = 2, HardError = 3 }

    public enum SwCompilerPlcState { PLCSTATE_GENERATED, Stop, Halt, Run, Undefined, Unknown, Abnormal, Invalid, Incompatible, WaitingForWakeup }

    public enum SwCompilerHighSpeedCounterId { HscPd0 = 0, HscPd1 = 1, HscPd2 = 2, HscPd3 = 3 }

    public enum SwCompilerSectionType { USER_PROGRAM, USER_SL, USER_FN, USER_GRAFCET }

    public enum SwCompilerSectionDisplay { SW_COMPIL_DISPLAY_IL, SW_COMPIL_DISPLAY_GRAFCET }

    public enum SwCompilerModifOnlineMode { SwOnlineModificationNone, SwOnlineModificationC0, SwOnlineModificationC1, SwOnlineModificationC2, SwOnlineModificationC3 }

    public enum SwCompilerTimerTimeBase { TimerBaseTb1Ms, TimerBaseTb10Ms, TimerBaseTb100Ms, TimerBaseTb1S, TimerBaseTb1Min }

    public enum SwCompilerTimerType { TimerTypeTon, TimerTypeTow, TimerTypePul }

    public enum SwCompilerRegisterType { RetainRegister, UnretainRegister }

    public enum SwCompilerPlsPwmType { PlsPwmTypePwm, PlsPwmTypePulse, PlsPwmTypeDoubleWordPulse, PlsPwmTypeFreqGenerator }

    public enum SwCompilerPlsPwmTimeBase { PlsPwmTimeBase20Us, PlsPwmTimeBase1Ms, PlsPwmTimeBase10Ms, PlsPwmTimeBase100Ms }

    public enum SwCompilerHighSpeedCounterType
    {
        HscDisabled, HscAb, HscAb4X, HscPulseAB, HscCwCcw, HscNonRetriggerableSinglePhase, HscCwCcwWithReset, HscCwCcwWithEnable,
        HscAbWithEnable, HscNonQuadratureWithDirection, HscNonQuadratureWithDirectionAndReset, HscNonQuadratureWithEnable,
        HscGrayCode, HscRetriggerableSinglePhase, HscSyncDir
    }

    public enum SwCompilerHighSpeedCounterReflexOutput { HscRefNone, HscRef1, HscRef2, HscRef1Ref2 }

    public enum SwCompilerHighSpeedCounterTrigger { HscTriggerDisabled, HscTriggerRisingEdge, HscTriggerFallingEdge, HscTriggerBothEdges }

    public enum SwCompilerHighSpeedCounterTimeWindow { HscTimeWindow500Khz, HscTimeWindow5Khz }

    public enum SwCompilerBaseDigitalInputTrigger { None, RisingEdge, FallingEdge, BothEdge }

    public enum SwCompilerFastCounterType { FcNonCounting, FcCounting, FcExpandedCounting, FcDoubleWordCounting, FcDoubleWordExpandedCounting }

    public enum SwCompilerEthernetIpConfiguration { EthernetIpBootP, EthernetIpDhcp, EthernetIpFied }

    public enum SwCompilerRunMode { Persist, Cold, Warm, Halt }

    public enum SwCompilerPidOperationMode { Manual, Auto, Hand, Program }

    public enum SwCompilerPidOutputAction { Reverse, Direct, Neutral }

    public enum SwCompilerPidOutputLimit { Unlimited, Limited, NonInvertedLimit }

    public enum SwCompilerPidOutputManualMode { Unchanged, Predefined, Incremental }

    public enum SwCompilerPidCorrectorDynamic { Slow, Medium, Fast, Iso }

    public enum SwCompilerLevelManagement
    {
        Level1 = 1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9,
        Level10, Level11, Level12, Level13, Level14, Level15, Level16, Level17, Level18
    }

    public enum SwCompilerSerialLinePort { SL1, SL2 }

    public enum SwCompilerMemoryManagement_DestSourceType { FILE_PATH, FOLDER_PATH }

    public enum SwCompilerObjectsType { MEM_WORDS, CST_WORDS, BIT_WORDS, TMS, CPT, REGCS, DRMS, SBRS, STEPS, FCS, SCRPTS, HCS, PTO_CHAN }

    public enum SwCompilerConstantType { ConstantWord }

    public enum SwCompilerCounterType { Retentive }
}
