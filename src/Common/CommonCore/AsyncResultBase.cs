using System;
using System.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// The IAsyncResult of a job: CompleteCall sets the wait handle, then runs the callback (which may dispose it).
    /// </summary>
    public class AsyncResultBase<T> : IAsyncResult, IDisposable
    {
        private static readonly ManualResetEvent Completed = new ManualResetEvent(true);
        private readonly AsyncCallback _callback;
        private readonly ManualResetEvent _waitHandle = new ManualResetEvent(false);
        private volatile bool _disposed;

        public AsyncResultBase(AsyncCallback callback, object state)
        {
            _callback = callback;
            AsyncState = state;
        }

        public object AsyncState { get; }

        /// <summary>Once disposed, a handle that is always set (the result was completed before End disposed it).</summary>
        public WaitHandle AsyncWaitHandle => _disposed ? Completed : _waitHandle;

        public bool CompletedSynchronously => false;

        public bool IsCompleted { get; private set; }

        public T Result { get; set; }

        public Exception Error { get; set; }

        public void CompleteCall()
        {
            IsCompleted = true;
            if (!_disposed)
            {
                _waitHandle.Set();
            }

            _callback?.Invoke(this);
        }

        public void Dispose()
        {
            _disposed = true;
            _waitHandle.Close();
        }
    }

    /// <summary>
    /// An <see cref="AsyncResultBase{T}"/> that reports the progress of its job.
    /// </summary>
    public class AsyncResultWithProgress<T> : AsyncResultBase<T>
    {
        public AsyncResultWithProgress(AsyncCallback callback, object state) : base(callback, state)
        {
        }

        public event EventHandler<ProgressChangeEventArgs> ProgressChanged;

        public void InvokeProgressChanged(ProgressChangeEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }
    }

    public class ProgressChangeEventArgs : System.ComponentModel.ProgressChangedEventArgs
    {
        public ProgressChangeEventArgs(int progressPercentage, ProgressMode mode, string label, object userState)
            : base(progressPercentage, userState)
        {
            Mode = mode;
            Label = label;
        }

        public ProgressMode Mode { get; }

        public string Label { get; }
    }

    public enum ProgressMode
    {
        DETERMINATE,
        INDETERMINATE,
        Continuous
    }
}
