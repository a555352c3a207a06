namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetBuffersSizes : WorkerActionBase
    {
        public GetBuffersSizes(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetBuffersSizes();
        }
    }
}
