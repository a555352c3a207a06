namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class BackUpPlc : WorkerActionBase
    {
        public BackUpPlc(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.BackUpPlc();
        }
    }
}
