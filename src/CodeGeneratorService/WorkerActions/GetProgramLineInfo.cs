namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetProgramLineInfo : WorkerActionBase
    {
        public GetProgramLineInfo(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetProgramLineInfo();
        }
    }
}
