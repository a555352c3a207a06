/*
 * Carries two protection flags set at construction. When the action executes, both flags are
 * passed in the same order to CodeGeneratorHelper.SetAppProtection, and its result is returned.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    internal class SetAppProtection : WorkerActionBase
    {
        private readonly bool _isProtected;
        private readonly bool _isDownloadProtected;

        public SetAppProtection(bool isProtected, bool isDownloadProtected, IAsyncResult asyncResultBase)
            : base(asyncResultBase)
        {
            _isProtected = isProtected;
            _isDownloadProtected = isDownloadProtected;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetAppProtection(_isProtected, _isDownloadProtected);
        }
    }
}
