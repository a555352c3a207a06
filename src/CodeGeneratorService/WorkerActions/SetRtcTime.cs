namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetRtcTime : WorkerActionBase
    {
        private readonly string _seconds;
        private readonly string _hoursMinutes;
        private readonly string _monthDays;
        private readonly string _centuryYears;

        public SetRtcTime(string seconds, string hoursMinutes, string monthDays, string centuryYears, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _seconds = seconds;
            _hoursMinutes = hoursMinutes;
            _monthDays = monthDays;
            _centuryYears = centuryYears;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetRtcTime(_seconds, _hoursMinutes, _monthDays, _centuryYears);
        }
    }
}
