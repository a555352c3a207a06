/*
 * A worker action built with a null async result whose Execute does no work and returns a new
 * ActionResult.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    internal class EmptyAction : WorkerActionBase
    {
        public EmptyAction()
            : base(null)
        {

        }

        internal override ActionResult Execute()
        {
            return new ActionResult();
        }
    }
}
