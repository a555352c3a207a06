namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities.PLCObjects.IOObjects.Enums;

    internal class ForceOnlineIo : WorkerActionBase
    {
        private readonly ForceIoEnum _forceIoEnum;
        private readonly string _address;

        public ForceOnlineIo(ForceIoEnum forceIoEnum, string address, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _forceIoEnum = forceIoEnum;
            _address = address;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.ForceOnlineIo(_forceIoEnum, _address);
        }
    }
}
