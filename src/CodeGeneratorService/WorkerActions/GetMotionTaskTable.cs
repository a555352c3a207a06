namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetMotionTaskTable : WorkerActionBase
    {
        private readonly int _tableIndex;

        public GetMotionTaskTable(IAsyncResult asyncResult, int tableIndex)
            : base(asyncResult)
        {
            _tableIndex = tableIndex;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetMotionTaskTable(_tableIndex);
        }
    }
}
