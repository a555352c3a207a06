/*
 * Wraps a project compile as a worker action. The constructor captures the project descriptor and
 * the raw metadata bytes. Execute hands both unchanged to CodeGeneratorHelper.CompileProject and
 * returns its ActionResult.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;
    using Entities;

    internal class CompileProject : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly Byte[] _projectMetadatas;

        internal CompileProject(ProjectDescriptor project, Byte[] projectMetadatas, AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
            _project = project;
            _projectMetadatas = projectMetadatas;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.CompileProject(_project, _projectMetadatas);
        }
    }
}
