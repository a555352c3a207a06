/*
 * A stateless worker action whose Execute returns CodeGeneratorHelper.GetPlcAppProtection's
 * ActionResult as is, with nothing stored beyond the async result.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetPlcAppProtection : WorkerActionBase
    {
        public GetPlcAppProtection(IAsyncResult asyncResultBase)
            : base(asyncResultBase)
        {
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetPlcAppProtection();
        }
    }
}
