namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using System.Collections.Generic;
    using Entities;
    using Entities.PLCObjects;

    internal class SetOnlineModification : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly IEnumerable<BasePlcObject> _objects;

        public SetOnlineModification(ProjectDescriptor project, IEnumerable<BasePlcObject> objects, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
            _objects = objects;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetOnlineConfiguration(_project, _objects);
        }
    }
}
