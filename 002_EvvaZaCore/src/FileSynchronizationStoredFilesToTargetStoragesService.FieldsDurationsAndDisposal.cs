/*
 * Holds the synchronization service's shared state: locks, timing fields, concurrent maps keyed by
 * stored-file and target-storage ids, a global transfer limiter and fixed time spans. It also
 * backfills missing durations in target metadata and shuts the service down.
 * BackfillMissingMetadataDurations matches metadata entries to stored recordings through
 * BuildEntryKey, lets EnsureStoredFileDuration reuse or probe a duration, and records each updated
 * entry in the change set. Dispose(bool) calls StopTimers first and waits up to 60 seconds for
 * running transfers only when the core has shut down. It then disposes the timers, the limiters
 * (only if no transfer task remains) and the cancellation source.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// Synchronizes recorded video and audio files from the local filesystem to configured cloud storages.
/// </summary>
internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
{
    private readonly object _targetStorageTransferLock = new object();
    private readonly object _targetStorageCleanupLock = new object();
    private readonly object _restartLock = new object();
    private readonly object _newTransferSchedulingPauseLock = new object();
    /// <summary>
    /// Disposed last in Dispose(true), after the wait for transfers, so it stays usable while
    /// running tasks observe the shutdown.
    /// </summary>
    private readonly CancellationTokenSource _shutdownCancellationSource = new();
    private DateTime _lastRestartTime = DateTime.Now;
    private static readonly TimeSpan[] StallRestartBackoffSteps = new[]
    {
        TimeSpan.FromMinutes(1),
        TimeSpan.FromMinutes(5),
        TimeSpan.FromMinutes(15),
        TimeSpan.FromMinutes(30)
    };
    /// <summary>
    /// Static, so this timestamp and the counter below are shared by every instance of the service.
    /// It starts at DateTime.MinValue ticks, meaning no attempt has been recorded yet.
    /// </summary>
    private static long _lastStallRestartAttemptAtUtcTicks = DateTime.MinValue.Ticks;
    private static int _consecutiveStallRestarts = 0;
    private DateTime _lastTransferLoopStartedAtUtc = DateTime.UtcNow;
    private DateTime _lastTransferLoopCompletedAtUtc = DateTime.UtcNow;
    /// <summary>
    /// Keyed by the (stored file, target storage) pair, so one file can be in flight to several
    /// targets at once but holds only one entry per target.
    /// </summary>
    private readonly ConcurrentDictionary<(Guid StoredFileId, Guid TargetStorageId), (IStoredFile StoredFile, ITargetStorage TargetStorage)> _activeTargetStorageTransfers = new();
    private readonly ConcurrentQueue<(IStoredFile storedFile, ITargetStorage targetStorage, DateTime completedAt, double averageSpeedKibPerSecond)> _completedTargetStorageTransfers = new();
    /// <summary>
    /// Uses the same pair key as the active-transfer map, which lets a start time be looked up for
    /// each in-flight transfer.
    /// </summary>
    private readonly ConcurrentDictionary<(Guid StoredFileId, Guid TargetStorageId), DateTime> _activeTargetStorageTransferStartTimes = new();
    private readonly ConcurrentDictionary<Guid, TransferTaskInfo> _runningTransferTasks = new();
    private readonly ConcurrentDictionary<Guid, TargetStorageFailureState> _targetStorageFailureStates = new();
    private readonly ConcurrentDictionary<Guid, TargetStorageSynchronizationHealthState> _targetStorageSynchronizationHealthStates = new();
    private readonly ConcurrentDictionary<Guid, DateTime> _targetStorageCooldownLogTimestamps = new();
    private readonly ConcurrentDictionary<Guid, DateTime> _targetStorageMetadataLockLogTimestamps = new();
    private readonly ConcurrentDictionary<Guid, DateTime> _targetStorageOnDemandCleanupLogTimestamps = new();
    private readonly ConcurrentDictionary<Guid, UsedStorageCacheEntry> _usedStorageCache = new();
    private readonly ConcurrentDictionary<Guid, TargetTransferContext> _targetTransferContexts = new();
    private readonly ConcurrentDictionary<Guid, SemaphoreLimiter> _perTargetTransferLimiters = new();
    private readonly ConcurrentDictionary<Guid, TargetStorageOnDemandCleanupState> _targetStorageOnDemandCleanupStates = new();
    private readonly ConcurrentDictionary<Guid, DateTime> _transferScanCooldowns = new();
    private readonly ConcurrentDictionary<Guid, int> _transferScanCooldownAttempts = new();
    private readonly SemaphoreLimiter _globalTransferLimiter = new(IniConfiguration.DefaultMaxConcurrentTargetStorageTransfersGlobal); // Global safety cap on simultaneous remote transfers.
    /// <summary>
    /// Starts at construction time, so time since the last success is measured from startup until a
    /// transfer actually succeeds.
    /// </summary>
    private long _lastSuccessfulTransferAtUtcTicks = DateTime.UtcNow.Ticks;
    private static readonly TimeSpan UsedStorageCacheSuccessTtl = TimeSpan.FromSeconds(60);
    /// <summary>
    /// Failure entries expire after half the success lifetime (30 s against 60 s).
    /// </summary>
    private static readonly TimeSpan UsedStorageCacheFailureTtl = TimeSpan.FromSeconds(30);
    /// <summary>
    /// The cooldown range runs from 1 to 8 seconds.
    /// </summary>
    private static readonly TimeSpan TransferScanCooldownMin = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan TransferScanCooldownMax = TimeSpan.FromSeconds(8);
    private static readonly TimeSpan PreflightRemoteCheckMinimumAge = TimeSpan.FromSeconds(90);
    /// <summary>
    /// The stability window is 2 seconds while recording is active and 1 second once it has
    /// stopped.
    /// </summary>
    private static readonly TimeSpan FileStabilityWindowWhileRecording = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan FileStabilityWindowAfterRecordingStopped = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan OnDemandStorageCleanupFailureBackoff = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan OnDemandStorageCleanupWaitTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Tracks the result of a background transfer task.
    /// </summary>
    private readonly record struct TransferTaskResult(
        TransferResult Result,
        long BytesTransfered,
        bool CountFailureForTargetStorage
    );

    /// <summary>
    /// Tracks retry cooldown state for a target storage.
    /// </summary>
    private sealed record TargetStorageFailureState(
        int ConsecutiveFailures,
        DateTime LastFailureAtUtc,
        DateTime? CooldownUntilUtc
    );

    /// <summary>
    /// Tracks a background transfer task for synchronized shutdown.
    /// </summary>
    private sealed partial record TransferTaskInfo(
        Guid TaskId,
        Guid StoredFileId,
        Guid TargetStorageId,
        TargetTransferContext Context,
        Task<TransferTaskResult> Task,
        ManualResetEventSlim StartedSignal
    );

    /// <summary>
    /// Backfills durations for metadata entries that are missing Duration.
    /// This is a best-effort migration; entries that cannot be computed (missing file, encrypted, ffprobe failure, etc.)
    /// are skipped without failing the transfer.
    /// </summary>
    /// <returns>
    /// True if at least one duration was backfilled; otherwise false.
    /// </returns>
    private bool BackfillMissingMetadataDurations(ITargetStorage targetStorage, TargetStorageMetadataDocument metadataDocument, TargetStorageMetadataChangeSet metadataChanges)
    {
        if (metadataDocument is null)
        {
            throw new ArgumentNullException(nameof(metadataDocument));
        }

        if (metadataChanges is null)
        {
            throw new ArgumentNullException(nameof(metadataChanges));
        }

        // A null or empty entry list returns false without touching the change set.
        if (metadataDocument.Entries is null || metadataDocument.Entries.Count == 0)
        {
            return false;
        }

        // Works on a snapshot list rather than the live Entries collection. An entry qualifies
        // when its duration is missing, zero or negative.
        var entriesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(metadataDocument.Entries, context: nameof(BackfillMissingMetadataDurations) + ".Entries");
        var missingDurationEntries = entriesSnapshot
            .Where(entry => entry is not null && (!entry.DurationSeconds.HasValue || entry.DurationSeconds.Value <= 0))
            .ToList();

        if (missingDurationEntries.Count == 0)
        {
            return false;
        }

        // Candidate stored files come from the runtime configuration's stored recording files. If
        // there are none, nothing can be matched.
        var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles, context: nameof(BackfillMissingMetadataDurations) + ".StoredFiles");
        if (storedFilesSnapshot.Count == 0)
        {
            return false;
        }

        // Map (device, recordingConfig, fileName) -> stored file.
        var storedByKey = storedFilesSnapshot
            .Where(sf => sf is not null && !string.IsNullOrWhiteSpace(sf.FileName))
            .GroupBy(sf => BuildEntryKey(sf.DeviceIdentifier, sf.RecordingConfigurationIdentifier, sf.FileName!), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        // Entries without a file name are dropped. Stored files whose keys match under
        // case-insensitive comparison collapse to the first one. An empty map therefore means no
        // entry can be matched.
        if (storedByKey.Count == 0)
        {
            return false;
        }

        // May be null. In that case only stored files that already carry a positive duration can
        // be backfilled.
        var videoBackendService = GlobalShelf.TryGetFromShelf<IVideoBackendService>();
        var anyUpdated = false;

        foreach (var entry in missingDurationEntries)
        {
            // Built the same way as the stored-file keys, so a metadata entry and a stored file
            // match when device id, recording configuration id and bare file name agree, ignoring
            // case.
            var key = BuildEntryKey(entry.DeviceIdentifier, entry.RecordingConfigurationIdentifier, entry.FileName);
            if (!storedByKey.TryGetValue(key, out var storedFile) || storedFile is null)
            {
                continue;
            }

            if (string.IsNullOrWhiteSpace(storedFile.FilePath) || !File.Exists(storedFile.FilePath))
            {
                continue;
            }

            // This call can probe the file and assign storedFile.Duration as a side effect.
            if (!EnsureStoredFileDuration(storedFile, videoBackendService))
            {
                continue;
            }

            // An upsert is recorded, stamped with the current UTC time, only when UpdateDuration
            // returns true. Entries that are skipped leave the change set untouched.
            if (TargetStorageMetadataManager.UpdateDuration(metadataDocument, storedFile))
            {
                Logging.Debug($"Backfilled duration for '{entry.FileName}' on target storage '{targetStorage.Name}'");
                metadataChanges.RecordUpsert(entry.DeviceIdentifier, entry.RecordingConfigurationIdentifier, entry.FileName, DateTime.UtcNow);
                anyUpdated = true;
            }
        }

        return anyUpdated;
    }

    /// <summary>
    /// The directory part of fileName is stripped and a null name becomes empty. Ids are formatted
    /// as 32 hex digits without hyphens. For example, a file name of "rec/clip.mp4" produces a key
    /// ending in "|clip.mp4".
    /// </summary>
    internal static string BuildEntryKey(Guid deviceId, Guid recordingConfigId, string fileName)
    {
        var normalized = Path.GetFileName(fileName ?? string.Empty);
        return $"{deviceId:N}|{recordingConfigId:N}|{normalized}";
    }

    /// <summary>
    /// Matches either by concrete type or, for other stored-file types, by a case-insensitive
    /// comparison of the path's extension against the supported image extensions.
    /// </summary>
    internal static bool IsImageStoredFile(IStoredFile storedFile)
    {
        ArgumentNullException.ThrowIfNull(storedFile, nameof(storedFile));
        if (storedFile is ImageStoredFile)
        {
            return true;
        }

        var extension = Path.GetExtension(storedFile.FilePath ?? string.Empty);
        return ImageStoredFile.SupportedFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
    }

    private bool EnsureStoredFileDuration(IStoredFile storedFile, IVideoBackendService? videoBackendService)
    {
        // An existing duration that is positive and not NaN is accepted without any probing.
        if (storedFile.Duration is not null)
        {
            var durationSeconds = storedFile.Duration.Value;
            if (!double.IsNaN(durationSeconds) && durationSeconds > 0)
            {
                return true;
            }
        }

        // The cheap checks (backend present, not an image, file exists, not encrypted) all run
        // before the probe, which is the only step that reads the media.
        if (videoBackendService is null)
        {
            return false;
        }

        // Duration is only relevant for video recordings.
        // Images should never be probed with ffprobe/ffmpeg.
        if (IsImageStoredFile(storedFile))
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(storedFile.FilePath) || !File.Exists(storedFile.FilePath))
        {
            return false;
        }

        // Encrypted files are never probed and report no duration.
        if (RecordingSettingEncryption.IsEncryptedFile(storedFile.FilePath))
        {
            return false;
        }

        try
        {
            // A non-positive result is treated as unknown and leaves Duration unchanged.
            var seconds = videoBackendService.GetVideoOrAudioDurationInSeconds(storedFile.FilePath);
            if (seconds <= 0)
            {
                return false;
            }

            // Storing the probed value on the stored file means later calls for the same file
            // return at the first check.
            storedFile.Duration = new Seconds(seconds);
            return true;
        }
        catch (Exception exception)
        {
            // The failure is logged and false is returned, so the backfill loop moves on to the
            // next entry instead of failing.
            Logging.Debug(exception);
            Logging.Error($"Failed to determine duration for '{storedFile.FilePath}': {exception}");
            return false;
        }
    }

    /// <summary>
    /// Change(Timeout.Infinite, Timeout.Infinite) halts a timer without disposing it. Each timer
    /// has its own try block, so one failure does not leave the others running.
    /// </summary>
    private void StopTimers()
    {
        try
        {
            _targetStorageTransferTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
        }

        try
        {
            _targetStorageCleanupTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
        }

        try
        {
            _restartTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
        }
    }

    #region IDisposable Support

    private void Dispose(bool disposing)
    {
        // _disposedValue makes repeated calls no-ops. The cleanup runs at most once.
        if (!_disposedValue)
        {
            if (disposing)
            {
                // Timers must stop first so background callbacks do not re-create
                // transfers or cleanup work while shutdown is in progress.
                StopTimers();

                // Signal all background transfer tasks to stop retrying.
                if (CoreInitializer.HasBeenShutdown)
                {
                    // Cancellation is signalled before the 60-second wait, so tasks blocked on
                    // shutdown-aware waits can wake and finish within it. Outside core shutdown
                    // there is no wait at all.
                    CancelShutdownAwareWaits();
                    WaitForTransfersToComplete(TimeSpan.FromSeconds(60));
                }

                // Timers are disposed only after the wait, so their callbacks are already disabled
                // but the timer objects outlive any transfer still finishing.
                _targetStorageTransferTimer?.Dispose();
                _targetStorageCleanupTimer?.Dispose();
                _restartTimer?.Dispose();

                // If transfers are still running after the shutdown timeout, keep the
                // limiters alive so background tasks can still release capacity and
                // clean up instead of racing disposal on a live semaphore.
                if (_runningTransferTasks.IsEmpty)
                {
                    _globalTransferLimiter.Dispose();
                    foreach (var limiter in _perTargetTransferLimiters.Values)
                    {
                        limiter.Dispose();
                    }
                }
                // Disposed whether or not transfers are still running, unlike the limiters.
                _shutdownCancellationSource.Dispose();
            }

            // Set even when disposing is false, in which case no managed cleanup was done.
            _disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(true);
        // Tells the garbage collector that no finalizer needs to run for this object after
        // explicit disposal.
        GC.SuppressFinalize(this);
    }

    #endregion
}
