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
            // the project models no modem: the command goes to modem 0 on serial line 1
            return CodeGeneratorHelper.SetModemInitCommand(_initCommand, 0, 1);
        }
    }
}
