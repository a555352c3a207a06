namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetCompilationMessages : WorkerActionBase
    {
        public GetCompilationMessages(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetCompilationMessages();
        }
    }
}
