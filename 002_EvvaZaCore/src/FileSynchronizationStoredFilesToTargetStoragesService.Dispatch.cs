using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// The part that no other file holds: dispatching the pending transfers of every target storage as
/// background tasks within the global and per-target limits, settling them, and the per-file scan
/// cooldown.
/// </summary>
internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService
{
    private static readonly TimeSpan TransferStartWaitTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Usable limits are positive; anything else falls back to <paramref name="fallback"/>.
    /// </summary>
    private static int SanitizeConcurrentTransferLimit(int configuredLimit, int fallback)
    {
        return configuredLimit > 0 ? configuredLimit : fallback;
    }

    /// <summary>
    /// Each refusal doubles the file's wait before its next scan, from 1 s up to 8 s.
    /// </summary>
    private void SetTransferCooldown(IStoredFile storedFile, DateTime nowUtc)
    {
        int attempts = _transferScanCooldownAttempts.AddOrUpdate(storedFile.Identifier, 1, (_, previous) => Math.Min(previous + 1, 16));
        double seconds = Math.Min(TransferScanCooldownMax.TotalSeconds, TransferScanCooldownMin.TotalSeconds * Math.Pow(2, attempts - 1));
        _transferScanCooldowns[storedFile.Identifier] = nowUtc.AddSeconds(seconds);
    }

    private void ResetTransferCooldown(IStoredFile storedFile)
    {
        _transferScanCooldowns.TryRemove(storedFile.Identifier, out _);
        _transferScanCooldownAttempts.TryRemove(storedFile.Identifier, out _);
    }

    private bool IsInTransferCooldown(IStoredFile storedFile, DateTime nowUtc)
    {
        return _transferScanCooldowns.TryGetValue(storedFile.Identifier, out DateTime until) && until > nowUtc;
    }

    /// <summary>
    /// Starts the pending transfers of all targets, oldest recording first across targets, as long as
    /// the global limiter and the target's own limiter have a free slot.
    /// </summary>
    private void ProcessTransfersWithGlobalPriority(
        ConcurrentObservableCollection<IStoredFile> storedFiles,
        List<TargetTransferContext> targetContexts,
        SemaphoreLimiter globalLimiter)
    {
        var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(storedFiles, nameof(ProcessTransfersWithGlobalPriority));
        var recordingConfigurations = storedFilesSnapshot
            .Where(sf => sf != null)
            .Select(sf => sf.GetRecordingConfiguration())
            .Where(rc => rc != null)
            .Cast<IRecordingConfiguration>()
            .Distinct()
            .ToList();

        var nowUtc = DateTime.UtcNow;
        var candidates = new List<(IStoredFile StoredFile, IRecordingConfiguration RecordingConfig, TargetTransferContext Context)>();
        foreach (var context in targetContexts)
        {
            foreach (var recordingConfig in recordingConfigurations.Where(rc => rc.TargetStorages.Any(ts => ts.Identifier == context.TargetStorage.Identifier)))
            {
                foreach (var storedFile in GetPendingTransfersForTargetStorage(storedFiles, recordingConfig, context.TargetStorage))
                {
                    if (IsInTransferCooldown(storedFile, nowUtc) || ShouldSkipDueToRetention(storedFile, recordingConfig))
                    {
                        continue;
                    }

                    candidates.Add((storedFile, recordingConfig, context));
                }
            }
        }

        var fullTargets = new HashSet<Guid>();
        foreach (var (storedFile, recordingConfig, context) in candidates.OrderBy(c => c.StoredFile.CreatedAt))
        {
            if (CoreInitializer.HasBeenShutdown || IsNewTransferSchedulingPaused)
            {
                return;
            }

            var targetStorage = context.TargetStorage;
            if (fullTargets.Contains(targetStorage.Identifier) || IsTransferRunning(storedFile.Identifier, targetStorage.Identifier))
            {
                continue;
            }

            var device = storedFile.GetDevice();
            if (device == null)
            {
                continue;
            }

            switch (TryAcquireTransferSlot(globalLimiter, context))
            {
                case TransferSlotAcquireResult.GlobalLimitReached:
                    Logging.Debug("Global transfer limit reached; remaining transfers wait for the next pass");
                    return;
                case TransferSlotAcquireResult.PerTargetLimitReached:
                    fullTargets.Add(targetStorage.Identifier);
                    continue;
            }

            StartTransferTask(storedFile, recordingConfig, device, context, globalLimiter);
        }
    }

    private static TransferSlotAcquireResult TryAcquireTransferSlot(SemaphoreLimiter globalLimiter, TargetTransferContext context)
    {
        if (!globalLimiter.TryWait(0))
        {
            return TransferSlotAcquireResult.GlobalLimitReached;
        }

        if (!context.PerTargetLimiter.TryWait(0))
        {
            globalLimiter.Release();
            return TransferSlotAcquireResult.PerTargetLimitReached;
        }

        return TransferSlotAcquireResult.Acquired;
    }

    private bool IsTransferRunning(Guid storedFileId, Guid targetStorageId)
    {
        return _activeTargetStorageTransfers.ContainsKey((storedFileId, targetStorageId))
            || _runningTransferTasks.Values.Any(t => t.StoredFileId == storedFileId && t.TargetStorageId == targetStorageId && !t.Task.IsCompleted);
    }

    private void StartTransferTask(IStoredFile storedFile, IRecordingConfiguration recordingConfig, IDevice device, TargetTransferContext context, SemaphoreLimiter globalLimiter)
    {
        var taskId = Guid.NewGuid();
        var startedSignal = new ManualResetEventSlim(false);
        context.IncrementActiveTransfers();
        var task = Task.Run(() =>
        {
            try
            {
                return ExecuteTransfer(
                    storedFile,
                    context.TargetStorage,
                    recordingConfig,
                    device,
                    context.MetadataDocument,
                    context.MetadataLock,
                    context.MetadataDirty,
                    context.MetadataChanges,
                    () => SetStartedSignal(startedSignal));
            }
            finally
            {
                context.PerTargetLimiter.Release();
                globalLimiter.Release();
                context.DecrementActiveTransfers();
            }
        });

        _runningTransferTasks[taskId] = new TransferTaskInfo(taskId, storedFile.Identifier, context.TargetStorage.Identifier, context, task, startedSignal);
        task.ContinueWith(_ => SettleTransferTask(taskId), TaskScheduler.Default);

        // Waiting for the upload to begin keeps the oldest recordings first on the wire.
        try
        {
            startedSignal.Wait(TransferStartWaitTimeout);
        }
        catch (ObjectDisposedException ex)
        {
            Logging.Debug(ex);
        }
    }

    private static void SetStartedSignal(ManualResetEventSlim startedSignal)
    {
        try
        {
            startedSignal.Set();
        }
        catch (ObjectDisposedException ex)
        {
            // Shutdown already gave up on this transfer and released its signal.
            Logging.Debug(ex);
        }
    }

    /// <summary>
    /// Counts a finished transfer for its target's health, once, and writes the target's metadata
    /// when its last running transfer changed it.
    /// </summary>
    private void SettleTransferTask(Guid taskId)
    {
        if (!_runningTransferTasks.TryRemove(taskId, out var transferTaskInfo))
        {
            return;
        }

        transferTaskInfo.StartedSignal.Dispose();
        var targetStorage = transferTaskInfo.Context.TargetStorage;
        if (transferTaskInfo.Task.IsCompletedSuccessfully)
        {
            var result = transferTaskInfo.Task.Result;
            if (result.Result == TransferResult.Success)
            {
                RegisterTargetStorageSuccess(targetStorage);
                MarkSuccessfulTransfer();
            }
            else if (result.Result == TransferResult.Failed && result.CountFailureForTargetStorage)
            {
                RegisterTargetStorageFailure(targetStorage);
            }
        }
        else
        {
            Logging.Error($"File transfer task to '{targetStorage.Name}' ended abnormally: {transferTaskInfo.Task.Exception}");
            RegisterTargetStorageFailure(targetStorage);
        }

        if (transferTaskInfo.Context.ActiveTransfers == 0)
        {
            PersistTransferContextMetadata(transferTaskInfo.Context);
        }
    }

    private void PersistTransferContextMetadata(TargetTransferContext context)
    {
        if (AppRuntime.AppRuntimeType == AppRuntimeType.Player || !context.MetadataDirty.IsDirty)
        {
            return;
        }

        try
        {
            var targetStorage = context.TargetStorage;
            if (!FileSynchronizationMetadataLock.TryAcquireTargetStorageMetadataLock(targetStorage.Identifier, TimeSpan.FromSeconds(MetadataLockAcquireTimeoutSeconds), out var metadataLease))
            {
                // Kept pending; the next pass that changes this target saves it again.
                FileSynchronizationServiceMetadataCache.StorePendingTargetStorageMetadata(targetStorage, context.MetadataDocument);
                return;
            }

            using (metadataLease)
            {
                var loadResult = TargetStorageMetadataManager.LoadWithStatus(targetStorage);
                if (loadResult.IsLoadFailure)
                {
                    FileSynchronizationServiceMetadataCache.StorePendingTargetStorageMetadata(targetStorage, context.MetadataDocument);
                    return;
                }

                TargetStorageMetadataDocument merged;
                using (LockHelper.Enter(context.MetadataLock, false))
                {
                    merged = TargetStorageMetadataManager.Merge(loadResult.Document, context.MetadataDocument, context.MetadataChanges, false);
                    context.MetadataChanges.Clear();
                    context.MetadataDirty.IsDirty = false;
                }

                FileSynchronizationServiceMetadataCache.TrySaveTargetStorageMetadata(targetStorage, merged);
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"Saving metadata of target storage '{context.TargetStorage.Name}' after transfers failed: {ex}");
        }
    }
}
