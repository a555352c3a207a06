namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities;

    internal class SetUsbConnection : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly string _symbolicName;
        private readonly string _timeout;
        private readonly string _unitId;

        public SetUsbConnection(ProjectDescriptor project, string symbolicName, string timeout, string unitId, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
            _symbolicName = symbolicName;
            _timeout = timeout;
            _unitId = unitId;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetUsbConnection(_project, _symbolicName, _timeout, _unitId);
        }
    }
}
