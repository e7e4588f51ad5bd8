/*
 * Subclasses implement Dispose(bool); the public Dispose passes true and suppresses finalization,
 * while the finalizer passes false.
 */
using System;

namespace Solnetro.WPF
{

    public abstract class Disposable : IDisposable
    {
        protected abstract void Dispose(bool disposing);
        ~Disposable() => Dispose(false);
        /// <summary>
        /// Disposes the caller's variable, swallows any exception it throws and always resets the
        /// variable to default, so a second call on the same variable does nothing.
        /// </summary>
        public static void Dispose<T>(ref T obj) where T : IDisposable
        {
            if (obj == null) return;
            try
            {
                try { obj.Dispose(); }
                catch { }
            }
            finally { obj = default(T); }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

} // namespace Solnetro.WPF
