namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class DeleteLines : WorkerActionBase
    {
        private readonly int _sectionNumber;
        private readonly int _startLine;
        private readonly int _endLine;
        private readonly int _progress;
        private readonly bool _isRungValid;

        public DeleteLines(int sectionNumber, int startLine, int endLine, int progress, bool isRungValid, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _sectionNumber = sectionNumber;
            _startLine = startLine;
            _endLine = endLine;
            _progress = progress;
            _isRungValid = isRungValid;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.DeleteLines(_sectionNumber, _startLine, _endLine, _progress, _isRungValid);
        }
    }
}
