/*
 * Frees space on target storages, either by age or by a size cap, and builds per-target transfer
 * contexts before handing work to the global-priority transfer loop. Both cleanup methods read one
 * setting from the recording configuration. They run the storage handler's cleanup under a timeout
 * with an aborted-result fallback, and return 1 only when files were actually deleted, otherwise
 * 0. After deletions they drop the cached used-storage figure and add an event log entry. The
 * transfer path finds unique enabled target storages, refreshes the global and per-target limiters
 * from the ini configuration, and reuses contexts cached by target identifier.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading.Channels;



namespace EvvaZa.Core
{
    /// <summary>
    /// Handles the transfer of stored files to target storages and cleanup operations.
    /// </summary>
    internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
    {
        private int CleanupTargetStorageByRetention(ITargetStorage targetStorage, IRecordingConfiguration recordingConfig)
        {
            // Only the first RecordingSettingKeepOnlyForXAmountOfTime counts; with no specific
            // configuration or no such setting nothing is deleted and 0 is returned.
            var retentionSetting = recordingConfig.SpecificRecordingConfiguration?.RecordingSettings.OfType<RecordingSettingKeepOnlyForXAmountOfTime>().FirstOrDefault();
            if (retentionSetting == null)
            {
                return 0;
            }

            // The cutoff is taken in local time; a seven-day retention period gives a cutoff
            // exactly seven days before now, and the handler deletes relative to that moment.
            var cutoffDate = DateTime.Now - retentionSetting.GetRetentionPeriod();

            try
            {
                Logging.Debug($"Cleaning up files older than {cutoffDate:yyyy-MM-dd HH:mm:ss} in target storage '{targetStorage.Name}'");

                var timeoutSeconds = GetTargetStorageTimeoutSeconds();
                var operationDescription = $"Retention cleanup for target storage '{targetStorage.Name}'";
                // The wait is at least one second even if timeoutSeconds is zero or negative. On
                // shutdown or timeout the fallback yields a result carrying CleanupResult(false,
                // 0), so the success branch below cannot be taken.
                var cleanupResult = RunTimedOperationOrFallback<FailableReturn<CleanupResult>>(
                    () => targetStorage.StorageHandler.CleanupOldFilesAsync(cutoffDate, timeoutSeconds),
                    TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds)),
                    operationDescription,
                    (shutdownRequested, waitedTimeout) =>
                        CreateAbortedStorageOperationResult<CleanupResult>(
                            new CleanupResult(false, 0),
                            operationDescription,
                            shutdownRequested,
                            waitedTimeout));

                // A successful cleanup that deleted nothing is treated like no cleanup: no cache
                // invalidation, no event entry, and a result of 0.
                if (cleanupResult.HasNoExceptions && cleanupResult.Data.Success && cleanupResult.Data.DeletedFilesCount > 0)
                {
                    Logging.Info($"Retention cleanup in '{targetStorage.Name}': Deleted {cleanupResult.Data.DeletedFilesCount} files");

                    // Deletions change the used space, so the cached figure read by
                    // GetUsedStorageWithCache must be dropped or the next storage-limit check
                    // would work from the old value.
                    InvalidateUsedStorageCache(targetStorage, "retention cleanup");

                    // Add event log entry for retention cleanup
                    try
                    {
                        // Event logging has its own try block so that a failure here is only a
                        // warning and cannot send a successful cleanup into the outer catch, which
                        // would return 0.
                        var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                        if (eventLogService == null)
                        {
                            // Service not available, skip event logging
                        }
                        else
                        {
                            // The message parameters are the storage name (empty when null) and
                            // the deleted-file count; the identifiers are the recording
                            // configuration's and the target storage's.
                            eventLogService.AddLogEntry(new TargetStorageCleanupDueToRetentionEventLogEntry(
                                DateTime.Now,
                                new[] { targetStorage.Name ?? string.Empty, cleanupResult.Data.DeletedFilesCount.ToString() },
                                new[] { recordingConfig.Identifier, targetStorage.Identifier }
                            ));
                        }
                    }
                    catch (Exception eventLogEx)
                    {
                        Logging.Debug(eventLogEx);
                        Logging.Warning($"Failed to write retention cleanup event for target storage '{targetStorage.Name}': {eventLogEx}");
                    }

                    return 1;
                }

                // A result without exceptions that reported no success or no deletions is not
                // logged at all.
                if (!cleanupResult.HasNoExceptions)
                {
                    Logging.Error($"Retention cleanup failed for target storage '{targetStorage.Name}'");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the caller always gets 0 or 1 and
                // never an exception.
                Logging.Debug(ex);
                Logging.Error($"Exception during retention cleanup in target storage '{targetStorage.Name}': {ex}");
            }

            return 0;
        }

        private int CleanupTargetStorageByStorageLimit(ITargetStorage targetStorage, IRecordingConfiguration recordingConfig, ConcurrentObservableCollection<IStoredFile> storedFiles)
        {
            // Same rule as retention: only the first RecordingSettingMaxTotalGB applies, and
            // without it the method returns 0.
            var storageLimitSetting = recordingConfig.SpecificRecordingConfiguration?.RecordingSettings.OfType<RecordingSettingMaxTotalGB>().FirstOrDefault();
            if (storageLimitSetting == null)
            {
                return 0;
            }

            // Gigabytes are binary here and the cast truncates; for example 1.5 becomes
            // 1,610,612,736 bytes.
            var maxStorageBytes = (long)(storageLimitSetting.MaxTotalGB * 1024.0 * 1024.0 * 1024.0);

            try
            {
                var (usedStorageResult, usedStorageFromCache) = GetUsedStorageWithCache(targetStorage, GetUsedStorageTimeoutSeconds());

                // When used storage cannot be read the method gives up with 0. The warning is
                // written only when the failed result was freshly fetched, not when it came from
                // the cache.
                if (!usedStorageResult.HasNoExceptions)
                {
                    if (!usedStorageFromCache)
                    {
                        Logging.Warning($"Could not determine used storage for '{targetStorage.Name}'");
                    }
                    return 0;
                }

                long currentlyUsedBytes = usedStorageResult.Data.ToLong();

                // Calculate size of pending transfers
                var pendingTransfers = GetPendingTransfersForTargetStorageInternal(storedFiles, recordingConfig, targetStorage, allowOldFileByAgeFallback: true);
                // Pending files are found with allowOldFileByAgeFallback set to true, unlike
                // GetPendingTransfersForTargetStorage, so the readiness check here may admit more
                // files into the space that is reserved.
                long pendingTransfersSize = pendingTransfers.Sum(sf => (long)sf.Size);

                // Check if we need to free up space
                long totalNeededBytes = currentlyUsedBytes + pendingTransfersSize;
                // Example: 8 GiB used plus 3 GiB pending against a 10 GiB limit gives 11 GiB, so 1
                // GiB must be freed. A total exactly equal to the limit needs no cleanup.
                if (totalNeededBytes <= maxStorageBytes)
                {
                    // No cleanup needed
                    return 0;
                }

                long bytesToFree = totalNeededBytes - maxStorageBytes;

                Logging.Debug($"Storage limit cleanup needed for '{targetStorage.Name}': Used={currentlyUsedBytes:N0}, Pending={pendingTransfersSize:N0}, Limit={maxStorageBytes:N0}, Need to free={bytesToFree:N0} bytes");

                var timeoutSeconds = GetTargetStorageTimeoutSeconds();
                var operationDescription = $"Storage limit cleanup for target storage '{targetStorage.Name}'";
                // Only the excess bytes are passed to the size-based cleanup overload, not the
                // whole pending size.
                var cleanupResult = RunTimedOperationOrFallback<FailableReturn<CleanupResult>>(
                    () => targetStorage.StorageHandler.CleanupOldFilesAsync(new Bytes(bytesToFree), timeoutSeconds),
                    TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds)),
                    operationDescription,
                    (shutdownRequested, waitedTimeout) =>
                        CreateAbortedStorageOperationResult<CleanupResult>(
                            new CleanupResult(false, 0),
                            operationDescription,
                            shutdownRequested,
                            waitedTimeout));

                if (cleanupResult.HasNoExceptions && cleanupResult.Data.Success && cleanupResult.Data.DeletedFilesCount > 0)
                {
                    // The message counts the pending files, but the code does not check that the
                    // deleted files actually freed bytesToFree.
                    Logging.Info($"Storage limit cleanup in '{targetStorage.Name}': Deleted {cleanupResult.Data.DeletedFilesCount} files, freed space for {pendingTransfers.Count} pending files");

                    InvalidateUsedStorageCache(targetStorage, "storage limit cleanup");

                    // Add event log entry for storage limit cleanup
                    try
                    {
                        var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                        eventLogService?.AddLogEntry(new TargetStorageCleanupDueToMaxStorageLimitEventLogEntry(
                            DateTime.Now,
                            new[]
                            {
                                targetStorage.Name ?? string.Empty,
                                cleanupResult.Data.DeletedFilesCount.ToString()
                            },
                            new[]
                            {
                                recordingConfig.Identifier,
                                targetStorage.Identifier
                            }
                        ));
                    }
                    catch (Exception eventLogEx)
                    {
                        Logging.Debug(eventLogEx);
                        Logging.Warning($"Failed to write storage limit cleanup event for target storage '{targetStorage.Name}': {eventLogEx}");
                    }

                    return 1;
                }

                if (!cleanupResult.HasNoExceptions)
                {
                    Logging.Error($"Storage limit cleanup failed for target storage '{targetStorage.Name}'");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Exception during storage limit cleanup in target storage '{targetStorage.Name}': {ex}");
            }

            return 0;
        }

        /// <summary>
        /// This is the strict form of the pending-transfer query, with no age fallback in the
        /// readiness check.
        /// </summary>
        private List<IStoredFile> GetPendingTransfersForTargetStorage(ConcurrentObservableCollection<IStoredFile> storedFiles, IRecordingConfiguration recordingConfig, ITargetStorage targetStorage)
        {
            return GetPendingTransfersForTargetStorageInternal(storedFiles, recordingConfig, targetStorage, allowOldFileByAgeFallback: false);
        }

        private List<IStoredFile> GetPendingTransfersForTargetStorageInternal(
            ConcurrentObservableCollection<IStoredFile> storedFiles,
            IRecordingConfiguration recordingConfig,
            ITargetStorage targetStorage,
            bool allowOldFileByAgeFallback)
        {
            // A snapshot is filtered to non-null files of this recording configuration that have
            // no successful process for this target and are ready on disk. Cooldown is not applied
            // and rejection reasons are not logged.
            return FileSynchronizationHelper.CreateStableSnapshot(storedFiles, "GetPendingTransfersForTargetStorage")
                .Where(sf => sf != null)
                .Where(sf => sf.RecordingConfigurationIdentifier == recordingConfig.Identifier)
                .Where(sf => !HasSuccessfulTargetStorageProcess(sf, targetStorage.Identifier))
                .Where(sf => IsStoredFileReadyOnDisk(
                    sf,
                    recordingConfig,
                    applyCooldown: false,
                    logReason: false,
                    allowOldFileByAgeFallback: allowOldFileByAgeFallback))
                .ToList();
        }

        /// <summary>
        /// Returns early, in this order, for the Player runtime, after core shutdown, while new
        /// scheduling is paused, on an empty snapshot, when no target qualifies, and when no
        /// context was built.
        /// </summary>
        private void TransferFilesToTargetStorages(ConcurrentObservableCollection<IStoredFile> storedFiles)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                Logging.Debug("Skipping target storage transfer in Player runtime (read-only).");
                return;
            }

            if (CoreInitializer.HasBeenShutdown)
                return;

            if (IsNewTransferSchedulingPaused)
            {
                return;
            }
            // The snapshot is used only to find target storages; the live collection is what gets
            // passed on to ProcessTransfersWithGlobalPriority.
            var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(storedFiles, "TransferFilesToTargetStorages");
            if (storedFilesSnapshot.Count == 0)
            {
                Logging.Debug("No files to transfer to target storages");
                return;
            }

            Logging.Debug($"Scanning target storages to process file transfers");

            var uniqueTargetStorages = GetUniqueEnabledTargetStoragesForTransfer(storedFilesSnapshot);

            if (uniqueTargetStorages.Count == 0)
            {
                Logging.Debug("No enabled target storages found");
                return;
            }

            var iniConfig = GlobalShelf.GetFromShelf<IIniConfiguration>();
            // Both limits pass through SanitizeConcurrentTransferLimit, which falls back on the
            // IniConfiguration defaults; they are reread on every pass, so configuration changes
            // take effect on the next call.
            var maxConcurrentTransfersGlobal = SanitizeConcurrentTransferLimit(
                iniConfig.MaxConcurrentTargetStorageTransfersGlobal,
                IniConfiguration.DefaultMaxConcurrentTargetStorageTransfersGlobal);
            var maxTransfersPerTarget = SanitizeConcurrentTransferLimit(
                iniConfig.MaxConcurrentTargetStorageTransfersPerTargetStorage,
                IniConfiguration.DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage);

            Logging.Debug($"Dispatching file transfers to {uniqueTargetStorages.Count} target storage(s) (global limit: {maxConcurrentTransfersGlobal}, per target: {maxTransfersPerTarget})");
            // The global limiter lives across passes and is resized here, before any transfer is
            // dispatched.
            _globalTransferLimiter.UpdateLimit(maxConcurrentTransfersGlobal);

            var targetContextsBag = new ConcurrentBag<TargetTransferContext>();
            // Context creation may wait on a metadata lock and load metadata for each target, so
            // it runs in parallel. The thread-safe bag collects the results, and the order of
            // targetContexts therefore need not match uniqueTargetStorages.
            Parallel.ForEach(
                uniqueTargetStorages,
                targetStorage =>
                {
                    var context = GetOrCreateTargetTransferContext(targetStorage, maxTransfersPerTarget);
                    targetContextsBag.Add(context);
                });

            var targetContexts = targetContextsBag.ToList();

            if (targetContexts.Count == 0)
            {
                Logging.Debug("No active target storage contexts available");
                return;
            }
            ProcessTransfersWithGlobalPriority(storedFiles, targetContexts, _globalTransferLimiter);
        }

        private List<ITargetStorage> GetUniqueEnabledTargetStoragesForTransfer(IReadOnlyCollection<IStoredFile> storedFilesSnapshot)
        {
            // Disabled storages are dropped before grouping, and duplicates keep their first
            // occurrence in snapshot order. The cooldown check runs after deduplication, so it is
            // asked once per identifier.
            return storedFilesSnapshot
                .Where(sf => sf != null)
                .Select(sf => sf.GetRecordingConfiguration())
                .Where(config => config != null)
                .SelectMany(config => FileSynchronizationHelper.CreateStableSnapshot(config.TargetStorages, $"{nameof(TransferFilesToTargetStorages)}.TargetStorages")
                    .Where(ts => ts.IsEnabled))
                .GroupBy(ts => ts.Identifier) // Group by identifier to get unique storages
                .Select(group => group.First()) // Take the first one from each group
                .Where(ts => !ShouldSkipTargetStorageDueToCooldown(ts))
                .ToList();
        }

        private TargetTransferContext GetOrCreateTargetTransferContext(ITargetStorage targetStorage, int maxTransfersPerTarget)
        {
            // A cached context is reused as is, without reloading metadata, and only its limiter
            // is resized. Storages are already unique by identifier, so the parallel caller never
            // asks for the same key twice in one pass.
            if (_targetTransferContexts.TryGetValue(targetStorage.Identifier, out var cachedContext))
            {
                cachedContext.PerTargetLimiter.UpdateLimit(maxTransfersPerTarget);
                return cachedContext;
            }

            // Limiters are kept in their own dictionary, so a new context for an identifier seen
            // earlier reuses the existing limiter. UpdateLimit then applies the current value even
            // if the limiter was just created.
            var perTargetLimiter = _perTargetTransferLimiters.GetOrAdd(
                targetStorage.Identifier,
                _ => new SemaphoreLimiter(maxTransfersPerTarget));
            perTargetLimiter.UpdateLimit(maxTransfersPerTarget);

            var context = CreateTargetTransferContext(targetStorage, perTargetLimiter);
            _targetTransferContexts[targetStorage.Identifier] = context;
            return context;
        }

        private TargetTransferContext CreateTargetTransferContext(ITargetStorage targetStorage, SemaphoreLimiter perTargetLimiter)
        {
            var peekTimeout = TimeSpan.FromSeconds(MetadataLockAcquireTimeoutSeconds);
            TargetStorageMetadataDocument metadataDocument;
            // A read lock on the target's metadata is tried for MetadataLockAcquireTimeoutSeconds.
            // If the lock is busy, that is logged and the metadata is loaded anyway without the
            // lock.
            if (FileSynchronizationMetadataLock.TryAcquireTargetStorageMetadataReadLock(
                targetStorage.Identifier,
                peekTimeout,
                out var readLease))
            {
                // Disposing the lease releases the read lock right after the load, before
                // backfilling starts.
                using (readLease)
                {
                    metadataDocument = FileSynchronizationServiceMetadataCache.LoadTargetStorageMetadataNonBlocking(targetStorage);
                }
            }
            else
            {
                TryLogTargetStorageMetadataLockBusy(targetStorage, peekTimeout);
                metadataDocument = FileSynchronizationServiceMetadataCache.LoadTargetStorageMetadataNonBlocking(targetStorage);
            }

            var metadataChanges = new TargetStorageMetadataChangeSet();
            // The context starts dirty when BackfillMissingMetadataDurations reports that it
            // changed the document; the changes it made are collected in metadataChanges.
            var metadataDirtyTracker = new MetadataDirtyTracker
            {
                IsDirty = BackfillMissingMetadataDurations(targetStorage, metadataDocument, metadataChanges)
            };
            return new TargetTransferContext(targetStorage, metadataDocument, metadataDirtyTracker, metadataChanges, perTargetLimiter);
        }
    }
}
