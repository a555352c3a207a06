namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities;

    internal class SetSerialConnection : WorkerActionBase
    {
        private readonly ProjectDescriptor _project;
        private readonly string _portNumber;
        private readonly string _pUnitAddress;
        private readonly string _baudRate;
        private readonly string _dataBits;
        private readonly string _parity;
        private readonly string _stopBits;
        private readonly string _globalTimeout;
        private readonly string _interCarTimeout;
        private readonly string _phoneNumber;
        private readonly string _atInitCommand;
        private readonly string _escapeChars;
        private readonly bool _keepModbusParameters;
        private readonly bool _automaticInterCarTimeout;

        public SetSerialConnection(ProjectDescriptor project, string portNumber, string pUnitAddress, string baudRate, string dataBits, string parity, string stopBits, string globalTimeout, string interCarTimeout, string phoneNumber, string atInitCommand, string escapeChars, bool keepModbusParameters, bool automaticInterCarTimeout, IAsyncResult asyncResult)
            : base(asyncResult)
        {
            _project = project;
            _portNumber = portNumber;
            _pUnitAddress = pUnitAddress;
            _baudRate = baudRate;
            _dataBits = dataBits;
            _parity = parity;
            _stopBits = stopBits;
            _globalTimeout = globalTimeout;
            _interCarTimeout = interCarTimeout;
            _phoneNumber = phoneNumber;
            _atInitCommand = atInitCommand;
            _escapeChars = escapeChars;
            _keepModbusParameters = keepModbusParameters;
            _automaticInterCarTimeout = automaticInterCarTimeout;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetSerialConnection(_project, _portNumber, _pUnitAddress, _baudRate, _dataBits, _parity, _stopBits, _globalTimeout, _interCarTimeout, _phoneNumber, _atInitCommand, _escapeChars, _keepModbusParameters, _automaticInterCarTimeout);
        }
    }
}
