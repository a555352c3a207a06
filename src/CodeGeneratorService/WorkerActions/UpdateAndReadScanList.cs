/*
 * Queued action that updates and reads the scan list through CodeGeneratorHelper. It is marked as
 * not logged, so the worker skips logging its execution messages.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
   class UpdateAndReadScanList : WorkerActionBase
   {
      public UpdateAndReadScanList(IAsyncResult iar) :base(iar)
      {
         this.IsLogged = false;
      }

      internal override ActionResult Execute()
      {
         return CodeGeneratorHelper.UpdateAndReadScanList();
      }
   }
}
