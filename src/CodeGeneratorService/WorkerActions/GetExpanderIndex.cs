namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetExpanderIndex : WorkerActionBase
    {
        public GetExpanderIndex(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetExpanderIndex();
        }
    }
}
