namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class GetSpecialConfBufferForAnalogModule : WorkerActionBase
    {
        private readonly int _index;

        public GetSpecialConfBufferForAnalogModule(int index, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _index = index;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetSpecialConfBufferForAnalogModule(_index);
        }
    }
}
