namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class ReadMemories : WorkerActionBase
    {
        public ReadMemories(IAsyncResult asyncResult)
            : base(asyncResult)
        {
            IsLogged = false;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.ReadMemories();
        }
    }
}
