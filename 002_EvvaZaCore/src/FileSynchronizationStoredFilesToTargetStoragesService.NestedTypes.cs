/*
 * Nested helper types for the synchronization service. Two enums report why acquiring an on-demand
 * cleanup or a transfer slot did or did not succeed. A per-target cleanup state lets only one
 * cleanup run at a time and can hold off the next one. A per-attempt context records whether a
 * failure has been logged and whether it should be registered. A per-target transfer context
 * groups metadata, a limiter and an active-transfer counter. The limiter's capacity can change at
 * runtime: a smaller limit is recorded as a debt and paid off by taking permits as they become
 * free.
 */
#nullable enable
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace EvvaZa.Core
{
    internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService :
        IFileSynchronizationStoredFilesToTargetStoragesService,
        ITargetStorageSynchronizationHealthService,
        IDisposable
    {
        private enum OnDemandCleanupAcquireResult
        {
            Acquired,
            AlreadyRunning,
            InBackoff
        }

        private enum TransferSlotAcquireResult
        {
            Acquired,
            GlobalLimitReached,
            PerTargetLimitReached
        }

        private sealed partial record TransferTaskInfo
        {
        }

        private sealed record UsedStorageCacheEntry(long UsedBytes, DateTime FetchedAtUtc, bool HasNoExceptions);

        private sealed class MetadataDirtyTracker { public bool IsDirty { get; set; } }

        /// <summary>
        /// A caller must pair a successful TryAcquire with Complete. CompletedSignal starts set, is
        /// reset for the length of a run and is set again at the end, so other threads can block on
        /// it until the current cleanup finishes.
        /// </summary>
        private sealed class TargetStorageOnDemandCleanupState
        {
            private readonly object _sync = new();
            public ManualResetEventSlim CompletedSignal { get; } = new(initialState: true);
            public DateTime BackoffUntilUtc { get; private set; } = DateTime.MinValue;

            public bool IsRunning { get; private set; }

            public OnDemandCleanupAcquireResult TryAcquire(DateTime nowUtc)
            {
                using (LockHelper.Enter(_sync, false))
                {
                    // Running is checked before backoff, so a call during a run reports
                    // AlreadyRunning even when a backoff is also pending.
                    if (IsRunning)
                        return OnDemandCleanupAcquireResult.AlreadyRunning;
                    if (BackoffUntilUtc > nowUtc)
                        return OnDemandCleanupAcquireResult.InBackoff;

                    IsRunning = true;
                    CompletedSignal.Reset();
                    return OnDemandCleanupAcquireResult.Acquired;
                }
            }

            public DateTime GetBackoffUntilUtc()
            {
                using (LockHelper.Enter(_sync, false))
                    return BackoffUntilUtc;
            }

            public void Complete(bool shouldBackoff, TimeSpan backoff)
            {
                using (LockHelper.Enter(_sync, false))
                {
                    IsRunning = false;
                    // The backoff is measured from when the cleanup finished, not from the nowUtc
                    // passed to TryAcquire. MinValue clears it, so the next TryAcquire passes the
                    // backoff check for any real time.
                    BackoffUntilUtc = shouldBackoff ? DateTime.UtcNow.Add(backoff) : DateTime.MinValue;
                    CompletedSignal.Set();
                }
            }
        }

        private sealed class TransferAttemptContext
        {
            /// <summary>
            /// Starts at 1, so failures are registered by default. SuppressTargetStorageFailure
            /// sets it to 0, and nothing in this class sets it back.
            /// </summary>
            private int _registerTargetStorageFailure = 1;
            private int _failureLogged;

            public bool TryMarkFailureLogged()
            {
                // Returns true only when the value exchanged out is 0. The field is never reset to
                // 0, so once it holds 1 later calls return false.
                return LockHelper.Exchange(ref _failureLogged, 1, true) == 0;
            }

            public void SuppressTargetStorageFailure()
            {
                LockHelper.Exchange(ref _registerTargetStorageFailure, 0, true);
            }

            public bool ShouldRegisterTargetStorageFailure
            {
                get { return Volatile.Read(ref _registerTargetStorageFailure) == 1; }
            }
        }
        /// <summary>
        /// Holds per-target state for a transfer pass. The counter uses Interlocked and Volatile,
        /// so ActiveTransfers can be read without taking MetadataLock.
        /// </summary>
        private sealed class TargetTransferContext
        {
            private int _activeTransfers;

            public TargetTransferContext(
                ITargetStorage targetStorage,
                TargetStorageMetadataDocument metadataDocument,
                MetadataDirtyTracker metadataDirty,
                TargetStorageMetadataChangeSet metadataChanges,
                SemaphoreLimiter perTargetLimiter)
            {
                TargetStorage = targetStorage;
                MetadataDocument = metadataDocument;
                MetadataDirty = metadataDirty;
                MetadataChanges = metadataChanges;
                PerTargetLimiter = perTargetLimiter;
            }

            public ITargetStorage TargetStorage { get; }
            public TargetStorageMetadataDocument MetadataDocument { get; }
            public MetadataDirtyTracker MetadataDirty { get; }
            public TargetStorageMetadataChangeSet MetadataChanges { get; }
            public SemaphoreLimiter PerTargetLimiter { get; }
            public object MetadataLock { get; } = new();
            public int ActiveTransfers => Volatile.Read(ref _activeTransfers);

            public int IncrementActiveTransfers()
            {
                return Interlocked.Increment(ref _activeTransfers);
            }

            public int DecrementActiveTransfers()
            {
                return Interlocked.Decrement(ref _activeTransfers);
            }
        }

        private sealed class SemaphoreLimiter : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;
            private readonly object _sync = new();
            private int _pendingReductions;

            public int CurrentLimit { get; private set; }

            public SemaphoreLimiter(int initialLimit)
            {
                CurrentLimit = initialLimit;
                _semaphore = new SemaphoreSlim(initialLimit);
            }

            public void UpdateLimit(int newLimit)
            {
                // A zero or negative limit is clamped to 1, so the limiter can never be set to
                // admit no one.
                if (newLimit <= 0)
                    newLimit = 1;

                using (LockHelper.Enter(_sync, true))
                {
                    if (newLimit == CurrentLimit)
                    {
                        // An unchanged limit still tries to pay off earlier reductions that could
                        // not be taken yet.
                        ApplyPendingReductions_NoLock();
                        return;
                    }

                    if (newLimit > CurrentLimit)
                    {
                        // Growing releases the difference at once: a change from 2 to 5 releases 3
                        // permits.
                        LockHelper.Release(_semaphore, newLimit - CurrentLimit, true);
                    }
                    else
                    {
                        // Permits held by running callers cannot be taken back. Going from 5 to 2
                        // with all 5 in use records a debt of 3, which is paid as permits come
                        // back through Release, Wait or TryWait.
                        _pendingReductions += CurrentLimit - newLimit;
                        ApplyPendingReductions_NoLock();
                    }

                    // CurrentLimit holds the target limit even while part of the debt is still
                    // unpaid.
                    CurrentLimit = newLimit;
                }
            }

            public void Wait()
            {
                using (LockHelper.Enter(_sync, true))
                    ApplyPendingReductions_NoLock();
                // Debt is paid before this caller waits, so a free permit goes to the reduction
                // rather than to a new caller.
                LockHelper.Wait(_semaphore, true);
            }

            public bool TryWait(int timeoutMs)
            {
                using (LockHelper.Enter(_sync, true))
                    ApplyPendingReductions_NoLock();
                // A negative timeout becomes 0, so the call tries once without blocking instead of
                // waiting indefinitely.
                return LockHelper.Wait(_semaphore, Math.Max(0, timeoutMs), true);
            }

            public void Release()
            {
                // The permit is returned first and then reclaimed while debt remains, which lowers
                // the effective capacity one release at a time.
                LockHelper.Release(_semaphore, true);
                using (LockHelper.Enter(_sync, true))
                    ApplyPendingReductions_NoLock();
            }

            private void ApplyPendingReductions_NoLock()
            {
                // Uses zero-timeout waits, so it never blocks. It stops when no permit is free or
                // the debt is paid. Callers hold _sync.
                while (_pendingReductions > 0 && LockHelper.Wait(_semaphore, 0, true))
                {
                    _pendingReductions--;
                }
            }

            public void Dispose()
            {
                _semaphore.Dispose();
            }
        }
    }
}
