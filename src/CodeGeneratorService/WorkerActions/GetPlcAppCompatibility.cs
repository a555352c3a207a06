namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetPlcAppCompatibility : WorkerActionBase
    {
        public GetPlcAppCompatibility(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetPlcAppCompatibility();
        }
    }
}
