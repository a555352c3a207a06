namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class LaunchBinaryParser : WorkerActionBase
    {
        private readonly string _filePath;
        private readonly string _cpuRef;
        private readonly string _fileName;
        private readonly string _destFolder;
        private readonly bool _printConsoleResult;

        public LaunchBinaryParser(string filePath, string cpuRef, string fileName, string destFolder, bool printConsoleResult, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _filePath = filePath;
            _cpuRef = cpuRef;
            _fileName = fileName;
            _destFolder = destFolder;
            _printConsoleResult = printConsoleResult;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.LaunchBinaryParser(_filePath, _cpuRef, _fileName, _destFolder, _printConsoleResult);
        }
    }
}
