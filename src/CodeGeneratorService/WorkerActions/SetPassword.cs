/*
 * Holds two flag and password pairs, one general and one for download. When executed, all four
 * values go to CodeGeneratorHelper.SetPassword in constructor order, and its ActionResult is
 * returned.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetPassword : WorkerActionBase
    {
        private readonly bool _activePassword;
        private readonly string _password;
        private readonly bool _downloadActive;
        private readonly string _downloadPassword;

        public SetPassword(bool activePassword, string password, bool downloadActive, string downloadPassword, IAsyncResult asyncResultBase)
            : base(asyncResultBase)
        {
            _activePassword = activePassword;
            _password = password;
            _downloadActive = downloadActive;
            _downloadPassword = downloadPassword;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetPassword(_activePassword, _password, _downloadActive, _downloadPassword);
        }
    }
}
