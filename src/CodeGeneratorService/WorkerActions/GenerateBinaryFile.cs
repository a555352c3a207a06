namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GenerateBinaryFile : WorkerActionBase
    {
        private readonly string _outputFolderPath;

        public GenerateBinaryFile(string outputFolderPath, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _outputFolderPath = outputFolderPath;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GenerateBinaryFile(_outputFolderPath);
        }
    }
}
