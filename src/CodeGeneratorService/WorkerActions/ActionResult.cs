namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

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

        public List<ReportMessage> ExecutionMessages { get; } = new List<ReportMessage>();

        public List<Exception> ExecutionErrors { get; } = new List<Exception>();

        public List<CompilationError> CompilationErrors { get; } = new List<CompilationError>();
    }
}
