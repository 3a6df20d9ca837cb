using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    /// <summary>
    /// Per-storage reader/writer locks for the metadata documents.
    /// </summary>
    public static class FileSynchronizationMetadataLock
    {
        // One ReaderWriterLockSlim per target storage (keyed by storage Identifier).
        // Concurrent read-mode device sync threads hold a read lock — these can proceed in parallel because reads don't modify the metadata document.
        // The write-mode sync thread (from TargetStorage.Save) holds a write lock — this is exclusive: it waits until all readers have exited before entering, and all new targeting readers must wait while it completes.
        // ReaderWriterLockSlim is reentrant within the same thread: if a write-mode sync thread calls TargetStorage.Save internally (e.g. during a cleanup pass), the nested write lock is satisfied immediately by the enclosing one rather than deadlocking.
        private static readonly ConcurrentDictionary<Guid, ReaderWriterLockSlim> TargetStorageMetadataLocks = new ConcurrentDictionary<Guid, ReaderWriterLockSlim>();

        /// <summary>
        /// Under contention, GetOrAdd can run the factory more than once, but only one lock is
        /// stored and returned to every caller. Stored locks are never removed or disposed.
        /// </summary>
        private static ReaderWriterLockSlim GetTargetStorageMetadataLock(Guid targetStorageId)
        {
            return TargetStorageMetadataLocks.GetOrAdd(targetStorageId, _ =>
                new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));
        }

        /// <summary>
        /// Acquires a shared (read) lock for the specified target storage's metadata document.
        /// Any number of threads may hold a read lock simultaneously. (see SynchronizeWaitQueue)
        /// The returned disposable releases the lock when disposed.
        /// </summary>
        public static IDisposable AcquireTargetStorageMetadataReadLock(Guid targetStorageId)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            // The id is the lock's hash code, used only to match Enter and Exit lines in the log.
            Logging.Debug($"[Sync] ReaderWriterLock.EnterRead name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");
            // Blocks with no timeout. A thread that holds a read lock and then asks for the write
            // lock gets LockRecursionException, even with recursion enabled.
            rwLock.EnterReadLock();
            return new TargetStorageMetadataReadScope(rwLock);
        }

        /// <summary>
        /// Tries to acquire a shared (read) lock within a relative timeout.
        /// Returns true and populates scope when acquired, false on timeout.
        /// </summary>
        public static bool TryAcquireTargetStorageMetadataReadLock(Guid targetStorageId, TimeSpan timeout, out IDisposable scope)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            Logging.Debug($"[Sync] ReaderWriterLock.TryEnterRead name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId} timeoutMs={(int)timeout.TotalMilliseconds}");

            // A zero timeout makes this a single non-blocking attempt.
            if (!rwLock.TryEnterReadLock(timeout))
            {
                scope = null;
                return false;
            }

            scope = new TargetStorageMetadataReadScope(rwLock);
            return true;
        }

        /// <summary>
        /// Waits asynchronously for an available shared (read) lock.
        /// Any number of threads may hold a read lock simultaneously. (see SynchronizeWaitQueue)
        /// </summary>
        public static async Task<IDisposable> AcquireTargetStorageMetadataReadLockAsync(Guid targetStorageId, CancellationToken cancellationToken = default)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            Logging.Debug($"[Sync] ReaderWriterLock.EnterReadAsync name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");

            // Each attempt blocks the current thread for up to 50 ms, then waits 10 ms without
            // blocking. Cancellation is checked only after a failed attempt, so an
            // already-cancelled token still succeeds if the lock is free.
            while (!rwLock.TryEnterReadLock(TimeSpan.FromMilliseconds(50)))
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Task.Delay(10, cancellationToken).ConfigureAwait(false);
            }

            // ReaderWriterLockSlim ties ownership to the entering thread, so Dispose must run on
            // the thread that acquired the lock.
            return new TargetStorageMetadataReadScope(rwLock);
        }

        /// <summary>
        /// Acquires an exclusive (write) lock for the specified target storage's metadata document.
        /// All targeting readers and writers must wait until the write lock is released. (see SynchronizeWaitQueue)
        /// This is reentrant: if the calling thread already holds a write lock (e.g. a write-mode sync thread calling TargetStorage.Save internally), the nested lock succeeds immediately.
        /// The returned disposable releases the lock when disposed.
        /// </summary>
        public static IDisposable AcquireTargetStorageMetadataWriteLock(Guid targetStorageId)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            Logging.Debug($"[Sync] ReaderWriterLock.EnterWrite name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");
            // Re-entering on the same thread increments a count, so every nested scope must be
            // disposed before other threads can enter.
            rwLock.EnterWriteLock();
            return new TargetStorageMetadataWriteScope(rwLock);
        }

        /// <summary>
        /// Tries to acquire exclusive (write) access within a relative timeout.
        /// Returns true and populates scope when acquired, false on timeout.
        /// </summary>
        public static bool TryAcquireTargetStorageMetadataWriteLock(Guid targetStorageId, TimeSpan timeout, out IDisposable scope)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            Logging.Debug($"[Sync] ReaderWriterLock.TryEnterWrite name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId} timeoutMs={(int)timeout.TotalMilliseconds}");
            // A zero timeout makes this a single non-blocking attempt.
            if (!rwLock.TryEnterWriteLock(timeout))
            {
                scope = null;
                return false;
            }

            scope = new TargetStorageMetadataWriteScope(rwLock);
            return true;
        }

        /// <summary>
        /// Waits asynchronously for exclusive (write) access to the target storage metadata document.
        /// All targeting readers and writers must wait until the write lock is released. (see SynchronizeWaitQueue)
        /// </summary>
        public static async Task<IDisposable> AcquireTargetStorageMetadataWriteLockAsync(Guid targetStorageId, CancellationToken cancellationToken = default)
        {
            var rwLock = GetTargetStorageMetadataLock(targetStorageId);
            Logging.Debug($"[Sync] ReaderWriterLock.EnterWriteAsync name=- id={rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");

            // Same polling as the read variant: up to 50 ms blocked per attempt, a 10 ms
            // non-blocking wait between attempts, and cancellation checked only after a failure.
            while (!rwLock.TryEnterWriteLock(TimeSpan.FromMilliseconds(50)))
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Task.Delay(10, cancellationToken).ConfigureAwait(false);
            }

            // The release must happen on the thread that entered, as with the read scope.
            return new TargetStorageMetadataWriteScope(rwLock);
        }

        // Backward-compatible aliases for existing callers (now all use write/exclusive lock semantics).

        public static IDisposable AcquireTargetStorageMetadataLock(Guid targetStorageId)
        {
            // Old entry points map to exclusive access, so these callers never share the document
            // with readers.
            return AcquireTargetStorageMetadataWriteLock(targetStorageId);
        }

        public static bool TryAcquireTargetStorageMetadataLock(Guid targetStorageId, TimeSpan timeout, out IDisposable scope)
        {
            return TryAcquireTargetStorageMetadataWriteLock(targetStorageId, timeout, out scope);
        }

        public static Task<IDisposable> AcquireTargetStorageMetadataLockAsync(Guid targetStorageId, CancellationToken cancellationToken = default)
        {
            return AcquireTargetStorageMetadataWriteLockAsync(targetStorageId, cancellationToken);
        }

        /// <summary>
        /// Releases the read lock once. Later Dispose calls do nothing, so a using block plus an
        /// explicit Dispose does not exit twice.
        /// </summary>
        private sealed class TargetStorageMetadataReadScope : IDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;
            private bool _isDisposed;

            public TargetStorageMetadataReadScope(ReaderWriterLockSlim rwLock)
            {
                _rwLock = rwLock;
            }

            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                // The flag is set before exiting, so a throwing Exit is not attempted again by a
                // second Dispose.
                _isDisposed = true;
                Logging.Debug($"[Sync] ReaderWriterLock.ExitRead name=- id={_rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");
                _rwLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Releases the write lock once. Later Dispose calls do nothing.
        /// </summary>
        private sealed class TargetStorageMetadataWriteScope : IDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;
            private bool _isDisposed;

            public TargetStorageMetadataWriteScope(ReaderWriterLockSlim rwLock)
            {
                _rwLock = rwLock;
            }

            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;
                Logging.Debug($"[Sync] ReaderWriterLock.ExitWrite name=- id={_rwLock.GetHashCode()} thread={Environment.CurrentManagedThreadId}");
                _rwLock.ExitWriteLock();
            }
        }
    }
}
