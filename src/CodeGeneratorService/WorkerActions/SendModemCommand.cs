namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SendModemCommand : WorkerActionBase
    {
        private readonly string _initCommand;

        public SendModemCommand(string initCommand, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _initCommand = initCommand;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SendModemInitCommand(_initCommand);
        }
    }
}
