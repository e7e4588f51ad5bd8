using System;

namespace Solnetro
{
    /// <summary>
    /// Disposable class. Provides IDisposable functionality.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        protected Disposable() { }

        /// <summary>
        /// Implmentation of disposing logic for each disposable object.
        /// </summary>
        /// <param name="disposing"> True in case if method is called within the body Dispose method, 
        /// false if it is called within the body of destructor</param>
        protected abstract void Dispose(bool disposing);

        /// <summary>
        /// Destructor.
        /// </summary>
        ~Disposable() { this.Dispose(false); }

        /// <summary>
        /// Disposes object provided to the method and sets it to null.
        /// </summary>
        /// <typeparam name="T">Type of object, inherited from IDisposable.</typeparam>
        /// <param name="obj">Reference to the disposing object.</param>
        public static void Dispose<T>(ref T obj) where T : IDisposable
        {
            // Value types box to non-null here, so they are always disposed.
            if (!ReferenceEquals(obj, null))
            {
                // Errors from Dispose are swallowed, and the reference is cleared even when
                // Dispose throws.
                try { obj.Dispose(); }
                catch { }
                finally { obj = default; }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Suppress the finalizer so Dispose(false) does not run again after explicit disposal.
            GC.SuppressFinalize(this);
        }
    }
}
