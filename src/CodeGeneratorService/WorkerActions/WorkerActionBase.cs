namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;

    /// <summary>
    /// Abstract class used by all the services classes which handle work which can be done asynchronously
    /// </summary>
    internal abstract class WorkerActionBase
    {
        protected readonly object _state;

        protected WorkerActionBase(IAsyncResult iar)
        {
            this._state = iar;
            IsLogged = true;
        }

        internal bool IsLogged { get; set; }

        internal object State
        {
            get { return this._state; }
        }

        /// <summary>
        /// The execute function of the child classes to execute the associated task passed by argument
        /// </summary>
        internal abstract ActionResult Execute();

        public void UpdateProgressChanged(int mode, int percentvalue, string libelle)
        {
            var asyncResult = (_state as AsyncResultWithProgress<object>);

            if (asyncResult == null) 
                return;

            var progressMode = (mode == 0) ? ProgressMode.DETERMINATE : ProgressMode.INDETERMINATE;
            var eventArgs = new ProgressChangeEventArgs(percentvalue, progressMode, libelle, asyncResult.AsyncState);
            asyncResult.InvokeProgressChanged(eventArgs);
        }

        /// <summary>
        /// Forces the completion of an thread.
        /// </summary>
        public void ForceCompleteCall()
        {
            if (State != null)
            {
                var asyncResult = State as AsyncResultBase<object>;
                if (asyncResult != null)
                {
                    asyncResult.Result = new ActionResult {Success = false};
                    asyncResult.CompleteCall();
                }
            }
        }
    }
}
