namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetMaxCompFlagOfPlc : WorkerActionBase
    {
        public GetMaxCompFlagOfPlc(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetMaxCompFlagOfPlc();
        }
    }
}
