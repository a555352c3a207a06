namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities;

    internal class OpenProject : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly Version _projectCatalogVersion;

        public OpenProject(ProjectDescriptor project, Version projectCatalogVersion, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
            _projectCatalogVersion = projectCatalogVersion;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.OpenProject(_project, _projectCatalogVersion);
        }
    }
}
