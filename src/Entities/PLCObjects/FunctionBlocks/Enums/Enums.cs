namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    public enum TimerTypeEnum { TimerTypeTon, TimerTypeTow, TimerTypePul }

    public enum TimerTimeBaseEnum { TimerBaseTb1Ms, TimerBaseTb10Ms, TimerBaseTb100Ms, TimerBaseTb1S, TimerBaseTb1Min }

    public enum RegisterTypeEnum { RetainRegister, UnretainRegister }

    public enum PidTypeEnum { None, Manual, Auto, Hand, Program }

    public enum PidCorrectorTypeEnum { Pid, Pi }

    public enum PidActionTypeEnum { Reverse, Direct, Neutral }

    public enum PidGenericTypeEnum { None, Activated, NoInverted }

    public enum PidCorrectorDynamicEnum { Slow, Medium, Fast, Iso }
}
