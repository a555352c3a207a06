namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    /// <summary>
    /// Class which encapsulate the result of asynchronous operations
    /// </summary>
    public class ActionResult
    {
        /// <summary>
        /// return if the job of the worker is success
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// return the result of the job of the worker
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Return any error that occured during the execution of the job
        /// </summary>
        public Exception ErrorStack { get; set; }
    }
}
