/*
 * Ties disposal to a CancellationTokenSource: disposing cancels the source, and IsDisposed reports
 * whether cancellation was requested, so cancelling the source elsewhere also counts as disposed.
 */
using System;
using System.Threading;

namespace UniRx
{
    public sealed class CancellationDisposable : ICancelable
    {
        private readonly CancellationTokenSource _cts;

        public CancellationDisposable(CancellationTokenSource cts)
        {
            if (cts == null)
                throw new ArgumentNullException("cts");

            _cts = cts;
        }

        /// <summary>
        /// The parameterless form creates its own source.
        /// </summary>
        public CancellationDisposable() : this(new CancellationTokenSource())
        {
        }

        public CancellationToken Token
        {
            get { return _cts.Token; }
        }

        public void Dispose()
        {
            _cts.Cancel();
        }

        public bool IsDisposed
        {
            get { return _cts.IsCancellationRequested; }
        }
    }
}
