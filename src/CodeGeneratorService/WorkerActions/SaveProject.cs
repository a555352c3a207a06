namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SaveProject : WorkerActionBase
    {
        private readonly string _fileName;

        public SaveProject(string fileName, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _fileName = fileName;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SaveProjectInOldFormat(_fileName);
        }
    }
}
