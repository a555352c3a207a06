/*
 * Queued action that closes the project through CodeGeneratorHelper when the worker executes it,
 * returning the helper's result unchanged.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
   /// <summary>
   /// Close the project.
   /// </summary>
   class CloseProject : WorkerActionBase
   {
      public CloseProject(IAsyncResult iar)
         : base(iar)
      {

      }

      internal override ActionResult Execute()
      {
         return CodeGeneratorHelper.CloseProject();
      }
   }
}
