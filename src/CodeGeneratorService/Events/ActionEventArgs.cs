using System;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Events
{
    /// <summary>
    /// Raised by the worker when an action has run; State is the action's async result.
    /// </summary>
    public class ActionCompletedEventArgs : EventArgs
    {
        public ActionCompletedEventArgs(object state, ActionResult result)
        {
            State = state;
            Result = result;
        }

        public object State { get; }

        public ActionResult Result { get; }
    }

    /// <summary>
    /// Raised by the worker when an action has thrown; State is the action's async result.
    /// </summary>
    public class ActionErrorEventArgs : EventArgs
    {
        public ActionErrorEventArgs(object state, Exception error)
        {
            State = state;
            Error = error;
        }

        public object State { get; }

        public Exception Error { get; }
    }
}
