namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using System.Collections.Generic;
    using Common.CommonCore;

    internal class WriteObjectOnline : WorkerActionBase
    {
        private readonly Dictionary<string, string> _objects;

        public WriteObjectOnline(Dictionary<string, string> objects, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _objects = objects;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.WriteObjectOnline(_objects, State as AsyncResultWithProgress<object>);
        }
    }
}
