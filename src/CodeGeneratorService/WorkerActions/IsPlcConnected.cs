/*
 * Wraps CodeGeneratorHelper.IsPlcConnected as a worker action. It takes a typed
 * AsyncResultBase<Object> rather than a plain IAsyncResult.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;

    internal class IsPlcConnected : WorkerActionBase
    {
        public IsPlcConnected(AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
            // Set to false here, as in the other status queries such as GetPlcState.
            IsLogged = false;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.IsPlcConnected();
        }
    }
}
