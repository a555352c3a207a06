namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class DisconnectFromPlc : WorkerActionBase
    {
        private readonly bool _doBackup;

        public DisconnectFromPlc(bool doBackup, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _doBackup = doBackup;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.DisconnectFromPlc(_doBackup);
        }
    }
}
