namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities;

    internal class PcToPlcTransfert : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;

        public PcToPlcTransfert(ProjectDescriptor project, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.PcToPlcTransfert(_project);
        }
    }
}
