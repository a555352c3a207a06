namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore.ManagementLevel;

    internal class GetDevices : WorkerActionBase
    {
        private readonly ManagementLevel _maxLevelSupportedByPlc;

        public GetDevices(ManagementLevel maxLevelSupportedByPlc, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _maxLevelSupportedByPlc = maxLevelSupportedByPlc;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetDevices(_maxLevelSupportedByPlc);
        }
    }
}
