/*
 * Decides whether a stored recording file that is marked as synced to a target storage really is,
 * and whether a file on disk is ready to be transferred. VerifyFileInTargetStorage checks
 * fixed-name recordings for a local hash change, then corrects the recorded size from disk. It
 * then either trusts a matching metadata entry or asks the storage for the remote size under a
 * timeout. Each outcome upserts or removes the file's metadata entry through
 * UpdateMetadataDocument, which applies the change under the shared metadata lock and records it
 * in the dirty tracker and the change set. IsStoredFileReadyOnDisk runs an ordered chain of disk
 * checks and sets or resets a transfer cooldown as it goes, while further helpers handle remote
 * delete and move steps and the storage-limit check before a transfer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Timer = System.Timers.Timer;

namespace EvvaZa.Core
{
    internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService
    {
        /// <summary>
        /// Reads the size from the file system rather than trusting the recorded Size. Returns
        /// false with a size of 0 when the record or its path is missing, or when reading the
        /// length throws, so callers can keep a fallback value.
        /// </summary>
        private static bool TryGetCurrentLocalFileSize(IStoredFile storedFile, out long localSizeBytes)
        {
            localSizeBytes = 0;

            if (storedFile == null || string.IsNullOrWhiteSpace(storedFile.FilePath))
            {
                return false;
            }

            try
            {
                // FileInfo.Length throws FileNotFoundException for an absent file, so a deleted
                // recording ends in the catch block and yields false.
                localSizeBytes = Math.Max(0, new FileInfo(storedFile.FilePath).Length);
                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"Could not determine local file size for '{storedFile.FileName}': {ex}");
                return false;
            }
        }

        /// <summary>
        /// Corrects the recorded Size to the size on disk, assigning only when the two differ in
        /// whole bytes, so an unchanged record is left untouched.
        /// </summary>
        private static void SyncStoredFileSizeWithDisk(IStoredFile storedFile, long localSizeBytes)
        {
            if (storedFile == null)
            {
                return;
            }

            long recordedSizeBytes;
            try
            {
                // A null Size, or one that cannot be converted to long, becomes -1, which can
                // never equal a disk size and so always forces the update. Example: a recorded
                // 1023.5 rounds away from zero to 1024; if the disk also reports 1024, nothing is
                // written.
                recordedSizeBytes = storedFile.Size == null ? -1 : Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero));
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                recordedSizeBytes = -1;
            }

            if (recordedSizeBytes == localSizeBytes)
            {
                return;
            }

            storedFile.Size = new Bytes(localSizeBytes);
        }

        /// <summary>
        /// Decides whether a metadata entry alone proves the remote copy, so the remote size query
        /// can be skipped. The size must match exactly. For fixed-name recordings, where the name
        /// alone does not identify the content, the tracked hash must also be present and match
        /// case-insensitively.
        /// </summary>
        private static bool IsMetadataEntryUsableForPreflight(
            IStoredFile storedFile,
            IRecordingConfiguration recordingConfig,
            TargetStorageMetadataEntry metadataEntry,
            long localSizeBytes)
        {
            if (storedFile == null || metadataEntry == null)
            {
                return false;
            }

            if (metadataEntry.SizeBytes != localSizeBytes)
            {
                return false;
            }

            if (!IsFixedNameRecording(recordingConfig))
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(storedFile.FileHash))
            {
                return false;
            }

            return string.Equals(metadataEntry.FileHash, storedFile.FileHash, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// For fixed-name recordings, the filename stays the same. If the file was appended to
        /// between transfers, the local hash differs from our tracked FileHash, and the file must be re-uploaded.
        /// Returns true if the file was marked for re-sync.
        /// </summary>
        private bool TryDetectFixedNameLocalHashChangeAndMarkForResync(
            IStoredFile storedFile,
            IRecordingConfiguration recordingConfig,
            ITargetStorageFileProcess existingProcess,
            TargetStorageMetadataDocument metadataDocument,
            object metadataLock,
            MetadataDirtyTracker metadataDirty,
            TargetStorageMetadataChangeSet metadataChanges)
        {
            // Only fixed-name recordings are checked here; segmented recordings get a new name for
            // new content, so a hash comparison is not needed for them.
            if (recordingConfig == null || !IsFixedNameRecording(recordingConfig))
            {
                return false;
            }

            // With no tracked hash there is nothing to compare against, and without the file no
            // hash can be computed; both cases leave the synced state as it is.
            if (string.IsNullOrWhiteSpace(storedFile.FileHash) || !File.Exists(storedFile.FilePath))
            {
                return false;
            }

            try
            {
                // Hashes the whole file with MD5, so each verification of a fixed-name recording
                // reads the entire file from disk.
                string localHash = ChecksumHelper.GetCalculatedMD5HashFromFile(storedFile.FilePath);
                if (string.Equals(localHash, storedFile.FileHash, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                Logging.Info($"File '{storedFile.FileName}' has changed (hash mismatch). Updating hash and re-syncing...");
                // The new hash and size are stored before the entry is removed, so the next upload
                // and the metadata written after it describe the current content.
                storedFile.FileHash = localHash;

                long localSizeBytes;
                if (TryGetCurrentLocalFileSize(storedFile, out localSizeBytes))
                {
                    storedFile.Size = new Bytes(localSizeBytes);
                }

                // Removing the process drops the synced state for this target so the file becomes
                // pending again. Removing the metadata entry stops a later preflight from trusting
                // the old size or hash.
                storedFile.TargetStorageFileProcesses.Remove(existingProcess);

                UpdateMetadataDocument(
                    metadataLock,
                    metadataDirty,
                    metadataChanges,
                    TargetStorageMetadataChangeSet.MetadataChangeKind.Remove,
                    storedFile,
                    () => TargetStorageMetadataManager.RemoveEntry(metadataDocument, storedFile));

                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Could not verify hash for '{storedFile.FileName}': {ex}");
                return false;
            }
        }

        /// <summary>
        /// True only when at least one exception is present and every one of them is a missing file
        /// or directory. Null or empty input gives false. Example: [FileNotFound,
        /// DirectoryNotFound] gives true; [FileNotFound, IOException] gives false.
        /// </summary>
        private static bool HasOnlyMissingFileExceptions(IEnumerable<Exception> exceptions)
        {
            if (exceptions == null)
            {
                return false;
            }

            var hasAnyException = false;
            foreach (var ex in exceptions)
            {
                hasAnyException = true;
                if (!IsMissingFileException(ex))
                {
                    return false;
                }
            }

            return hasAnyException;
        }

        /// <summary>
        /// Recurses into AggregateException so that wrapped exceptions from async storage calls are
        /// judged by their inner exceptions.
        /// </summary>
        private static bool IsMissingFileException(Exception exception)
        {
            if (exception is AggregateException aggregate)
            {
                return aggregate.InnerExceptions.All(IsMissingFileException);
            }

            return exception is FileNotFoundException || exception is DirectoryNotFoundException;
        }

        /// <summary>
        /// Replaces every process of the stored file that points at this target, matched by
        /// Identifier, with one new Success process, then upserts the metadata entry. A snapshot is
        /// taken first because the live list is changed while it is walked.
        /// </summary>
        private static void ApplyPreflightSynchronizedState(
            IStoredFile storedFile,
            ITargetStorage targetStorage,
            ITargetStorageFileProcess existingProcess,
            TargetStorageMetadataDocument metadataDocument,
            object metadataLock,
            MetadataDirtyTracker metadataDirty,
            TargetStorageMetadataChangeSet metadataChanges)
        {
            var existingTargetStorageProcesses = FileSynchronizationHelper
                .CreateStableSnapshot(storedFile.TargetStorageFileProcesses, "ApplyPreflightSynchronizedState.TargetStorageFileProcesses")
                .Where(process => process.TargetStorage != null && process.TargetStorage.Identifier == targetStorage.Identifier)
                .ToList();

            foreach (var process in existingTargetStorageProcesses)
            {
                storedFile.TargetStorageFileProcesses.Remove(process);
            }

            // existingProcess is removed separately in case it was not matched by identifier, for
            // example when its TargetStorage is null.
            if (existingProcess != null && !existingTargetStorageProcesses.Contains(existingProcess))
            {
                storedFile.TargetStorageFileProcesses.Remove(existingProcess);
            }

            // After this line the file holds exactly one process whose target identifier matches,
            // and it is in the Success state.
            storedFile.TargetStorageFileProcesses.Add(new TargetStorageFileProcess(targetStorage, TargetStorageFileProcessState.Success));

            UpdateMetadataDocument(
                metadataLock,
                metadataDirty,
                metadataChanges,
                TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert,
                storedFile,
                () => TargetStorageMetadataManager.UpsertEntryFromStoredFile(metadataDocument, storedFile));
        }

        /// <summary>
        /// Returns true when the file stays treated as synced to this target, and false when its
        /// process was removed so that it will be uploaded again. The order matters: hash change
        /// first, then size correction, then the metadata shortcut, and the remote size query last.
        /// </summary>
        private bool VerifyFileInTargetStorage(
            IStoredFile storedFile,
            ITargetStorage targetStorage,
            ITargetStorageFileProcess existingProcess,
            TargetStorageMetadataDocument metadataDocument,
            object metadataLock,
            MetadataDirtyTracker metadataDirty,
            TargetStorageMetadataChangeSet metadataChanges)
        {
            try
            {
                var recordingConfig = storedFile.GetRecordingConfiguration();
                if (TryDetectFixedNameLocalHashChangeAndMarkForResync(
                    storedFile,
                    recordingConfig,
                    existingProcess,
                    metadataDocument,
                    metadataLock,
                    metadataDirty,
                    metadataChanges))
                {
                    return false;
                }

                // Starts from the recorded size, rounded to whole bytes, or 0 when none is
                // recorded. This value is used only when the disk cannot be read.
                long localSizeBytes = storedFile.Size == null
                    ? 0
                    : Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero));

                // When the disk can be read, its size wins, and the record is corrected so that
                // the later metadata upsert writes the real size.
                if (TryGetCurrentLocalFileSize(storedFile, out long currentLocalSizeBytes))
                {
                    localSizeBytes = currentLocalSizeBytes;
                    SyncStoredFileSizeWithDisk(storedFile, currentLocalSizeBytes);
                }

                TargetStorageMetadataEntry metadataEntry;
                // The document is shared, so the lookup takes the metadata lock. Entries are keyed
                // by device, recording configuration and file name.
                using (LockHelper.Enter(metadataLock))
                {
                    metadataEntry = metadataDocument.FindEntry(storedFile.DeviceIdentifier, storedFile.RecordingConfigurationIdentifier, storedFile.FileName);
                }

                // A usable entry skips the remote call. The upsert still runs, but
                // UpdateMetadataDocument marks the document dirty only if the entry actually
                // changed.
                if (IsMetadataEntryUsableForPreflight(storedFile, recordingConfig, metadataEntry, localSizeBytes))
                {
                    UpdateMetadataDocument(
                        metadataLock,
                        metadataDirty,
                        metadataChanges,
                        TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert,
                        storedFile,
                        () => TargetStorageMetadataManager.UpsertEntryFromStoredFile(metadataDocument, storedFile));
                    return true;
                }

                // The remote size query is bounded by the storage timeout, with a wait of at least
                // one second. On shutdown or timeout, the fallback supplies a result built by
                // CreateAbortedStorageOperationResult with a zero size.
                var timeoutSeconds = GetTargetStorageTimeoutSeconds();
                var operationDescription = $"Synced state remote size check for '{storedFile.FileName}' in target storage '{targetStorage.Name}'";
                var remoteSizeResult = RunTimedOperationOrFallback(
                    () => targetStorage.StorageHandler.GetFileSizeAsync(storedFile.FileName, timeoutSeconds),
                    TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds)),
                    operationDescription,
                    (shutdownRequested, waitedTimeout) => CreateAbortedStorageOperationResult(
                        new Bytes(0),
                        operationDescription,
                        shutdownRequested,
                        waitedTimeout));

                // Any exception in the result, not only a missing-file one, is treated as the file
                // being absent and leads to a re-sync.
                if (!remoteSizeResult.HasNoExceptions)
                {
                    Logging.Warning($"File '{storedFile.FileName}' marked as synced but not found in target storage '{targetStorage.Name}'. Re-syncing...");
                    storedFile.TargetStorageFileProcesses.Remove(existingProcess);

                    UpdateMetadataDocument(
                        metadataLock,
                        metadataDirty,
                        metadataChanges,
                        TargetStorageMetadataChangeSet.MetadataChangeKind.Remove,
                        storedFile,
                        () => TargetStorageMetadataManager.RemoveEntry(metadataDocument, storedFile));

                    return false;
                }

                long remoteSize = remoteSizeResult.Data.ToLong();
                // Example: a remote size of 1000 against a local size of 1024 removes the synced
                // state and the metadata entry, so the file is uploaded again.
                if (remoteSize != localSizeBytes)
                {
                    Logging.Warning($"File '{storedFile.FileName}' in target storage has different size ({remoteSize} vs {localSizeBytes}). Re-syncing...");
                    storedFile.TargetStorageFileProcesses.Remove(existingProcess);

                    UpdateMetadataDocument(
                        metadataLock,
                        metadataDirty,
                        metadataChanges,
                        TargetStorageMetadataChangeSet.MetadataChangeKind.Remove,
                        storedFile,
                        () => TargetStorageMetadataManager.RemoveEntry(metadataDocument, storedFile));

                    return false;
                }

                // Sizes agree, so the metadata entry is refreshed and the next preflight can be
                // decided from metadata alone.
                UpdateMetadataDocument(
                    metadataLock,
                    metadataDirty,
                    metadataChanges,
                    TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert,
                    storedFile,
                    () => TargetStorageMetadataManager.UpsertEntryFromStoredFile(metadataDocument, storedFile));

                return true;
            }
            catch (Exception ex)
            {
                // Any failure during verification returns true and keeps the synced state, so a
                // transient error does not trigger a re-upload.
                Logging.Debug(ex);
                Logging.Error($"Error verifying file existence in target storage '{targetStorage.Name}': {ex}");
                return true;
            }
        }

        /// <summary>
        /// Runs updateAction while holding the metadata lock. Only when it reports a change is the
        /// tracker marked dirty and the change recorded, stamped with the current UTC time. A null
        /// change set throws before the lock is taken, even if nothing would change. A null file
        /// name is recorded as an empty string.
        /// </summary>
        private static void UpdateMetadataDocument(
            object metadataLock,
            MetadataDirtyTracker metadataDirty,
            TargetStorageMetadataChangeSet metadataChanges,
            TargetStorageMetadataChangeSet.MetadataChangeKind changeKind,
            IStoredFile storedFile,
            Func<bool> updateAction)
        {
            if (metadataChanges == null)
            {
                throw new ArgumentNullException(nameof(metadataChanges));
            }

            using (LockHelper.Enter(metadataLock))
            {
                var changed = updateAction();
                if (!changed)
                {
                    return;
                }

                metadataDirty.IsDirty = true;
                var changedAtUtc = DateTime.UtcNow;
                switch (changeKind)
                {
                    case TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert:
                        metadataChanges.RecordUpsert(
                            storedFile.DeviceIdentifier,
                            storedFile.RecordingConfigurationIdentifier,
                            storedFile.FileName ?? string.Empty,
                            changedAtUtc);
                        break;
                    case TargetStorageMetadataChangeSet.MetadataChangeKind.Remove:
                        metadataChanges.RecordRemoval(
                            storedFile.DeviceIdentifier,
                            storedFile.RecordingConfigurationIdentifier,
                            storedFile.FileName ?? string.Empty,
                            changedAtUtc);
                        break;
                }
            }
        }

        /// <summary>
        /// Checks a snapshot of the processes for a Success entry for the given target, so
        /// concurrent changes to the live list do not disturb the enumeration.
        /// </summary>
        private static bool HasSuccessfulTargetStorageProcess(IStoredFile storedFile, Guid targetStorageIdentifier)
        {
            return FileSynchronizationHelper
                .CreateStableSnapshot(storedFile.TargetStorageFileProcesses, "GetPendingTransfersForTargetStorage.TargetStorageFileProcesses")
                .Any(p => p.TargetStorage.Identifier == targetStorageIdentifier && p.State == TargetStorageFileProcessState.Success);
        }

        /// <summary>
        /// Null or blank destinations are returned unchanged, so callers' blank-name checks still
        /// reject them; otherwise PartialTransferSuffix is appended.
        /// </summary>
        private static string BuildPartialTransferFileName(string destination)
        {
            if (string.IsNullOrWhiteSpace(destination))
            {
                return destination;
            }

            return destination + PartialTransferSuffix;
        }

        /// <summary>
        /// Deletes a remote file on a best-effort basis by blocking on the async call. A failed
        /// result or an exception is only logged at debug level and never thrown, and a blank name
        /// is skipped.
        /// </summary>
        private static void TryDeleteRemoteFile(IStorageHandler storageHandler, string fileName, int timeoutSeconds, string context)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            try
            {
                var result = storageHandler.DeleteFileAsync(fileName, timeoutSeconds).GetAwaiter().GetResult();
                if (!result.HasNoExceptions || !result.Data)
                {
                    Logging.Debug($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{context} - Failed to delete remote file '{fileName}'.");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{context} - Exception while deleting remote file '{fileName}': {ex}");
            }
        }

        /// <summary>
        /// Moves a remote file by first deleting the destination and then moving the source onto
        /// it. The delete must succeed, with Data true, before the move is tried. timedOut reports
        /// whether the failure came from a timeout, so the caller can tell a timeout apart from
        /// other failures.
        /// </summary>
        private static bool TryMoveRemoteFile(IStorageHandler storageHandler, string sourceFileName, string destinationFileName, int timeoutSeconds, out bool timedOut)
        {
            timedOut = false;

            if (string.IsNullOrWhiteSpace(sourceFileName) || string.IsNullOrWhiteSpace(destinationFileName))
            {
                return false;
            }

            try
            {
                var cleanupResult = storageHandler.DeleteFileAsync(destinationFileName, timeoutSeconds).GetAwaiter().GetResult();
                if (!cleanupResult.HasNoExceptions || !cleanupResult.Data)
                {
                    timedOut = HasTimeoutException(cleanupResult.Exceptions);
                    Logging.Debug($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(TryMoveRemoteFile)} - Failed to delete existing remote file '{destinationFileName}'.");
                    return false;
                }

                var moveResult = storageHandler.MoveFileAsync(sourceFileName, destinationFileName, timeoutSeconds).GetAwaiter().GetResult();
                if (moveResult.HasNoExceptions && moveResult.Data)
                {
                    return true;
                }

                timedOut = HasTimeoutException(moveResult.Exceptions);
                return false;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                timedOut = IsTimeoutException(ex);
                Logging.Debug($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(TryMoveRemoteFile)} - Exception while moving '{sourceFileName}' to '{destinationFileName}': {ex}");
                return false;
            }
        }

        /// <summary>
        /// Transfer-path readiness check: the cooldown, reason logging and old-file fallback are
        /// all enabled.
        /// </summary>
        private bool IsFileReadyForTransfer(IStoredFile storedFile, IRecordingConfiguration recordingConfiguration)
        {
            return IsStoredFileReadyOnDisk(
                storedFile,
                recordingConfiguration,
                applyCooldown: true,
                logReason: true,
                allowOldFileByAgeFallback: true);
        }

        /// <summary>
        /// Runs the checks in order and returns false at the first one that fails: path, existence,
        /// content, newest segment, stability window and lock. With applyCooldown set, a missing
        /// file resets the cooldown, every other rejection sets it to the current time, and a
        /// passing file resets it.
        /// </summary>
        private bool IsStoredFileReadyOnDisk(
            IStoredFile storedFile,
            IRecordingConfiguration recordingConfiguration,
            bool applyCooldown,
            bool logReason,
            bool allowOldFileByAgeFallback)
        {
            if (storedFile == null || string.IsNullOrWhiteSpace(storedFile.FilePath))
            {
                return false;
            }

            if (!File.Exists(storedFile.FilePath))
            {
                if (applyCooldown)
                {
                    // A missing file resets the cooldown instead of setting it, since waiting will
                    // not make the file appear.
                    ResetTransferCooldown(storedFile);
                }
                return false;
            }

            var now = DateTime.UtcNow;
            var isFixedNameRecording = IsFixedNameRecording(recordingConfiguration);
            var recordingProcessRunning = IsRecordingProcessRunningForStoredFile(recordingConfiguration);

            if (!HasFileContent(storedFile.FilePath))
            {
                if (applyCooldown)
                {
                    SetTransferCooldown(storedFile, now);
                }

                if (logReason)
                {
                    Logging.Debug($"File '{storedFile.FileName}' has no content yet, skipping transfer");
                }

                return false;
            }

            // For segmented recordings, the newest file in the directory is taken to be the
            // segment still being written while the recording process runs. Fixed-name recordings
            // are excluded because they have a single file.
            if (recordingProcessRunning && !isFixedNameRecording && CoreHelper.IsNewestFileInDirectory(storedFile.FilePath))
            {
                if (applyCooldown)
                {
                    SetTransferCooldown(storedFile, now);
                }

                if (logReason)
                {
                    Logging.Debug($"File '{storedFile.FileName}' is currently the newest segment while recording is active, skipping transfer");
                }

                return false;
            }

            // Picks the stability window from the recording state, one value while recording and
            // another after it has stopped.
            var stabilityWindow = recordingProcessRunning
                ? FileStabilityWindowWhileRecording
                : FileStabilityWindowAfterRecordingStopped;

            var isStableForRead = CoreHelper.IsFileStableForRead(storedFile.FilePath, stabilityWindow);
            // The old-file fallback applies only to segmented recordings once recording has
            // stopped, and only when the caller allows it.
            var oldFileByAgeFallback = !isStableForRead
                                       && allowOldFileByAgeFallback
                                       && !recordingProcessRunning
                                       && !isFixedNameRecording
                                       && CanBypassStabilityWindowForOldFile(storedFile, stabilityWindow, logReason);

            // Fixed-name recordings are never rejected for instability here; they still have to
            // pass the lock check below.
            if (!isFixedNameRecording && !isStableForRead && !oldFileByAgeFallback)
            {
                if (applyCooldown)
                {
                    SetTransferCooldown(storedFile, now);
                }

                if (logReason)
                {
                    var phase = recordingProcessRunning ? "active recording" : "recording stopped";
                    Logging.Debug($"File '{storedFile.FileName}' is not stable yet ({phase}, window {stabilityWindow.TotalSeconds.ToStringInvariant()}s), skipping transfer");
                }

                return false;
            }

            // The lock check applies to every file that gets this far, including those let through
            // by the old-file fallback.
            if (CoreHelper.IsFileLocked(storedFile.FilePath))
            {
                if (applyCooldown)
                {
                    SetTransferCooldown(storedFile, now);
                }

                if (logReason)
                {
                    Logging.Debug($"File '{storedFile.FileName}' is locked, skipping transfer");
                }

                return false;
            }

            if (applyCooldown)
            {
                ResetTransferCooldown(storedFile);
            }

            return true;
        }

        /// <summary>
        /// Lets an old file skip the stability window. The file must be older than the window, then
        /// its last-write time is read twice about 75 ms apart with a lock check after each read,
        /// and both times must be equal. A non-positive window always gives false.
        /// </summary>
        private bool CanBypassStabilityWindowForOldFile(IStoredFile storedFile, TimeSpan stabilityWindow, bool logReason)
        {
            if (storedFile == null || string.IsNullOrWhiteSpace(storedFile.FilePath) || stabilityWindow <= TimeSpan.Zero)
            {
                return false;
            }

            if (!IsStoredFileClearlyOlderThanStabilityWindow(storedFile, stabilityWindow))
            {
                return false;
            }

            if (!TryGetFileLastWriteUtc(storedFile.FilePath, out var firstSeenWriteTimeUtc))
            {
                return false;
            }

            if (CoreHelper.IsFileLocked(storedFile.FilePath))
            {
                return false;
            }

            // Re-check write timestamp to ensure the file is not still changing in another process.
            Thread.Sleep(75);
            if (!TryGetFileLastWriteUtc(storedFile.FilePath, out var secondSeenWriteTimeUtc))
            {
                return false;
            }

            if (CoreHelper.IsFileLocked(storedFile.FilePath))
            {
                return false;
            }

            // Example: a first read of 10:00:00.000 and a second of 10:00:00.050 means the file is
            // still being written, so the bypass is refused.
            if (firstSeenWriteTimeUtc != secondSeenWriteTimeUtc)
            {
                if (logReason)
                {
                    Logging.Debug($"File '{storedFile.FileName}' is old but changed during fallback stability recheck, skipping transfer.");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the last-write time in UTC. A result equal to DateTime.MinValue counts as failure,
        /// and any exception is logged and gives false with the default value.
        /// </summary>
        private static bool TryGetFileLastWriteUtc(string filePath, out DateTime lastWriteUtc)
        {
            lastWriteUtc = default(DateTime);

            if (string.IsNullOrWhiteSpace(filePath))
            {
                return false;
            }

            try
            {
                lastWriteUtc = File.GetLastWriteTimeUtc(filePath);
                return lastWriteUtc != DateTime.MinValue;
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                Logging.Debug($"Could not read last write time for '{filePath}': {exception}");
                return false;
            }
        }

        /// <summary>
        /// Compares the file age, now minus the last write, with the window. Example: with a 30 s
        /// window, a file last written 45 s ago gives true and one written 20 s ago gives false.
        /// </summary>
        private static bool IsStoredFileClearlyOlderThanStabilityWindow(IStoredFile storedFile, TimeSpan stabilityWindow)
        {
            if (storedFile == null || stabilityWindow <= TimeSpan.Zero)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(storedFile.FilePath))
            {
                return false;
            }

            if (!TryGetFileLastWriteUtc(storedFile.FilePath, out var fileLastWriteUtc))
            {
                return false;
            }

            var fileAge = DateTime.UtcNow - fileLastWriteUtc;
            return fileAge >= stabilityWindow;
        }

        /// <summary>
        /// Treats an empty file, and any error reading its length, as having no content.
        /// </summary>
        private static bool HasFileContent(string filePath)
        {
            try
            {
                return new FileInfo(filePath).Length > 0;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return false;
            }
        }

        /// <summary>
        /// Looks only at the first file-name customization setting. The recording counts as
        /// fixed-name only when that setting's mode is FixedName. A null configuration or a missing
        /// setting gives false.
        /// </summary>
        private static bool IsFixedNameRecording(IRecordingConfiguration recordingConfiguration)
        {
            if (recordingConfiguration == null)
            {
                return false;
            }

            var nameCustomization = recordingConfiguration.SpecificRecordingConfiguration?
                .RecordingSettings
                .OfType<RecordingSettingFileNameCustomization>()
                .FirstOrDefault();

            if (nameCustomization == null)
            {
                return false;
            }

            return nameCustomization.NameMode == FileNameMode.FixedName;
        }

        /// <summary>
        /// Finds the parent device and the recording service on GlobalShelf. Any missing piece or
        /// exception gives false, which the readiness check reads as recording stopped and which
        /// selects the after-stop stability window.
        /// </summary>
        private static bool IsRecordingProcessRunningForStoredFile(IRecordingConfiguration recordingConfiguration)
        {
            if (recordingConfiguration == null)
            {
                return false;
            }

            try
            {
                var device = recordingConfiguration.GetParentDevice();
                if (device == null)
                {
                    return false;
                }

                var recordingService = GlobalShelf.TryGetFromShelf<IRecordingService>();
                if (recordingService == null)
                {
                    return false;
                }

                var recordingInstance = recordingService.GetRecordingInstance(device, recordingConfiguration);
                return recordingInstance?.IsProcessRunning == true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(FileSynchronizationStoredFilesToTargetStoragesService)}.{nameof(IsRecordingProcessRunningForStoredFile)} failed: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Returns true to allow the transfer. With no max-total setting, or when the used storage
        /// cannot be read, the transfer is allowed. It is blocked only when the limit would be
        /// exceeded, newer files exist, and cleanup does not free enough space.
        /// </summary>
        private bool CheckStorageLimitsBeforeTransfer(IStoredFile storedFile, ITargetStorage targetStorage, IRecordingConfiguration recordingConfig)
        {
            var maxTotalSetting = recordingConfig.SpecificRecordingConfiguration?
                .RecordingSettings
                .OfType<RecordingSettingMaxTotalGB>()
                .FirstOrDefault();

            if (maxTotalSetting == null)
            {
                return true;
            }

            // Converts gigabytes to bytes using 1024³. Example: 1.5 GB becomes 1,610,612,736
            // bytes.
            var maxTotalBytes = (long)(maxTotalSetting.MaxTotalGB * 1024 * 1024 * 1024);

            try
            {
                var usedResult = GetUsedStorageWithCache(targetStorage, GetUsedStorageTimeoutSeconds());
                var usedStorageValue = usedResult.Item1;
                var usedFromCache = usedResult.Item2;
                if (!usedStorageValue.HasNoExceptions)
                {
                    return true;
                }

                var usedBytes = usedStorageValue.Data.ToLong();
                // The incoming size is rounded to whole bytes and negative values are clamped to
                // 0.
                var incomingFileBytes = Math.Max(0, Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero)));

                // Example: with a 1 GB limit of 1,073,741,824 bytes, 1,000,000,000 used and
                // 80,000,000 incoming gives 1,080,000,000, which is over the limit, so the checks
                // go on.
                if ((usedBytes + incomingFileBytes) <= maxTotalBytes)
                {
                    return true;
                }

                // Cached usage can be stale. Refresh once before enforcing storage-limit skip.
                if (usedFromCache)
                {
                    InvalidateUsedStorageCache(targetStorage, "storage limit exceeded with cached value");

                    var refreshedUsed = GetUsedStorageWithCache(targetStorage, GetUsedStorageTimeoutSeconds()).Item1;
                    if (refreshedUsed.HasNoExceptions)
                    {
                        usedBytes = refreshedUsed.Data.ToLong();
                        if ((usedBytes + incomingFileBytes) <= maxTotalBytes)
                        {
                            return true;
                        }
                    }
                }

                // When no newer file exists for the same device and configuration, this file is
                // the newest one and is transferred despite the limit.
                if (!HasNewerStoredFilesForTransferCandidate(storedFile))
                {
                    return true;
                }

                // On-demand cleanup is tried with the latest used-bytes figure. The transfer goes
                // ahead if the cleanup reports success.
                if (TryRunOnDemandStorageLimitCleanup(
                        storedFile,
                        targetStorage,
                        recordingConfig,
                        usedBytes,
                        incomingFileBytes,
                        maxTotalBytes))
                {
                    return true;
                }

                Logging.Debug($"Skipping transfer of '{storedFile.FileName}' - storage limit would be exceeded and newer files exist");
                return false;
            }
            catch (Exception ex)
            {
                // Errors while checking the limit allow the transfer rather than block it.
                Logging.Debug(ex);
                Logging.Error($"Error checking storage limits for '{targetStorage.Name}': {ex}");
                return true;
            }
        }

        /// <summary>
        /// Scans every stored recording file in the app configuration for one with the same device
        /// and recording configuration and a later CreatedAt. It uses GetFromShelf rather than
        /// TryGetFromShelf, so the runtime is expected to be registered.
        /// </summary>
        private bool HasNewerStoredFilesForTransferCandidate(IStoredFile storedFile)
        {
            var appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
            return appRuntime.Configuration.StoredRecordingFiles.Any(sf =>
                sf != null
                && sf.DeviceIdentifier == storedFile.DeviceIdentifier
                && sf.RecordingConfigurationIdentifier == storedFile.RecordingConfigurationIdentifier
                && sf.CreatedAt > storedFile.CreatedAt);
        }
    }
}
