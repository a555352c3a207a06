namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore.ManagementLevel;

    internal class PlcToPcTransfert : WorkerActionBase
    {
        private readonly ManagementLevel _projectLevel;

        public PlcToPcTransfert(ManagementLevel projectLevel, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _projectLevel = projectLevel;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.PlcToPcTransfert(_projectLevel);
        }
    }
}
