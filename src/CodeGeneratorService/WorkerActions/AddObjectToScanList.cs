namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class AddObjectToScanList : WorkerActionBase
    {
        private readonly string _address;
        private readonly bool _isIo;

        public AddObjectToScanList(string address, bool isIo, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _address = address;
            _isIo = isIo;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.AddObjectToScanList(_address, _isIo);
        }
    }
}
