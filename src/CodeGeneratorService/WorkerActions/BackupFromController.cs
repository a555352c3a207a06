namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class BackupFromController : WorkerActionBase
    {
        private readonly LocationFileTypeEnum _destSourceType;
        private readonly uint _optionMask;
        private readonly string _path;

        public BackupFromController(LocationFileTypeEnum destSourceType, uint optionMask, string path, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _destSourceType = destSourceType;
            _optionMask = optionMask;
            _path = path;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.BackupFromController(_destSourceType, _optionMask, _path);
        }
    }
}
