namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetQFallbackEthernetIp : WorkerActionBase
    {
        public GetQFallbackEthernetIp(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetQFallbackEthernetIpConf();
        }
    }
}
