/*
 * Queued action that checks a PLC application password of a given type through
 * CodeGeneratorHelper. The type and password are captured when the action is constructed and held
 * unchanged until the worker executes it, and the helper's result is returned as is.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
   class VerifyPlcApplicationPassword : WorkerActionBase
   {
        private readonly PasswordType _passwordType;
        private readonly string _password;

       public VerifyPlcApplicationPassword(PasswordType passwordType, string password, IAsyncResult asyncResult)
           : base(asyncResult)
       {
           _passwordType = passwordType;
           _password = password;
       }

       internal override ActionResult Execute()
       {
           return CodeGeneratorHelper.VerifyPlcApplicationPassword(_passwordType, _password);
       }
   }
}
