namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetQFallbackModuleConf : WorkerActionBase
    {
        private readonly int _moduleIndex;

        public GetQFallbackModuleConf(int moduleIndex, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _moduleIndex = moduleIndex;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetQFallbackModuleConf(_moduleIndex);
        }
    }
}
