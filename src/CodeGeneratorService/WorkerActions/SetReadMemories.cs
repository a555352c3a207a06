namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using System.Collections.Generic;

    internal class SetReadMemories : WorkerActionBase
    {
        private readonly IEnumerable<string> _memories;

        public SetReadMemories(IEnumerable<string> memories, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _memories = memories;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetReadMemories(_memories);
        }
    }
}
