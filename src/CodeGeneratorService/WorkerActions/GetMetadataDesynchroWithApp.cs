namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;

    class GetMetadataDesynchroWithApp : WorkerActionBase
    {
        public GetMetadataDesynchroWithApp(IAsyncResult iar)
            : base(iar)
        {
        }

        /// <summary>
        /// Method to retrieve the metadata which are not synchronized with the application
        /// </summary>
        internal override ActionResult Execute()
        {
            // Nothing is captured at construction, so this reflects the helper's state when
            // Execute runs, not at creation.
            return CodeGeneratorHelper.GetMetadataDesynchroWithApp();
        }
    }
}
