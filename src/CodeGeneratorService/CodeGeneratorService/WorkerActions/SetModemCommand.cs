namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetModemCommand : WorkerActionBase
    {
        private readonly string _initCommand;

        public SetModemCommand(string initCommand, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _initCommand = initCommand;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetModemInitCommand(_initCommand);
        }
    }
}
