/*
 * A stateless worker action whose Execute returns CodeGeneratorHelper.StopPlc's ActionResult, the
 * counterpart of RunPlc.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;

    internal class StopPlc : WorkerActionBase
    {
        public StopPlc(AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.StopPlc();
        }
    }
}
