namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetDisplayBuffer : WorkerActionBase
    {
        public GetDisplayBuffer(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetDisplayBuffer();
        }
    }
}
