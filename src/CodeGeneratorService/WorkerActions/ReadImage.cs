namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class ReadImage : WorkerActionBase
    {
        private readonly uint _optionMask;
        private readonly string _path;

        public ReadImage(uint optionMask, string path, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _optionMask = optionMask;
            _path = path;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.ReadImage(_optionMask, _path);
        }
    }
}
