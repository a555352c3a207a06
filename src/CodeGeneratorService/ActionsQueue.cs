using System;
using System.Collections.Concurrent;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// The queue of the actions the worker thread runs, first in first out.
    /// The singleton is created again on the first access after it was disposed.
    /// </summary>
    internal sealed class ActionsQueue : IDisposable
    {
        private static readonly object InstanceLock = new object();
        private static ActionsQueue _instance;

        private readonly BlockingCollection<WorkerActionBase> _actions = new BlockingCollection<WorkerActionBase>();

        private ActionsQueue()
        {
        }

        internal static ActionsQueue Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    return _instance ?? (_instance = new ActionsQueue());
                }
            }
        }

        internal void QueueAction(WorkerActionBase action)
        {
            _actions.Add(action);
        }

        /// <summary>
        /// Takes the oldest action, waiting until there is one.
        /// </summary>
        internal WorkerActionBase DequeueAction()
        {
            return _actions.Take();
        }

        internal int Count()
        {
            return _actions.Count;
        }

        public void Dispose()
        {
            lock (InstanceLock)
            {
                if (_instance == this)
                {
                    _instance = null;
                }
            }

            _actions.Dispose();
        }
    }
}
