/*
 * A stateless worker action that returns CodeGeneratorHelper.RunPlc's ActionResult when executed.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;

    internal class RunPlc : WorkerActionBase
    {
        public RunPlc(AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.RunPlc();
        }
    }
}
