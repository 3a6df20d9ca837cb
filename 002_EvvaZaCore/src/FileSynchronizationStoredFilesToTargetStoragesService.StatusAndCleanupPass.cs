/*
 * Serves the status side of pushing stored recording files to target storages and runs the
 * periodic cleanup pass. The public getters report recent completed transfers, overall and
 * per-entry speed, and transferred bytes; in the Player runtime they return empty or zero. They
 * also return empty or zero when a lookup throws. Shared state includes a bounded queue of
 * completed transfers and a used-storage cache keyed by storage identifier, with separate
 * lifetimes for successful and failed lookups. A running flag and a last-cleanup timestamp stop
 * cleanup passes from overlapping or running more often than the configured interval. The
 * synchronization entry point runs the cleanup pass before the transfers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
    {
        /// <summary>
        /// Returns up to maxCount of the most recent completed transfers, newest first. ToArray
        /// takes a snapshot of the concurrent queue, so enqueues and trims made meanwhile don't
        /// affect the sort. ToList then hands the caller a fixed list. For example, with five
        /// entries and maxCount 3, the three with the latest completedAt come back.
        /// </summary>
        public IEnumerable<(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)> GetCompletedTargetStorageTransfers(int maxCount)
        {
            // A zero or negative maxCount means nothing was asked for, so it short-circuits to an
            // empty sequence.
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player || maxCount <= 0)
                return Enumerable.Empty<(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)>();

            try
            {
                var snapshot = _completedTargetStorageTransfers.ToArray();
                if (snapshot.Length == 0)
                    return Enumerable.Empty<(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)>();

                return snapshot
                    .OrderByDescending(entry => entry.completedAt)
                    .Take(maxCount)
                    .ToList();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // Any failure is logged and swallowed, so the caller gets an empty sequence rather
                // than an exception.
                Logging.Warning($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(GetCompletedTargetStorageTransfers)} failed: {ex}");
                return Enumerable.Empty<(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)>();
            }
        }

        public double GetCurrentTransferSpeedKibPerSecond()
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
                return 0d;

            try
            {
                // Overall speed comes from the limiter, not from summing the per-entry tracker
                // values.
                return TargetTransferSpeedLimiter.GetCurrentSpeedKibPerSecond();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(GetCurrentTransferSpeedKibPerSecond)} failed: {ex}");
                return 0d;
            }
        }

        /// <summary>
        /// Gives the speed of one stored-file and target-storage pair from the tracker, or 0 in the
        /// Player runtime or on failure.
        /// </summary>
        public double GetCurrentTransferSpeedKibPerSecond(Guid storedFileId, Guid targetStorageId)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
                return 0d;

            try
            {
                return TargetTransferSpeedTracker.GetCurrentSpeedKibPerSecond(storedFileId, targetStorageId);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // The "(entry)" suffix tells this overload apart in logs, since nameof yields the
                // same name for both overloads.
                Logging.Warning($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(GetCurrentTransferSpeedKibPerSecond)}(entry) failed: {ex}");
                return 0d;
            }
        }

        public long GetCurrentTransferBytes(Guid storedFileId, Guid targetStorageId)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
                return 0L;

            try
            {
                // A failure returns 0, which looks the same as a transfer that has not moved any
                // bytes yet.
                return TargetTransferSpeedTracker.GetTransferredBytes(storedFileId, targetStorageId);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(GetCurrentTransferBytes)} failed: {ex}");
                return 0L;
            }
        }

        /// <summary>
        /// Returns true on the first pending element instead of counting them all.
        /// </summary>
        internal bool HasPendingTargetStorageTransfers()
        {
            foreach (var _ in GetPendingTargetStorageTransfersInternal(allowOldFileByAgeFallback: true))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A task left in the running map counts only while it is unfinished. For example, one
        /// completed task and no active transfers gives false.
        /// </summary>
        internal bool HasInFlightTransfers()
        {
            // Fast path: with both collections empty, nothing can be in flight.
            if (_runningTransferTasks.IsEmpty && _activeTargetStorageTransfers.IsEmpty)
                return false;

            foreach (var taskInfo in _runningTransferTasks.Values)
            {
                if (!taskInfo.Task.IsCompleted)
                    return true;
            }

            return !_activeTargetStorageTransfers.IsEmpty;
        }

        internal DateTime GetLastSuccessfulTransferAtUtc()
        {
            // Before any successful transfer the stored ticks hold the time this service instance
            // was created.
            var ticks = LockHelper.Read(ref _lastSuccessfulTransferAtUtcTicks, true, null);
            // The ticks are read as UTC, matching MarkSuccessfulTransfer, which stores
            // DateTime.UtcNow.Ticks.
            return new DateTime(ticks, DateTimeKind.Utc);
        }

        private void MarkSuccessfulTransfer()
        {
            LockHelper.Exchange(ref _lastSuccessfulTransferAtUtcTicks, DateTime.UtcNow.Ticks, true);
        }

        /// <summary>
        /// Does nothing once core shutdown has happened. Both steps read the same stored-file
        /// collection from the runtime configuration. An exception escaping either step is logged
        /// as an error and not rethrown.
        /// </summary>
        internal void SynchronizeStoredFilesToTargetStorages()
        {
            if (CoreInitializer.HasBeenShutdown)
                return;

            try
            {
                Logging.Debug("Starting stored files to target storages synchronization");

                var storedFiles = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles;

                // Perform target storage cleanup first
                PerformTargetStorageCleanup(storedFiles);

                // Then perform the storage synchronization
                TransferFilesToTargetStorages(storedFiles);
                Logging.Debug("Target storage synchronization finished");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error in target storage synchronization: {ex}");
            }
        }

        /// <summary>
        /// Null arguments are ignored. After enqueuing, the oldest entries are dropped until the
        /// count fits the configured limit; a zero or negative setting falls back to the default.
        /// For example, with a limit of 10 and an eleventh entry, one oldest entry is dequeued.
        /// </summary>
        private void AddCompletedTargetStorageTransfer(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)
        {
            if (storedFile == null || targetStorage == null)
                return;

            _completedTargetStorageTransfers.Enqueue((storedFile, targetStorage, completedAt, averageSpeedKibPerSecond));

            var maxRecentTransfers = GlobalShelf.GetFromShelf<IIniConfiguration>().TransferQueueCompletedEntriesToShow;
            if (maxRecentTransfers <= 0)
                maxRecentTransfers = IniConfiguration.DefaultTransferQueueCompletedEntriesToShow;

            while (_completedTargetStorageTransfers.Count > maxRecentTransfers)
            {
                _completedTargetStorageTransfers.TryDequeue(out _);
            }
        }

        /// <summary>
        /// Returns the used storage and whether it came from the cache. A cached entry is reused
        /// while its age is within the success lifetime or the failure lifetime, depending on how
        /// that lookup ended. Otherwise the storage handler is queried under a timeout and the
        /// outcome is cached. A failed outcome is cached too, so a failing storage is not queried
        /// again until the failure lifetime passes.
        /// </summary>
        private (FailableReturn<Bytes> result, bool fromCache) GetUsedStorageWithCache(ITargetStorage targetStorage, int timeoutSeconds)
        {
            // A null storage yields zero bytes with an ArgumentNullException, is not cached, and
            // reports fromCache false.
            if (targetStorage == null)
            {
                return (
                    new FailableReturn<Bytes>(new Bytes(0), new List<Exception> { new ArgumentNullException(nameof(targetStorage)) }),
                    false);
            }

            var now = DateTime.UtcNow;
            var storageDisplayName = targetStorage.Name ?? targetStorage.Identifier.ToString();

            if (_usedStorageCache.TryGetValue(targetStorage.Identifier, out var cached))
            {
                var effectiveTtl = cached.HasNoExceptions ? UsedStorageCacheSuccessTtl : UsedStorageCacheFailureTtl;
                var age = now - cached.FetchedAtUtc;
                // For example, if the success lifetime were 60 seconds, a successful entry fetched
                // 30 seconds ago is returned without contacting the storage.
                if (age <= effectiveTtl)
                {
                    var ageSeconds = CoreHelper.ToStringInvariant(age.TotalSeconds);
                    var cacheKind = cached.HasNoExceptions ? "success" : "failure";
                    Logging.Debug($"Using cached used storage {cacheKind} for '{storageDisplayName}' (age: {ageSeconds}s).");
                    return (CreateCachedUsedStorageResult(cached), true);
                }

                var expiredAgeSeconds = CoreHelper.ToStringInvariant(age.TotalSeconds);
                var expiredTtlSeconds = CoreHelper.ToStringInvariant(effectiveTtl.TotalSeconds);
                var expiredKind = cached.HasNoExceptions ? "success" : "failure";
                Logging.Debug($"Used storage cache expired ({expiredKind}) for '{storageDisplayName}' (age: {expiredAgeSeconds}s, ttl: {expiredTtlSeconds}s). Refreshing.");
            }
            else
            {
                Logging.Debug($"No cached used storage for '{storageDisplayName}'. Refreshing.");
            }

            var operationDescription = $"Used storage lookup for '{storageDisplayName}'";
            // The wait is at least one second, so a zero or negative timeoutSeconds still allows a
            // short wait. The raw value is still what gets passed to GetUsedStorageAsync.
            var operationTimeout = TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds));

            // If the call does not finish in time or shutdown is requested, the fallback builds an
            // aborted result with zero bytes, and that result is cached like any other.
            var result = RunTimedOperationOrFallback(
                () => targetStorage.StorageHandler.GetUsedStorageAsync(timeoutSeconds),
                operationTimeout,
                operationDescription,
                (shutdownRequested, waitedTimeout) => CreateAbortedStorageOperationResult(
                    new Bytes(0),
                    operationDescription,
                    shutdownRequested,
                    waitedTimeout));

            CacheUsedStorageResult(targetStorage, result);
            return (result, false);
        }

        /// <summary>
        /// Rebuilds a result from the cache entry. A cached failure gets a generic exception so
        /// HasNoExceptions stays false for callers, though the original exceptions are not kept.
        /// </summary>
        private static FailableReturn<Bytes> CreateCachedUsedStorageResult(UsedStorageCacheEntry cached)
        {
            if (cached.HasNoExceptions)
                return new FailableReturn<Bytes>(new Bytes(cached.UsedBytes), new List<Exception>());

            return new FailableReturn<Bytes>(
                new Bytes(cached.UsedBytes),
                new List<Exception> { new Exception("Cached used storage lookup failed.") });
        }

        private void CacheUsedStorageResult(ITargetStorage targetStorage, FailableReturn<Bytes> result)
        {
            if (targetStorage == null)
                return;

            // Failed results store 0 bytes. The timestamp is taken when caching, so the lifetime
            // counts from the end of the lookup.
            var usedBytes = result.HasNoExceptions ? result.Data.ToLong() : 0L;
            _usedStorageCache[targetStorage.Identifier] = new UsedStorageCacheEntry(usedBytes, DateTime.UtcNow, result.HasNoExceptions);
        }

        private void InvalidateUsedStorageCache(ITargetStorage targetStorage, string? reason = null)
        {
            if (targetStorage == null)
                return;

            // Removing the entry makes the next GetUsedStorageWithCache call query the storage. A
            // log line is written only when an entry existed.
            if (_usedStorageCache.TryRemove(targetStorage.Identifier, out _))
            {
                var storageDisplayName = targetStorage.Name ?? targetStorage.Identifier.ToString();
                var reasonSuffix = string.IsNullOrWhiteSpace(reason)
                    ? string.Empty
                    : $" Reason: {reason}.";
                Logging.Debug($"Invalidated used storage cache for '{storageDisplayName}'.{reasonSuffix}");
            }
        }

        /// <summary>
        /// Cleanup runs only outside the Player runtime, before shutdown, when no other pass is
        /// running and the interval has elapsed. The timestamp is set before the work and put back
        /// if an exception escapes, so a failed pass can be retried on the next call.
        /// </summary>
        internal void PerformTargetStorageCleanup(ConcurrentObservableCollection<IStoredFile> storedFiles)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                Logging.Debug("Skipping target storage cleanup in Player runtime (read-only).");
                return;
            }

            if (CoreInitializer.HasBeenShutdown)
                return;

            // Exchange returns the previous value, so 1 means another pass holds the flag; that
            // pass clears it in its finally block.
            if (LockHelper.Exchange(ref _isTargetStorageCleanupRunning, 1, true) == 1)
            {
                Logging.Debug("Target storage cleanup already running - skipping this run.");
                return;
            }

            var previousLastStorageCleanup = _lastStorageCleanup;
            var cleanupStarted = false;
            try
            {
                var now = DateTime.UtcNow;
                var cleanupInterval = GlobalShelf.GetFromShelf<IIniConfiguration>().StorageCleanupIntervalMinutes;

                // Check if enough time has passed since last cleanup
                if (_lastStorageCleanup.HasValue && (now - _lastStorageCleanup.Value).TotalMinutes < cleanupInterval)
                {
                    var nextCleanupIn = _lastStorageCleanup.HasValue
                        ? cleanupInterval - (now - _lastStorageCleanup.Value).TotalMinutes
                        : 0;
                    Logging.Debug($"Storage cleanup skipped - next cleanup in {nextCleanupIn:F1} minutes");
                    return;
                }

                // A pass that times out keeps this timestamp, so it counts as done even though
                // some tasks may still be running.
                _lastStorageCleanup = now;
                cleanupStarted = true;
                Logging.Debug($"Starting target storage cleanup (interval: {cleanupInterval} minutes)");

                // Collect all target storages with their configurations
                var targetStorageConfigs = storedFiles
                    .Select(x => x.GetRecordingConfiguration())
                    .Where(x => x != null)
                    .Cast<IRecordingConfiguration>()
                    .Distinct()
                    .ToList()
                    .SelectMany(config => config.TargetStorages
                        .Where(ts => ts.IsEnabled)
                        .Select(ts => new { TargetStorage = ts, RecordingConfig = config }))
                    .GroupBy(x => x.TargetStorage.Identifier)
                    .Where(group => !ShouldSkipTargetStorageDueToCooldown(group.First().TargetStorage))
                    .ToList();

                Logging.Debug($"Performing cleanup on {targetStorageConfigs.Count} target storage(s) in parallel");

                // Run cleanup for all target storages in parallel (with timeout)
                var cleanupTasks = targetStorageConfigs.Select(async group =>
                {
                    return await Task.Run(() =>
                    {
                        var count = 0;

                        // Within each pair, retention-based cleanup runs before the storage-limit
                        // cleanup.
                        foreach (var item in group)
                        {
                            // First: cleanup by retention time
                            count += CleanupTargetStorageByRetention(item.TargetStorage, item.RecordingConfig);

                            // Second: cleanup by storage limit
                            count += CleanupTargetStorageByStorageLimit(item.TargetStorage, item.RecordingConfig, storedFiles);
                        }

                        return count;
                    });
                }).ToArray();

                // Wait for all cleanup tasks with a timeout
                var totalTimeout = TimeSpan.FromSeconds(Math.Max(1, GetTargetStorageTimeoutSeconds()));

                var allCompleted = false;
                try
                {
                    allCompleted = Task.WaitAll(cleanupTasks, totalTimeout);
                }
                catch (AggregateException ex)
                {
                    Logging.Debug(ex);
                    // Log all exceptions
                    foreach (var innerEx in ex.InnerExceptions)
                    {
                        Logging.Error($"Error during parallel cleanup processing: {innerEx}");
                    }
                    allCompleted = cleanupTasks.All(t => t.IsCompleted);
                }

                if (!allCompleted)
                {
                    Logging.Warning($"Target storage cleanup timed out after {CoreHelper.ToStringInvariant(totalTimeout.TotalSeconds)} seconds. Some cleanup tasks are still running.");
                }

                // Sum up the results from completed tasks
                var totalCleanupCount = cleanupTasks
                    .Where(t => t.IsCompletedSuccessfully)
                    .Sum(t => t.Result);

                if (totalCleanupCount > 0)
                {
                    Logging.Info($"Target storage cleanup completed: {totalCleanupCount} cleanup operations performed across {targetStorageConfigs.Count} target storage(s)");
                }
                else
                {
                    Logging.Debug("Target storage cleanup completed: No cleanup required");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                if (cleanupStarted)
                {
                    // The previous timestamp was already older than the interval, so restoring it
                    // lets the next call run cleanup again at once.
                    _lastStorageCleanup = previousLastStorageCleanup;
                    Logging.Error($"Target storage cleanup failed - restoring previous cleanup timestamp: {ex}");
                }
                else
                {
                    Logging.Error($"Target storage cleanup failed before updating cleanup timestamp: {ex}");
                }
            }
            finally
            {
                // The flag is cleared on every path that entered the try, including the interval
                // skip and failures.
                LockHelper.Exchange(ref _isTargetStorageCleanupRunning, 0, true);
            }
        }
    }
}
