namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GenerateSimulatorExchangeFile : WorkerActionBase
    {
        private readonly string _filePath;

        public GenerateSimulatorExchangeFile(string filePath, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _filePath = filePath;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GenerateSimulatorExchangeFile(_filePath);
        }
    }
}
