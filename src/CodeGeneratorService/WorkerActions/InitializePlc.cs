namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class InitializePlc : WorkerActionBase
    {
        private readonly bool _doBackup;

        public InitializePlc(bool doBackup, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _doBackup = doBackup;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.InitializePlc(_doBackup);
        }
    }
}
