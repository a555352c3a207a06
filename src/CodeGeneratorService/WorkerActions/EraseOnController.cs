namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class EraseOnController : WorkerActionBase
    {
        private readonly uint _optionMask;

        public EraseOnController(uint optionMask, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _optionMask = optionMask;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.EraseOnController(_optionMask);
        }
    }
}
