namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetCatalogVersion : WorkerActionBase
    {
        private readonly Version _catalogVersion;

        public SetCatalogVersion(Version catalogVersion, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _catalogVersion = catalogVersion;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetCatalogVersion(_catalogVersion);
        }
    }
}
