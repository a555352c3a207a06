namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetSpecialConfBufferForDigitalModule : WorkerActionBase
    {
        private readonly int _index;

        public GetSpecialConfBufferForDigitalModule(int index, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _index = index;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetSpecialConfBufferForDigitalModule(_index);
        }
    }
}
