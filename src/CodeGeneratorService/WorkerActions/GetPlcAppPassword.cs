/*
 * Holds one PasswordType chosen at construction. When the action executes, that type is passed to
 * CodeGeneratorHelper.GetPlcAppPassword, and the helper's ActionResult is returned unchanged.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Entities.ProjectProperties;

    internal class GetPlcAppPassword : WorkerActionBase
    {
        private PasswordType _passwordType;

        public GetPlcAppPassword(PasswordType passwordType, IAsyncResult asyncResultBase)
            : base(asyncResultBase)
        {
            _passwordType = passwordType;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.GetPlcAppPassword(_passwordType);
        }
    }
}
