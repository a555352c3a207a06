namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetFirmwareVersion : WorkerActionBase
    {
        public GetFirmwareVersion(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetFirmwareVersion();
        }
    }
}
