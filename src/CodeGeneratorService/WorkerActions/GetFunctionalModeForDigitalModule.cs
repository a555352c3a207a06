/*
 * Defers a lookup of a digital module's functional mode as a worker action, keeping the index
 * until Execute passes it to the helper and returns its result.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

    class GetFunctionalModeForDigitalModule : WorkerActionBase
    {
        private readonly int _index;

        /// <summary>
        /// State keeps this AsyncResultBase&lt;object&gt;, so ForceCompleteCall can complete it
        /// when it is not null.
        /// </summary>
        public GetFunctionalModeForDigitalModule(int index, AsyncResultBase<object> asyncResultBase)
            : base(asyncResultBase)
        {
            _index = index;
        }

        /// <summary>
        /// Method to retrieve functional mode for digital module
        /// </summary>
        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetFunctionalModeForDigitalModule(_index);
        }
    }
}
