namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetQFallbackModbusMapping : WorkerActionBase
    {
        public GetQFallbackModbusMapping(IAsyncResult asyncResult)
            : base(asyncResult)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetQFallbackModbusMappingConf();
        }
    }
}
