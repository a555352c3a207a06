namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetPlcSynchronizationWithMetadata : WorkerActionBase
    {
        private readonly byte[] _projectMetadata;

        public GetPlcSynchronizationWithMetadata(byte[] projectMetadata, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _projectMetadata = projectMetadata;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetPlcSynchronizationWithMetadata(_projectMetadata);
        }
    }
}
