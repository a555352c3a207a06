namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities;

    internal class SetEthernetConnection : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly string _ipAddress;
        private readonly string _pUnitAddress;
        private readonly string _tcpIpTimeout;
        private readonly string _tcpIpBreakTimeout;

        public SetEthernetConnection(ProjectDescriptor project, string ipAddress, string pUnitAddress, string tcpIpTimeout, string tcpIpBreakTimeout, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
            _ipAddress = ipAddress;
            _pUnitAddress = pUnitAddress;
            _tcpIpTimeout = tcpIpTimeout;
            _tcpIpBreakTimeout = tcpIpBreakTimeout;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetEthernetConnection(_project, _ipAddress, _pUnitAddress, _tcpIpTimeout, _tcpIpBreakTimeout);
        }
    }
}
