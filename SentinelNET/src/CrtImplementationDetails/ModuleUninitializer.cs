namespace CrtImplementationDetails
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Security;
    using System.Security.Permissions;
    using System.Threading;

    /// <summary>
    /// Process-wide stack of cleanup handlers, run when the domain unloads or the process exits.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        private static object _lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            // Constrained regions make the lock release in finally run even under thread aborts or
            // out-of-memory, so the lock is never left held.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(_lock, ref lockTaken);
                // Preparing the delegate now means it can still run during unload, when compiling
                // it might no longer be possible.
                RuntimeHelpers.PrepareDelegate(handler);
                // Stack order means handlers run last-added first when enumerated.
                base.Push(handler);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_lock);
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is created before the singleton, because the instance constructor can
            // subscribe events that take it.
            _lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            // One handler covers both events, so it can fire twice; every registered handler must
            // tolerate repeated calls.
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            IEnumerator enumerator;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(_lock, ref lockTaken);
                // The stack enumerator yields the most recently pushed handler first, so cleanup
                // runs in reverse order of registration.
                enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler) enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    // The enumerator is disposed only if it implements IDisposable, and this
                    // happens before the lock is released.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_lock);
            }
        }
    }
}
