namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class CreateControllerImage : WorkerActionBase
    {
        private readonly uint _optionMask;
        private readonly string _path;

        public CreateControllerImage(uint optionMask, string path, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _optionMask = optionMask;
            _path = path;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.CreateControllerImage(_optionMask, _path);
        }
    }
}
