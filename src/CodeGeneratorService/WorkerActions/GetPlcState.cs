/*
 * A stateless worker action that returns CodeGeneratorHelper.GetPlcState's result when executed.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetPlcState : WorkerActionBase
    {
        public GetPlcState(IAsyncResult iar)
            : base(iar)
        {
            // Set to false here, while RunPlc and StopPlc leave IsLogged as the base sets it.
            IsLogged = false;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetPlcState();
        }
    }
}
