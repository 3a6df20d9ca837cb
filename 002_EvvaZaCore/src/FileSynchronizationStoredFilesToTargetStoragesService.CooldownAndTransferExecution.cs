/*
 * Finishes and bookkeeps transfers of stored files to target storages: it runs one transfer
 * attempt, tracks per-storage failures and cooldowns, reports health, and drains running transfers
 * at shutdown. ExecuteTransfer first checks the scheduling pause and the storage cooldown, then
 * ProcessFileTransferToTargetStorage runs ordered skip checks before PerformFileTransfer does the
 * copy. Failed attempts feed RegisterTargetStorageFailure, which counts consecutive failures per
 * storage identifier and starts a cooldown once the threshold is reached. A success clears that
 * state. IsTargetStorageInCooldown lifts an expired cooldown and lowers the count by one. Cooldown
 * and metadata-lock warnings are throttled per storage to one per five minutes through timestamp
 * dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
{
    /// <summary>
    /// Waits up to timeout for the transfers running at call time, then settles each one.
    /// Unfinished tasks are recorded as a Failure process on the stored file and their tracking
    /// entries are removed. Finished tasks have their result applied to the storage's success or
    /// failure state.
    /// </summary>
    internal void WaitForTransfersToComplete(TimeSpan timeout)
    {
        // The snapshot fixes which tasks are waited on, so transfers started after this point are
        // not part of the shutdown wait, and the loop below does not enumerate a dictionary that
        // other threads change.
        KeyValuePair<Guid, TransferTaskInfo>[] snapshot = _runningTransferTasks.ToArray();
        if (snapshot.Length == 0)
            return;

        Task<TransferTaskResult>[] transferTasks = snapshot
            .Select(t => t.Value.Task)
            .ToArray();

        try
        {
            // On timeout WaitAll returns false without throwing, so unfinished tasks are found
            // afterwards through IsCompleted. If all tasks finish in time and any faulted or was
            // canceled, it throws AggregateException; the per-task handling below still runs.
            Task.WaitAll(transferTasks, timeout);
        }
        catch (AggregateException ex)
        {
            Logging.Debug(ex);
            foreach (Exception inner in ex.InnerExceptions)
                Logging.Error($"Error while waiting for file transfers to complete during shutdown: {inner}");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"Unexpected error while waiting for file transfers to complete during shutdown: {ex}");
        }

        foreach ((Guid transferTaskId, TransferTaskInfo transferTaskInfo) in snapshot)
        {
            if (!transferTaskInfo.Task.IsCompleted)
            {
                // This tuple is the key shared by _activeTargetStorageTransfers, the start-time
                // map and the speed tracker.
                var transferKey = (transferTaskInfo.StoredFileId, transferTaskInfo.TargetStorageId);
                Logging.Warning($"File transfer task for storedFile={transferKey.Item1} to targetStorage={transferKey.Item2} timed out after {timeout.TotalSeconds} seconds during shutdown");

                if (_activeTargetStorageTransfers.TryRemove(transferKey, out var activeTransfer))
                {
                    try
                    {
                        // A Failure process is added only when this call removed the active
                        // transfer entry, so a transfer already removed elsewhere is not marked a
                        // second time.
                        activeTransfer.StoredFile.TargetStorageFileProcesses.Add(new TargetStorageFileProcess(activeTransfer.TargetStorage, TargetStorageFileProcessState.Failure));
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"Failed to mark timed-out transfer as failure: {ex}");
                    }
                }

                _activeTargetStorageTransferStartTimes.TryRemove(transferKey, out _);
                TargetTransferSpeedTracker.EndTransfer(transferKey.Item1, transferKey.Item2);
                // The signal is disposed only when this call wins the removal, so two paths cannot
                // dispose the same signal.
                if (_runningTransferTasks.TryRemove(transferTaskId, out _))
                    transferTaskInfo.StartedSignal.Dispose();
                continue;
            }

            // A failed removal means another path already took this task, so its result is not
            // applied twice.
            if (!_runningTransferTasks.TryRemove(transferTaskId, out _))
                continue;

            transferTaskInfo.StartedSignal.Dispose();
            TransferTaskResult result;
            if (transferTaskInfo.Task.IsFaulted)
            {
                Logging.Error($"File transfer task failed: {transferTaskInfo.Task.Exception}");
                // Faults and cancellations count against the target storage like an ordinary
                // failure.
                result = new TransferTaskResult(TransferResult.Failed, 0, CountFailureForTargetStorage: true);
            }
            else if (transferTaskInfo.Task.IsCanceled)
            {
                Logging.Warning("File transfer task was canceled");
                result = new TransferTaskResult(TransferResult.Failed, 0, CountFailureForTargetStorage: true);
            }
            else
            {
                // Reading Result does not block here because the task has completed and is neither
                // faulted nor canceled.
                result = transferTaskInfo.Task.Result;
            }

            // Skipped results change no health state. A Failed result with
            // CountFailureForTargetStorage false had its failure registered inside ExecuteTransfer
            // already.
            switch (result.Result)
            {
                case TransferResult.Success:
                    RegisterTargetStorageSuccess(transferTaskInfo.Context.TargetStorage);
                    break;
                case TransferResult.Failed:
                    if (result.CountFailureForTargetStorage)
                        RegisterTargetStorageFailure(transferTaskInfo.Context.TargetStorage);
                    break;
            }
        }
    }

    /// <summary>
    /// Uses the configured timeout when a configuration is on the shelf; otherwise uses the
    /// IniConfiguration default. The value is not range-checked here.
    /// </summary>
    private int GetTargetStorageTimeoutSeconds()
    {
        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out IIniConfiguration? configuration) && configuration != null)
            return configuration.TargetStorageTimeoutSeconds;
        return IniConfiguration.DefaultTargetStorageTimeoutSeconds;
    }

    private int GetUsedStorageTimeoutSeconds()
    {
        int configured = GetTargetStorageTimeoutSeconds();
        if (configured <= 0)
            configured = IniConfiguration.DefaultTargetStorageTimeoutSeconds;

        // Clamps to between 1 second and UsedStorageTimeoutCapSeconds. For example, a configured
        // -5 is first replaced by the default and then clamped; a value above the cap becomes the
        // cap.
        return Math.Min(Math.Max(1, configured), UsedStorageTimeoutCapSeconds);
    }

    private int GetTargetStorageFailureThreshold()
    {
        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out IIniConfiguration? configuration) && configuration != null)
            return Math.Max(1, configuration.TargetStorageFailureThreshold);
        return 3;
    }

    private TimeSpan GetTargetStorageFailureCooldown()
    {
        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out IIniConfiguration? configuration) && configuration != null)
            return TimeSpan.FromMinutes(Math.Max(1, configuration.TargetStorageFailureCooldownMinutes));
        return TimeSpan.FromMinutes(5);
    }

    /// <summary>
    /// Besides answering, this logs the cooldown (throttled) when the storage is skipped.
    /// </summary>
    private bool ShouldSkipTargetStorageDueToCooldown(ITargetStorage targetStorage)
    {
        DateTime cooldownUntilUtc;
        if (!IsTargetStorageInCooldown(targetStorage, out cooldownUntilUtc))
            return false;

        TryLogTargetStorageCooldown(targetStorage, cooldownUntilUtc);

        return true;
    }

    private bool IsTargetStorageInCooldown(ITargetStorage targetStorage, out DateTime cooldownUntilUtc)
    {
        cooldownUntilUtc = default;
        if (targetStorage == null)
            return false;

        // Storages with no failure state, or with failures below the threshold (no
        // CooldownUntilUtc), are never in cooldown.
        if (!_targetStorageFailureStates.TryGetValue(targetStorage.Identifier, out var state))
            return false;

        if (!state.CooldownUntilUtc.HasValue)
            return false;

        var now = DateTime.UtcNow;
        // An expired cooldown is lifted here, lazily, on the next check. Example with threshold 3:
        // three failures start a cooldown; after expiry the count drops to 2, so one more failure
        // reaches 3 again and restarts the cooldown at once.
        if (state.CooldownUntilUtc.Value <= now)
        {
            int reducedFailures = Math.Max(1, state.ConsecutiveFailures - 1);
            // The update lambda recomputes from the current entry rather than the earlier read, so
            // failures registered by other threads in between are respected.
            _targetStorageFailureStates.AddOrUpdate(
                targetStorage.Identifier,
                _ => new TargetStorageFailureState(reducedFailures, state.LastFailureAtUtc, null),
                static (_, existing) => existing with { ConsecutiveFailures = Math.Max(1, existing.ConsecutiveFailures - 1), CooldownUntilUtc = null });
            // Clearing the log timestamp lets the next cooldown be logged immediately instead of
            // waiting out the five-minute throttle.
            _targetStorageCooldownLogTimestamps.TryRemove(targetStorage.Identifier, out _);
            return false;
        }

        cooldownUntilUtc = state.CooldownUntilUtc.Value;

        return true;
    }

    private void RegisterTargetStorageFailure(ITargetStorage targetStorage)
    {
        if (targetStorage == null)
            return;

        // Health is set to Failed on every registered failure, even one below the cooldown
        // threshold.
        _targetStorageSynchronizationHealthStates[targetStorage.Identifier] = TargetStorageSynchronizationHealthState.Failed;

        var nowUtc = DateTime.UtcNow;
        int threshold = GetTargetStorageFailureThreshold();
        TimeSpan cooldown = GetTargetStorageFailureCooldown();

        // Trace with threshold 3 and a five-minute cooldown: the first and second failures only
        // raise the count; the third sets CooldownUntilUtc to now plus five minutes. While that
        // cooldown is active, further failures return the entry unchanged: they are not counted
        // and LastFailureAtUtc keeps its value.
        TargetStorageFailureState updatedState = _targetStorageFailureStates.AddOrUpdate(
            targetStorage.Identifier,
            _ =>
            {
                int consecutiveFailures = 1;
                if (consecutiveFailures >= threshold)
                    return new TargetStorageFailureState(consecutiveFailures, nowUtc, nowUtc.Add(cooldown));

                return new TargetStorageFailureState(consecutiveFailures, nowUtc, null);
            },
            (_, existing) =>
            {
                if (existing.CooldownUntilUtc.HasValue && existing.CooldownUntilUtc.Value > nowUtc)
                    return existing;

                int consecutiveFailures = existing.ConsecutiveFailures + 1;
                // Below the threshold the previous cooldown value is carried over. It can only be
                // a past time, because active cooldowns returned early above, and
                // IsTargetStorageInCooldown clears a past time.
                DateTime? newCooldownUntilUtc = existing.CooldownUntilUtc;
                if (consecutiveFailures >= threshold)
                    newCooldownUntilUtc = nowUtc.Add(cooldown);

                return existing with
                {
                    ConsecutiveFailures = consecutiveFailures,
                    LastFailureAtUtc = nowUtc,
                    CooldownUntilUtc = newCooldownUntilUtc
                };
            });

        // Only an active cooldown is announced, including one that was already running.
        if (updatedState.CooldownUntilUtc.HasValue && updatedState.CooldownUntilUtc.Value > nowUtc)
            TryLogTargetStorageCooldown(targetStorage, updatedState.CooldownUntilUtc.Value);
    }

    /// <summary>
    /// One success resets the storage completely: the failure count, the cooldown and the log
    /// throttle, so later failures count again from 1.
    /// </summary>
    private void RegisterTargetStorageSuccess(ITargetStorage targetStorage)
    {
        if (targetStorage == null)
            return;

        _targetStorageSynchronizationHealthStates[targetStorage.Identifier] = TargetStorageSynchronizationHealthState.Succeeded;
        _targetStorageFailureStates.TryRemove(targetStorage.Identifier, out _);
        _targetStorageCooldownLogTimestamps.TryRemove(targetStorage.Identifier, out _);
    }

    public TargetStorageSynchronizationHealthState GetTargetStorageSynchronizationHealthState(Guid targetStorageIdentifier)
    {
        // Storages that never finished a counted attempt report Unknown.
        if (!_targetStorageSynchronizationHealthStates.TryGetValue(targetStorageIdentifier, out TargetStorageSynchronizationHealthState state))
            return TargetStorageSynchronizationHealthState.Unknown;

        return state;
    }

    private void TryLogTargetStorageCooldown(ITargetStorage targetStorage, DateTime cooldownUntilUtc)
    {
        if (targetStorage == null)
            return;

        var now = DateTime.UtcNow;
        // DateTime.MinValue marks "never logged", so the first cooldown for a storage is always
        // logged. After that, repeats within five minutes are dropped.
        var lastLogged = _targetStorageCooldownLogTimestamps.GetOrAdd(targetStorage.Identifier, DateTime.MinValue);
        if (lastLogged != DateTime.MinValue && (now - lastLogged).TotalMinutes < 5)
            return;

        _targetStorageCooldownLogTimestamps[targetStorage.Identifier] = now;

        // The identifier stands in for the display name when Name is null.
        string targetStorageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
        string until = cooldownUntilUtc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        Logging.Warning($"Target storage '{targetStorageName}' is in cooldown until {until} UTC. Skipping transfers.");

        // The event log entry is written only when an event log service is on the shelf.
        IEventLogService? eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
        eventLogService?.AddLogEntry(new GenericEventLogEntry(
            DateTime.Now,
            new[] { $"Target storage '{targetStorageName}' is in cooldown until {until} UTC. Transfers are temporarily skipped." },
            new[] { targetStorage.Identifier }));
    }

    private void TryLogTargetStorageMetadataLockBusy(ITargetStorage targetStorage, TimeSpan timeout)
    {
        if (targetStorage == null)
            return;

        var now = DateTime.UtcNow;
        // Uses its own timestamp map, so metadata-lock warnings and cooldown warnings are
        // throttled independently, each to once per five minutes per storage.
        var lastLogged = _targetStorageMetadataLockLogTimestamps.GetOrAdd(targetStorage.Identifier, DateTime.MinValue);
        if (lastLogged != DateTime.MinValue && (now - lastLogged).TotalMinutes < 5)
            return;

        _targetStorageMetadataLockLogTimestamps[targetStorage.Identifier] = now;

        string targetStorageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
        string timeoutSeconds = CoreHelper.ToStringInvariant(timeout.TotalSeconds);
        Logging.Warning($"Target storage '{targetStorageName}' metadata lock busy; skipping transfer setup after {timeoutSeconds}s.");
    }

    /// <summary>
    /// Runs one transfer attempt and turns its outcome into a TransferTaskResult. When a failure is
    /// registered here, CountFailureForTargetStorage is returned false so the caller does not count
    /// it again.
    /// </summary>
    private TransferTaskResult ExecuteTransfer(
        IStoredFile storedFile,
        ITargetStorage targetStorage,
        IRecordingConfiguration recordingConfig,
        IDevice device,
        TargetStorageMetadataDocument metadataDocument,
        object metadataLock,
        MetadataDirtyTracker metadataDirty,
        TargetStorageMetadataChangeSet metadataChanges,
        Action? onTransferStarting)
    {
        string storageHandlerType = targetStorage.StorageHandler?.GetType().Name ?? "UnknownStorageHandler";
        string targetStorageName = targetStorage.Name ?? targetStorage.Identifier.ToString();

        // SignalStarted clears the captured delegate with Interlocked.Exchange, so
        // onTransferStarting runs at most once across every return path, the catch block and the
        // nested calls it is passed to.
        var startSignaled = onTransferStarting;
        void SignalStarted()
        {
            if (Interlocked.Exchange(ref startSignaled, null) != null)
                onTransferStarting!();
        }

        var attemptContext = new TransferAttemptContext();

        try
        {
            // The pause flag is read under its lock. A paused scheduler yields Skipped, which
            // counts neither as success nor as failure.
            using (LockHelper.Enter(_newTransferSchedulingPauseLock, false))
            {
                if (IsNewTransferSchedulingPaused)
                {
                    SignalStarted();
                    return new TransferTaskResult(TransferResult.Skipped, 0L, CountFailureForTargetStorage: false);
                }
            }

            Logging.Debug($"Dispatching transfer task for '{storedFile.FileName}' to '{targetStorageName}' via {storageHandlerType}.");

            // Storages in cooldown are skipped before any metadata or remote work, and the skip is
            // not counted as another failure.
            if (ShouldSkipTargetStorageDueToCooldown(targetStorage))
            {
                SignalStarted();
                return new TransferTaskResult(TransferResult.Skipped, 0L, CountFailureForTargetStorage: false);
            }
            var transferResult = ProcessFileTransferToTargetStorage(storedFile, targetStorage, recordingConfig, device, metadataDocument, metadataLock, metadataDirty, metadataChanges, attemptContext, SignalStarted);

            // Bytes are reported only on success, rounded half away from zero; for example, a Size
            // of 1023.5 gives 1024.
            long bytesTransferred = transferResult == TransferResult.Success
                ? Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero))
                : 0;

            // The attempt context decides whether this failure counts against the storage; a
            // preflight that confirmed the file calls SuppressTargetStorageFailure on it.
            bool countFailureForTargetStorage = attemptContext.ShouldRegisterTargetStorageFailure;
            if (transferResult == TransferResult.Failed && countFailureForTargetStorage)
            {
                RegisterTargetStorageFailure(targetStorage);
                countFailureForTargetStorage = false;
            }

            return new TransferTaskResult(transferResult, bytesTransferred, CountFailureForTargetStorage: countFailureForTargetStorage);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            // Signals here too so anything waiting for the start is released even when an
            // exception is thrown before the transfer reached that point.
            SignalStarted();

            Logging.Error($"File transfer task failed for '{storedFile.FileName}' to '{targetStorageName}' via {storageHandlerType}: {ex}");
            // The event log reason depends on whether IsTimeoutException classifies the exception
            // as a timeout.
            string failureReason = IsTimeoutException(ex)
                ? EvvaZa.Core.Properties.Resources.TransferFailureReasonTimeout
                : EvvaZa.Core.Properties.Resources.TransferFailureReasonError;
            AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, failureReason);

            bool countFailureForTargetStorage = attemptContext.ShouldRegisterTargetStorageFailure;
            if (countFailureForTargetStorage)
            {
                RegisterTargetStorageFailure(targetStorage);
                countFailureForTargetStorage = false;
            }

            return new TransferTaskResult(TransferResult.Failed, 0L, CountFailureForTargetStorage: countFailureForTargetStorage);
        }
    }

    /// <summary>
    /// Runs the ordered checks for one file and storage. Every early Skipped return invokes
    /// onTransferStarting so the caller is released, and only a successful copy or a verified
    /// earlier success upserts the metadata entry.
    /// </summary>
    private TransferResult ProcessFileTransferToTargetStorage(
        IStoredFile storedFile,
        ITargetStorage targetStorage,
        IRecordingConfiguration recordingConfig,
        IDevice device,
        TargetStorageMetadataDocument metadataDocument,
        object metadataLock,
        MetadataDirtyTracker metadataDirty,
        TargetStorageMetadataChangeSet metadataChanges,
        TransferAttemptContext attemptContext,
        Action? onTransferStarting)
    {
        // Safety invariant: Player runtime must never replicate/transfer files.
        if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
        {
            Logging.Debug($"Skipping transfer of '{storedFile.FileName}' to '{targetStorage.Name}' in Player runtime (read-only).");
            return TransferResult.Skipped;
        }

        // Looks up this storage's existing process by Identifier; entries with a null
        // TargetStorage are ignored.
        var targetStorageFileProcess = storedFile.TargetStorageFileProcesses
            .FirstOrDefault(p => p.TargetStorage != null && p.TargetStorage.Identifier == targetStorage.Identifier);

        // A file already recorded as Success is not copied again. It is only verified, and the
        // metadata entry is refreshed when verification passes.
        if (targetStorageFileProcess != null && targetStorageFileProcess.State == TargetStorageFileProcessState.Success)
        {
            if (!VerifyFileInTargetStorage(storedFile, targetStorage, targetStorageFileProcess, metadataDocument, metadataLock, metadataDirty, metadataChanges))
            {
                onTransferStarting?.Invoke();
                return TransferResult.Skipped;
            }

            UpdateMetadataDocument(metadataLock, metadataDirty, metadataChanges, TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert, storedFile,
                () => TargetStorageMetadataManager.UpsertEntryFromStoredFile(metadataDocument, storedFile));
            onTransferStarting?.Invoke();
            return TransferResult.Skipped;
        }

        // Files that IsFileReadyForTransfer rejects are skipped for now.
        if (!IsFileReadyForTransfer(storedFile, recordingConfig))
        {
            onTransferStarting?.Invoke();
            return TransferResult.Skipped;
        }

        // The preflight can mark the file synchronized without copying when the target already
        // holds it.
        if (TryMarkFileAsSynchronizedFromPreflight(storedFile, targetStorage, recordingConfig, targetStorageFileProcess, metadataDocument, metadataLock, metadataDirty, metadataChanges, attemptContext))
        {
            onTransferStarting?.Invoke();
            return TransferResult.Skipped;
        }

        // Files that fail CheckStorageLimitsBeforeTransfer are skipped before any copy begins.
        if (!CheckStorageLimitsBeforeTransfer(storedFile, targetStorage, recordingConfig))
        {
            onTransferStarting?.Invoke();
            return TransferResult.Skipped;
        }

        var transferOutcome = PerformFileTransfer(storedFile, targetStorage, targetStorageFileProcess, device, recordingConfig, attemptContext, onTransferStarting);
        // Metadata is upserted only on success, so failed or skipped copies leave the document
        // unchanged.
        if (transferOutcome == TransferResult.Success)
        {
            UpdateMetadataDocument(metadataLock, metadataDirty, metadataChanges, TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert, storedFile,
                () => TargetStorageMetadataManager.UpsertEntryFromStoredFile(metadataDocument, storedFile));
        }
        return transferOutcome;
    }

    /// <summary>
    /// Returns true when the target is shown to already hold the file: either a usable metadata
    /// entry exists, or the remote size equals the local size. Missing inputs, an unreadable local
    /// size, errors or a size mismatch return false, and the transfer then proceeds.
    /// </summary>
    private bool TryMarkFileAsSynchronizedFromPreflight(
        IStoredFile storedFile,
        ITargetStorage targetStorage,
        IRecordingConfiguration? recordingConfig,
        ITargetStorageFileProcess? existingProcess,
        TargetStorageMetadataDocument metadataDocument,
        object metadataLock,
        MetadataDirtyTracker metadataDirty,
        TargetStorageMetadataChangeSet metadataChanges,
        TransferAttemptContext attemptContext)
    {
        if (storedFile == null || targetStorage == null || recordingConfig == null || targetStorage.StorageHandler == null)
            return false;

        if (string.IsNullOrWhiteSpace(storedFile.FileName) || string.IsNullOrWhiteSpace(storedFile.FilePath))
            return false;

        if (!TryGetCurrentLocalFileSize(storedFile, out long localFileSize))
            return false;

        // The stored size is brought in line with the disk before it is compared with metadata and
        // with the remote size.
        SyncStoredFileSizeWithDisk(storedFile, localFileSize);
        TargetStorageMetadataEntry? metadataEntry;
        // The lookup is done under metadataLock because the document is shared with other
        // transfers to the same storage.
        using (LockHelper.Enter(metadataLock, true))
            metadataEntry = metadataDocument.FindEntry(storedFile.DeviceIdentifier, storedFile.RecordingConfigurationIdentifier, storedFile.FileName);

        if (IsMetadataEntryUsableForPreflight(storedFile, recordingConfig, metadataEntry, localFileSize))
        {
            Logging.Debug($"Preflight skip for '{storedFile.FileName}' on target storage '{targetStorage.Name}': metadata confirms existing file.");
            ApplyPreflightSynchronizedState(storedFile, targetStorage, existingProcess, metadataDocument, metadataLock, metadataDirty, metadataChanges);
            // A confirmed file makes the attempt a skip, and the context is marked so that no
            // failure is counted for this storage.
            attemptContext.SuppressTargetStorageFailure();
            return true;
        }

        // A remote query is made only when ShouldUseRemoteSizeFallbackInPreflight allows it.
        if (!ShouldUseRemoteSizeFallbackInPreflight(storedFile, recordingConfig, existingProcess, metadataEntry))
        {
            Logging.Debug($"Preflight remote check skipped for '{storedFile.FileName}' on target storage '{targetStorage.Name}': file is fresh and no prior sync hints exist.");
            return false;
        }

        int timeoutSeconds = GetTargetStorageTimeoutSeconds();
        FailableReturn<Bytes> remoteSizeResult;
        try
        {
            var operationDescription = $"Preflight remote size check for '{storedFile.FileName}' in target storage '{targetStorage.Name}'";
            // The remote call is bounded by the storage timeout (at least 1 second). On shutdown
            // or timeout the fallback yields an aborted result with a size of 0 instead of
            // blocking.
            remoteSizeResult = RunTimedOperationOrFallback(
                () => targetStorage.StorageHandler.GetFileSizeAsync(storedFile.FileName, timeoutSeconds),
                TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds)),
                operationDescription,
                (shutdownRequested, waitedTimeout) => CreateAbortedStorageOperationResult(new Bytes(0), operationDescription, shutdownRequested, waitedTimeout));
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"Preflight remote check failed for '{storedFile.FileName}' in target storage '{targetStorage.Name}': {ex}");
            return false;
        }

        if (!remoteSizeResult.HasNoExceptions)
        {
            // Missing-file errors are expected when the file has not been transferred yet, so only
            // other errors are logged.
            if (!HasOnlyMissingFileExceptions(remoteSizeResult.Exceptions))
                Logging.Warning($"Preflight remote check for '{storedFile.FileName}' in target storage '{targetStorage.Name}' failed: {string.Join("; ", remoteSizeResult.Exceptions.Select(e => e.ToString()))}");
            return false;
        }

        // Any size difference means the transfer must run; for example, 1000 bytes locally against
        // 800 remotely returns false.
        if (remoteSizeResult.Data.ToLong() != localFileSize)
            return false;

        Logging.Debug($"Preflight skip for '{storedFile.FileName}' on target storage '{targetStorage.Name}': remote file already exists with matching size.");
        ApplyPreflightSynchronizedState(storedFile, targetStorage, existingProcess, metadataDocument, metadataLock, metadataDirty, metadataChanges);
        attemptContext.SuppressTargetStorageFailure();
        return true;
    }

    /// <summary>
    /// Decides whether a remote size query is worthwhile. Fixed-name recordings are never checked.
    /// Prior sync hints, an unknown creation time, creation before the application started, or a
    /// creation time in the future all force a check. Otherwise the file must be at least
    /// PreflightRemoteCheckMinimumAge old.
    /// </summary>
    private bool ShouldUseRemoteSizeFallbackInPreflight(
        IStoredFile storedFile,
        IRecordingConfiguration? recordingConfig,
        ITargetStorageFileProcess? existingProcess,
        TargetStorageMetadataEntry? metadataEntry)
    {
        // Without a stored file or recording configuration, freshness cannot be judged, so the
        // check is allowed.
        if (storedFile == null || recordingConfig == null)
            return true;

        if (IsFixedNameRecording(recordingConfig))
            return false;

        if (existingProcess != null || metadataEntry != null)
            return true;

        if (storedFile.CreatedAt == default(DateTime))
            return true;

        // Local or Unspecified kinds are converted, and ToUniversalTime treats Unspecified as
        // local time.
        DateTime createdAtUtc = storedFile.CreatedAt.Kind == DateTimeKind.Utc
            ? storedFile.CreatedAt
            : storedFile.CreatedAt.ToUniversalTime();

        DateTime? appStartUtc = null;
        IAppRuntime? appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>();
        if (appRuntime != null && appRuntime.ApplicationStartTime != default)
        {
            appStartUtc = appRuntime.ApplicationStartTime.Kind == DateTimeKind.Utc
                ? appRuntime.ApplicationStartTime
                : appRuntime.ApplicationStartTime.ToUniversalTime();
        }

        // Files created before this run started may have been transferred by an earlier run, so
        // the remote size is worth checking.
        if (appStartUtc.HasValue && createdAtUtc < appStartUtc.Value)
            return true;

        TimeSpan fileAge = DateTime.UtcNow - createdAtUtc;
        // A negative age means the creation time is ahead of the clock; the file is then checked
        // instead of being treated as fresh.
        if (fileAge < TimeSpan.Zero)
            return true;

        return fileAge >= PreflightRemoteCheckMinimumAge;
    }
}
