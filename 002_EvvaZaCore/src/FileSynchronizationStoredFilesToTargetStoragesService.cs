/*
 * Runs the background work that copies stored recording files to their enabled target storages,
 * driven by three timers that StartOperations creates: a transfer pass, a cleanup pass and a
 * watchdog that can restart the service. The transfer and cleanup callbacks first check for
 * shutdown, then try to take their own lock, and skip the tick if a previous pass still holds it.
 * Callers can pause new transfers by holding leases from PauseNewTransfers. While any lease is
 * open, transfer passes, manual triggers and watchdog restarts return early. The watchdog replaces
 * this instance in GlobalShelf with a fresh one on a fixed hour interval or when the transfer loop
 * looks stalled, with a backoff between stall restarts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;

namespace EvvaZa.Core
{
    /// <summary>
    /// Service that synchronizes stored files to all target storages.
    /// Target storage transfers and target storage cleanup run on their own dedicated timers.
    /// </summary>
    internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
    {
        /// <summary>
        /// Converts the configured seconds into the millisecond due times and periods that
        /// System.Threading.Timer expects.
        /// </summary>
        private const int MillisecondsPerSecond = 1000;
        private System.Threading.Timer _targetStorageTransferTimer;
        private System.Threading.Timer _targetStorageCleanupTimer;
        private System.Threading.Timer _restartTimer;
        /// <summary>
        /// Stops a second StartOperations call from creating a second set of timers. It is only set
        /// once all three timers exist.
        /// </summary>
        private bool _isStarted;
        private bool _disposedValue = false;
        private DateTime? _lastStorageCleanup;
        private int _isTargetStorageCleanupRunning;
        /// <summary>
        /// Counts the open pause leases. A value above zero blocks new transfer passes, and it is
        /// only changed under _newTransferSchedulingPauseLock.
        /// </summary>
        private int _newTransferSchedulingPauseCount;
        private const string PartialTransferSuffix = ".partial";
        private const int MetadataLockAcquireTimeoutSeconds = 2;
        private const int UsedStorageTimeoutCapSeconds = 120;

        public void StartOperations()
        {
            Logging.Debug($"{GetType().Name}.StartOperations started");
            
            // The Player runtime never gets timers, so transfers there happen only through
            // explicit calls, and TriggerSynchronization is a no-op as well.
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                Logging.Info($"{GetType().Name} timers are disabled in Player runtime (manual transfers only)");
                this._isStarted = false;
                return;
            }

            if (CoreInitializer.HasBeenShutdown)
            {
                Logging.Debug(
                    $"{GetType().Name}.StartOperations - Shutdown has been requested, aborting start");
                return;
            }

            if (_isStarted)
            {
                Logging.Debug($"{GetType().Name}.StartOperations - Already started, returning");
                return;
            }
            
            IIniConfiguration iniConfig = GlobalShelf.GetFromShelf<IIniConfiguration>();
            int foldersMovedToStoredFilesIntervalInSeconds = iniConfig.TempFoldersToStoredFilesIntervalSeconds;
            int serviceStartupDelaySeconds = iniConfig.ServiceStartupDelaySeconds;
            // The transfer and cleanup timers are offset by 5 and 10 seconds past the configured
            // startup delay so their first passes do not start together. For example, a delay of
            // 30 s gives a first transfer at 35000 ms and a first cleanup at 40000 ms.
            int transferStartupDelayMilliseconds = (serviceStartupDelaySeconds + 5) * MillisecondsPerSecond;
            int transferIntervalMilliseconds =
                foldersMovedToStoredFilesIntervalInSeconds * MillisecondsPerSecond;
            this._targetStorageTransferTimer = new System.Threading.Timer(RunTargetStorageTransfer, null, transferStartupDelayMilliseconds, transferIntervalMilliseconds);
            int storageSynchronizationIntervalInMinutes = iniConfig.TargetStoragesToStoredFilesIntervalMinutes;
            int cleanupStartupDelayMilliseconds = (serviceStartupDelaySeconds + 10) * MillisecondsPerSecond;
            // Minutes become milliseconds here. For example, 15 minutes gives 15 * 60 * 1000 =
            // 900000 ms between cleanup passes.
            int cleanupIntervalMilliseconds = storageSynchronizationIntervalInMinutes * 60 * MillisecondsPerSecond;
            this._targetStorageCleanupTimer = new System.Threading.Timer(RunTargetStorageCleanup, null, cleanupStartupDelayMilliseconds, cleanupIntervalMilliseconds);
            // The watchdog first fires after 300000 ms and then every 1800000 ms. The restart
            // interval in hours is only checked at this granularity, so a restart can happen up to
            // 30 minutes after it falls due.
            this._restartTimer = new System.Threading.Timer(CheckAndRestartService, null, 5 * 60 * MillisecondsPerSecond, 30 * 60 * MillisecondsPerSecond); // First check after 5 minutes, then every 30 minutes
            this._isStarted = true;
            Logging.Info($"{GetType().Name} started with separate timers:");
            Logging.Info($"  - Target storage transfer: every {foldersMovedToStoredFilesIntervalInSeconds} second(s)");
            Logging.Info($"  - Target storage cleanup: every {storageSynchronizationIntervalInMinutes} minute(s)");
        }

        /// <summary>
        /// Runs a transfer pass at once on the caller's thread and returns when it ends. If a timer
        /// pass already holds the transfer lock, this call is skipped instead of waiting.
        /// </summary>
        public void TriggerSynchronization()
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                return;
            }

            if (CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            if (IsNewTransferSchedulingPaused)
            {
                Logging.Debug("Target storage synchronization trigger skipped because new transfers are paused.");
                return;
            }

            RunTargetStorageTransfer(null);
        }

        /// <summary>
        /// Pauses can nest. Two open leases give a count of 2, and disposing one leaves transfers
        /// paused until the other is disposed too. The returned lease calls ResumeNewTransfers with
        /// the same reason, so the reason appears in both the pause and the release log lines.
        /// </summary>
        public IDisposable PauseNewTransfers(string reason)
        {
            if (string.IsNullOrWhiteSpace(reason))
            {
                throw new ArgumentException("Pause reason must not be empty.", nameof(reason));
            }

            int activePauseCount;
            // The counter changes under _newTransferSchedulingPauseLock so that increments here
            // and decrements in ResumeNewTransfers, including the clamp to zero, cannot
            // interleave.
            using (LockHelper.Enter(_newTransferSchedulingPauseLock, false, null))
            {
                activePauseCount = LockHelper.Increment(ref _newTransferSchedulingPauseCount, false, null);
            }

            Logging.Info($"Paused scheduling of new target storage transfers. Reason: {reason}. Active pause leases: {activePauseCount}.");
            return new TargetStorageTransferSchedulingPauseLease(() => ResumeNewTransfers(reason));
        }

        /// <summary>
        /// Timer callback for the transfer pass. The state argument is ignored, which lets
        /// TriggerSynchronization call it with null.
        /// </summary>
        private void RunTargetStorageTransfer(object state)
        {
            if (CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            if (IsNewTransferSchedulingPaused)
            {
                return;
            }

            // A non-blocking try: if a slow pass outlasts the timer period, later ticks return
            // here instead of piling up threads behind the lock.
            if (!LockHelper.TryEnter(_targetStorageTransferLock, out IDisposable transferLockLease, true, null))
            {
                Logging.Debug($"{GetType().Name}.RunTargetStorageTransfer skipped - previous pass still in progress");
                return;
            }

            using (transferLockLease)
            {
                // The pause is checked again after the lock is taken because a lease may have been
                // opened between the first check and the lock acquisition.
                if (IsNewTransferSchedulingPaused)
                {
                    return;
                }

                // These start and end timestamps feed ShouldRestartDueToStall. A pass that is
                // still running keeps the start time fresh, so the watchdog does not treat it as
                // stalled.
                _lastTransferLoopStartedAtUtc = DateTime.UtcNow;
                try
                {
                    Logging.Debug("=== Starting Target Storage File Transfer ===");
                    SynchronizeStoredFilesToTargetStorages();
                    Logging.Debug("=== Target Storage File Transfer Completed ===");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Critical error in target storage transfer: {ex}");
                }
                finally
                {
                    _lastTransferLoopCompletedAtUtc = DateTime.UtcNow;
                    // The backoff resets after every finished pass, including one that threw. Any
                    // loop that runs to completion therefore clears the stall-restart escalation.
                    ResetStallRestartBackoff();
                }
            }
        }

        private void RunTargetStorageCleanup(object state)
        {
            if (CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            // Uses the same skip-if-busy pattern as the transfer pass, but with its own lock, so
            // cleanup and transfer can run at the same time.
            if (!LockHelper.TryEnter(_targetStorageCleanupLock, out IDisposable cleanupLockLease, true, null))
            {
                Logging.Debug($"{GetType().Name}.RunTargetStorageCleanup skipped - previous cleanup still in progress");
                return;
            }

            using (cleanupLockLease)
            {
                try
                {
                    Logging.Debug("=== Starting Target Storage Cleanup ===");
                    
                    // Reads the live stored-file collection from the runtime configuration on
                    // every pass instead of caching it, so each cleanup sees the current set.
                    var storedRecordingFiles = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles;
                    PerformTargetStorageCleanup(storedRecordingFiles);
                    
                    Logging.Debug("=== Target Storage Cleanup Completed ===");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Critical error in target storage cleanup: {ex}");
                }
            }
        }

        /// <summary>
        /// The watchdog gives stall detection priority over the scheduled restart, and at most one
        /// restart happens per tick because the stall branch returns.
        /// </summary>
        private void CheckAndRestartService(object state)
        {
            if (CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            if (IsNewTransferSchedulingPaused)
            {
                return;
            }

            var iniConfig = GlobalShelf.GetFromShelf<IIniConfiguration>();

            if (!iniConfig.EnableAutoFileSynchronizationRestart)
            {
                return;
            }

            int restartIntervalInHours = iniConfig.AutoFileSynchronizationRestartIntervalInHours;

            // Holding _restartLock while deciding and restarting keeps two watchdog ticks from
            // both replacing the service.
            using (LockHelper.Enter(_restartLock, true, null))
            {
                if (ShouldRestartDueToStall(iniConfig, out string stallRestartReason))
                {
                    RestartService(stallRestartReason, isStallRestart: true);
                    return;
                }

                // _lastRestartTime is local time, while the stall checks use UTC. For example,
                // with an interval of 24 hours and a last restart 25 hours ago, 25 >= 24 and a
                // restart follows. With an interval of 0 or less, the comparison always holds, so
                // every watchdog tick restarts.
                var timeSinceLastRestart = DateTime.Now - _lastRestartTime;
                if (timeSinceLastRestart.TotalHours >= restartIntervalInHours)
                {
                    var reason =
                        $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Scheduled restart after {restartIntervalInHours.ToStringInvariant()} hours is being executed";
                    RestartService(reason, isStallRestart: false);
                }
            }
        }

        /// <summary>
        /// Returns true only when every gate passes: a positive timeout, no transfer in flight, no
        /// successful transfer within the timeout, a transfer loop that has neither completed nor
        /// started within it, pending work, and an expired backoff. Any failed gate returns false
        /// and leaves the reason empty.
        /// </summary>
        private bool ShouldRestartDueToStall(IIniConfiguration iniConfig, out string reason)
        {
            reason = string.Empty;
            int stallTimeoutMinutes = iniConfig.FileSynchronizationStallTimeoutMinutes;
            if (stallTimeoutMinutes <= 0)
            {
                return false;
            }

            var nowUtc = DateTime.UtcNow;
            TimeSpan stallTimeout = TimeSpan.FromMinutes(stallTimeoutMinutes);

            // A long transfer that is still running is treated as progress, even if it has
            // outlasted the timeout.
            if (HasInFlightTransfers())
            {
                return false;
            }

            var timeSinceLastSuccessfulTransfer = nowUtc - GetLastSuccessfulTransferAtUtc();
            if (timeSinceLastSuccessfulTransfer < stallTimeout)
            {
                return false;
            }

            var timeSinceLastLoopCompletion = nowUtc - _lastTransferLoopCompletedAtUtc;
            var timeSinceLastLoopStart = nowUtc - _lastTransferLoopStartedAtUtc;
            // With a 10 minute timeout, a loop that last completed 11 minutes ago but started 4
            // minutes ago is still counted as alive, so no restart happens.
            if (timeSinceLastLoopCompletion < stallTimeout || timeSinceLastLoopStart < stallTimeout)
            {
                return false;
            }

            // With nothing left to transfer, a lack of recent successful transfers is expected and
            // is not a stall.
            if (!HasPendingTargetStorageTransfers())
            {
                return false;
            }

            if (!CanAttemptStallRestart(nowUtc, out var requiredDelay))
            {
                Logging.Debug(
                    $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Stall detected but restart backoff active ({requiredDelay.TotalMinutes.ToStringInvariant()} min).");
                return false;
            }

            var lastLoopCompletedAt = _lastTransferLoopCompletedAtUtc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            reason =
                $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Transfer loop stalled (last completed at {lastLoopCompletedAt} UTC, threshold {stallTimeoutMinutes.ToStringInvariant()} min). Restarting.";
            return true;
        }

        private bool IsNewTransferSchedulingPaused =>
            Volatile.Read(ref _newTransferSchedulingPauseCount) > 0;

        /// <summary>
        /// Runs when a lease from PauseNewTransfers is disposed, and lowers the pause count by one.
        /// </summary>
        private void ResumeNewTransfers(string reason)
        {
            int remainingLeaseCount;
            using (LockHelper.Enter(_newTransferSchedulingPauseLock, false, null))
            {
                remainingLeaseCount = LockHelper.Decrement(ref _newTransferSchedulingPauseCount, false, null);
                // A negative count means more releases than pauses. The count is clamped back to 0
                // so that pausing works again, and the normal release message is not logged.
                if (remainingLeaseCount < 0)
                {
                    LockHelper.Exchange(ref _newTransferSchedulingPauseCount, 0, false, null);
                    Logging.Error("Target storage transfer scheduling pause count became negative.");
                    return;
                }
            }

            Logging.Info($"Released target storage transfer scheduling pause. Reason: {reason}. Active pause leases: {remainingLeaseCount}.");
        }

        /// <summary>
        /// Picks the delay from StallRestartBackoffSteps by the number of consecutive stall
        /// restarts, capped at the last step. For example, with 3 steps and 5 prior restarts, the
        /// index is min(5, 2) = 2.
        /// </summary>
        private bool CanAttemptStallRestart(DateTime nowUtc, out TimeSpan requiredDelay)
        {
            int backoffIndex = Math.Min(
                Volatile.Read(ref _consecutiveStallRestarts),
                StallRestartBackoffSteps.Length - 1);
            requiredDelay = StallRestartBackoffSteps[backoffIndex];

            long lastAttemptAtUtcTicks = LockHelper.Read(ref _lastStallRestartAttemptAtUtcTicks, true, null);
            // DateTime.MinValue ticks is the marker that ResetStallRestartBackoff writes when
            // there has been no stall attempt since the last reset, so the first stall restart
            // needs no wait.
            if (lastAttemptAtUtcTicks == DateTime.MinValue.Ticks)
            {
                return true;
            }

            var lastAttemptAtUtc = new DateTime(lastAttemptAtUtcTicks, DateTimeKind.Utc);
            return nowUtc - lastAttemptAtUtc >= requiredDelay;
        }

        private void ResetStallRestartBackoff()
        {
            LockHelper.Exchange(ref _consecutiveStallRestarts, 0, true, null);
            LockHelper.Exchange(ref _lastStallRestartAttemptAtUtcTicks, DateTime.MinValue.Ticks, true, null);
        }

        /// <summary>
        /// Cancels _shutdownCancellationSource only once shutdown has been requested, which ends
        /// pending TryRunTimedOperation waits early. An ObjectDisposedException from a source that
        /// was already disposed is logged and ignored.
        /// </summary>
        private void CancelShutdownAwareWaits()
        {
            if (!CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            try
            {
                _shutdownCancellationSource.Cancel();
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Debug(ex);
            }
        }

        private void LogTimedOutOrAbortedOperation(string operationDescription, TimeSpan timeout)
        {
            // Either the cancelled token or the global shutdown flag counts as shutdown, so the
            // log tells an abort apart from a real timeout.
            if (_shutdownCancellationSource.IsCancellationRequested || CoreInitializer.HasBeenShutdown)
            {
                Logging.Warning(
                    $"{operationDescription} aborted because shutdown was requested.");
                return;
            }

            Logging.Warning(
                $"{operationDescription} timed out after {timeout.TotalSeconds.ToStringInvariant()} seconds.");
        }

        /// <summary>
        /// Runs the operation on the thread pool and blocks the caller until it finishes, the
        /// timeout passes or shutdown cancels the delay. It returns false on timeout or abort, and
        /// the operation task is left running. A fault from the operation is rethrown to the
        /// caller, unless it is an OperationCanceledException raised while shutdown is in progress.
        /// </summary>
        private bool TryRunTimedOperation<T>(
            Func<Task<T>> operationFactory,
            TimeSpan timeout,
            string operationDescription,
            out T result)
        {
            result = default!;

            // A timeout of zero or less returns false without starting the operation.
            if (timeout <= TimeSpan.Zero)
            {
                Logging.Warning(
                    $"{operationDescription} skipped because timeout is 0 seconds.");
                return false;
            }

            // Task.Run keeps a factory that does synchronous work before its first await from
            // running on the caller's thread, where it would escape the timeout.
            Task<T> operationTask = Task.Run(async () =>
                await operationFactory().ConfigureAwait(false));
            try
            {
                // When the token is cancelled, the Task.Delay side completes first, so the
                // shutdown path also goes through the false branch below.
                var completedTask = Task
                    .WhenAny(operationTask, Task.Delay(timeout, _shutdownCancellationSource.Token))
                    .GetAwaiter()
                    .GetResult();

                // Only a win by the operation task counts as success, whether the delay elapsed or
                // was cancelled.
                if (ReferenceEquals(completedTask, operationTask))
                {
                    result = operationTask.GetAwaiter().GetResult();
                    return true;
                }
            }
            catch (OperationCanceledException ex) when (_shutdownCancellationSource.IsCancellationRequested)
            {
                Logging.Debug(ex);
            }

            LogTimedOutOrAbortedOperation(operationDescription, timeout);
            return false;
        }

        /// <summary>
        /// On failure, the fallback receives whether shutdown was the cause along with the timeout,
        /// which matches the arguments of CreateAbortedStorageOperationResult.
        /// </summary>
        private T RunTimedOperationOrFallback<T>(
            Func<Task<T>> operationFactory,
            TimeSpan timeout,
            string operationDescription,
            Func<bool, TimeSpan, T> fallbackFactory)
        {
            return this.TryRunTimedOperation<T>(operationFactory, timeout, operationDescription, out T result)
                ? result
                : fallbackFactory(_shutdownCancellationSource.IsCancellationRequested || CoreInitializer.HasBeenShutdown, timeout);
        }

        private static FailableReturn<TData> CreateAbortedStorageOperationResult<TData>(
            TData data,
            string operationDescription,
            bool shutdownRequested,
            TimeSpan timeout)
        {
            // Shutdown yields an OperationCanceledException and a timeout yields a
            // TimeoutException, so callers can tell the two apart by exception type while still
            // getting the given data back.
            string message = shutdownRequested
                ? $"{operationDescription} aborted because shutdown was requested."
                : $"{operationDescription} timed out after {timeout.TotalSeconds.ToStringInvariant()} seconds.";
            Exception exception = shutdownRequested
                ? new OperationCanceledException(message)
                : new TimeoutException(message);

            return new FailableReturn<TData>(
                data,
                new List<Exception> { exception });
        }

        /// <summary>
        /// Replaces this instance in GlobalShelf with a new, started one, then disposes this one.
        /// If the shelf holds a different instance, only an error is logged and nothing is
        /// replaced.
        /// </summary>
        private void RestartService(string reason, bool isStallRestart)
        {
            Logging.Info(reason);

            try
            {
                Logging.Info(
                    $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Initiating service restart by recreating the service");

                // Update restart time
                _lastRestartTime = DateTime.Now;

                // A stall restart raises the consecutive count and stamps the attempt time, so the
                // next stall restart must wait for the next backoff step. A scheduled restart
                // clears the escalation instead.
                if (isStallRestart)
                {
                    LockHelper.Increment(ref _consecutiveStallRestarts, true, null);
                    LockHelper.Exchange(ref _lastStallRestartAttemptAtUtcTicks, DateTime.UtcNow.Ticks, true, null);
                }
                else
                {
                    ResetStallRestartBackoff();
                }

                // Get the current service instance from GlobalShelf
                var currentService = GlobalShelf.GetFromShelf<IFileSynchronizationStoredFilesToTargetStoragesService>();

                // The identity check keeps an instance that has already been replaced from
                // restarting, and from disposing itself a second time, if its watchdog fires late.
                if (currentService != null && ReferenceEquals(currentService, this))
                {
                    // Create new instance of the service
                    var newService = new FileSynchronizationStoredFilesToTargetStoragesService();

                    // Replace the instance in GlobalShelf
                    GlobalShelf.AddOrUpdateShelf<IFileSynchronizationStoredFilesToTargetStoragesService>(
                        newService);

                    // Start the new service (after it's registered in GlobalShelf)
                    newService.StartOperations();

                    // Current instance can be safely disposed immediately
                    Dispose();

                    Logging.Info(
                        $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Service restart completed - new instance created and started");
                    // The event log entry is only written after a successful replacement, not when
                    // the instance check fails.
                    AddRestartEventLogEntry(reason);
                }
                else
                {
                    Logging.Error(
                        $"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Could not restart - service not found in GlobalShelf or instance mismatch");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: Error during restart: {ex}");
            }
        }

        private static void AddRestartEventLogEntry(string reason)
        {
            // Strips the class-name prefix that the reason strings carry, so the event log shows
            // only the message. TryGetFromShelf with ?. skips the entry if no event log service is
            // registered.
            string eventMessage = reason.Replace($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}: ", string.Empty, StringComparison.Ordinal);
            GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(
                new GenericEventLogEntry(DateTime.Now, new[] { eventMessage }, null));
        }

        public IEnumerable<(IStoredFile StoredFile, ITargetStorage TargetStorage)> GetPendingTargetStorageTransfers()
        {
            return GetPendingTargetStorageTransfersInternal(false);
        }

        /// <summary>
        /// Builds the list of stored file and enabled target storage pairs, grouped through the
        /// distinct recording configurations that the stored files point to. Any exception is
        /// logged as a warning and yields an empty sequence, so callers cannot tell a failure from
        /// having no work.
        /// </summary>
        private IEnumerable<(IStoredFile StoredFile, ITargetStorage TargetStorage)> GetPendingTargetStorageTransfersInternal(bool allowOldFileByAgeFallback)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                return Enumerable.Empty<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();
            }

            try
            {
                var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
                // Works on a stable snapshot so that files added or removed during enumeration do
                // not break the loop. An empty snapshot returns at once.
                var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(
                    configuration.StoredRecordingFiles,
                    "GetPendingTargetStorageTransfers.StoredFiles");

                if (storedFilesSnapshot.Count == 0)
                {
                    return Enumerable.Empty<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();
                }

                // Null files and null configurations are dropped. Distinct uses the
                // configurations' default equality, so several files that share one configuration
                // give one entry and each storage is checked once.
                var recordingConfigurations =
                    storedFilesSnapshot
                        .Where(sf => sf != null)
                        .Select(sf => sf.GetRecordingConfiguration())
                        .Where(rc => rc != null)
                        .Cast<IRecordingConfiguration>()
                        .Distinct()
                        .ToList();

                if (recordingConfigurations.Count == 0)
                {
                    return Enumerable.Empty<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();
                }

                var results = new List<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();

                foreach (var recordingConfiguration in recordingConfigurations)
                {
                    var targetStoragesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(
                        recordingConfiguration.TargetStorages,
                        "GetPendingTargetStorageTransfers.TargetStorages");

                    foreach (var targetStorage in targetStoragesSnapshot.Where(ts => ts.IsEnabled))
                    {
                        // The per-storage check receives the live StoredRecordingFiles collection,
                        // not the snapshot above, so it can see files that arrived after the
                        // snapshot was taken.
                        var pendingTransfers = GetPendingTransfersForTargetStorageInternal(
                            configuration.StoredRecordingFiles,
                            recordingConfiguration,
                            targetStorage,
                            allowOldFileByAgeFallback);
                        foreach (var pendingTransfer in pendingTransfers)
                        {
                            results.Add((pendingTransfer, targetStorage));
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.GetPendingTargetStorageTransfers failed: {ex}");
                return Enumerable.Empty<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();
            }
        }

        /// <summary>
        /// Returns a list copied from the active-transfer dictionary values, so callers can
        /// enumerate it while transfers start and finish. The Player runtime and an empty
        /// dictionary return an empty sequence without copying.
        /// </summary>
        public IEnumerable<(IStoredFile StoredFile, ITargetStorage TargetStorage)> GetActiveTargetStorageTransfers()
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player || this._activeTargetStorageTransfers.IsEmpty)
            {
                return Enumerable.Empty<(IStoredFile StoredFile, ITargetStorage TargetStorage)>();
            }

            return this._activeTargetStorageTransfers.Values.ToList();
        }
    }
}
