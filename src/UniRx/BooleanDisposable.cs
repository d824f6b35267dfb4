/*
 * A disposable that only records whether it has been disposed: Dispose sets the flag, later calls
 * change nothing, and the internal constructor can create one already marked as disposed.
 */
namespace UniRx
{
    public sealed class BooleanDisposable : ICancelable
    {
        public bool IsDisposed { get; private set; }

        internal BooleanDisposable(bool isDisposed)
        {
            this.IsDisposed = isDisposed;
        }

        public BooleanDisposable()
        {
        }

        public void Dispose()
        {
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
            }
        }
    }
}
