namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetMetadataDesynchroWithApp : WorkerActionBase
    {
        private readonly bool _isDesynchro;

        public SetMetadataDesynchroWithApp(bool isDesynchro, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _isDesynchro = isDesynchro;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetMetadataDesynchroWithApp(_isDesynchro);
        }
    }
}
