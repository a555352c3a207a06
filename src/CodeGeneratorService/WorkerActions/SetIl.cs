namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;
    using Entities;

    internal class SetIl : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;

        public SetIl(ProjectDescriptor project, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetIl(_project, State as AsyncResultWithProgress<object>);
        }
    }
}
