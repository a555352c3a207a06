namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class RestoreToController : WorkerActionBase
    {
        private readonly LocationFileTypeEnum _destSourceType;
        private readonly uint _optionMask;
        private readonly string _path;

        public RestoreToController(LocationFileTypeEnum destSourceType, uint optionMask, string path, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _destSourceType = destSourceType;
            _optionMask = optionMask;
            _path = path;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.RestoreToController(_destSourceType, _optionMask, _path);
        }
    }
}
