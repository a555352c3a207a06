/*
 * A stateless action that returns CodeGeneratorHelper.IsLocalAppEqualPlcApp's result when
 * executed.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class IsLocalAppEqualPlcAppAction : WorkerActionBase
    {
        public IsLocalAppEqualPlcAppAction(IAsyncResult iar)
            : base(iar)
        {
            // Cleared here, the same as in GetPlcState and IsPlcConnected.
            IsLogged = false;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.IsLocalAppEqualPlcApp();
        }
    }
}
