/*
 * Copies the first ConfModuleSize bytes of the confModule field into a new array of exactly that
 * length. A size of zero gives an empty array.
 */
using JaldeMex.Automation.SoMachineBasic.CommonCore.Communication.Native;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.AmuInitialiserService;
using JaldeMex.Ebx.Base.BUSWRAPPER.Implementation;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
   public static class SwCompilerStruct_CF_OBJ_BC_DIO_Accessor
   {
      public static byte[] GetConfModule(this SwCompilerStruct_CF_OBJ_BC_DIO data)
      {
         var returnedValue = new byte[data.ConfModuleSize];
         for (var i = 0; i < data.ConfModuleSize; i++)
         {
            returnedValue[i] = data.confModule[i];
         }

         return returnedValue;
      }
   }
}
