/*
 * Reads and writes a small JSON metadata document on a target storage through its storage handler,
 * always staging it in a uniquely named local temp file that is deleted afterwards. Each handler
 * call is raced against a short, capped timeout and a shutdown token, so a stuck transfer turns
 * into a failed load or save instead of a hang. Helper methods build, update and remove entries
 * from stored files, and Merge folds a local snapshot and change set into a freshly loaded remote
 * document by comparing UTC timestamps. A small lease type runs a release action at most once on
 * disposal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Handles reading and writing the EvvaZaMetadata.json document stored on target storages.
    /// </summary>
    public static class TargetStorageMetadataManager
    {
        /// <summary>
        /// Uses the shelf configuration when one is registered and non-null, otherwise the built-in
        /// default; the value is not validated here, which GetMetadataTimeoutSeconds does.
        /// </summary>
        private static int GetTargetStorageTimeoutSeconds()
        {
            if (GlobalShelf.TryGetFromShelf(out IIniConfiguration? config) && config != null)
            {
                return config.TargetStorageTimeoutSeconds;
            }

            return IniConfiguration.DefaultTargetStorageTimeoutSeconds;
        }

        // Metadata is only a small JSON document, but the target storage timeout can be very high, meant for
        // blocking video transfers. Give metadata exchange a quick heartbeat-scale cap so a single stuck
        // operation cannot hide behind hour-long timeouts.
        private const int MetadataTimeoutCapSeconds = 120;

        /// <summary>
        /// Non-positive configured values fall back to the default, and the result is clamped to
        /// 1..MetadataTimeoutCapSeconds. For example, 3600 gives min(max(1, 3600), 120) = 120,
        /// while 30 stays 30.
        /// </summary>
        private static int GetMetadataTimeoutSeconds()
        {
            var configuredTimeoutSeconds = GetTargetStorageTimeoutSeconds();
            if (configuredTimeoutSeconds <= 0)
            {
                configuredTimeoutSeconds = IniConfiguration.DefaultTargetStorageTimeoutSeconds;
            }

            return Math.Min(Math.Max(1, configuredTimeoutSeconds), MetadataTimeoutCapSeconds);
        }

        /// <summary>
        /// Bounds metadata handler calls that do not currently observe cancellation. The underlying handler task can
        /// keep running after timeout, so keep the production timeout short.
        /// </summary>
        private static async Task<(bool Completed, T? Result)> TryWaitForMetadataTaskAsync<T>(Func<Task<T>> operationFactory, int timeoutSeconds, ITargetStorage targetStorage, string operationLabel, CancellationToken cancellationToken = default)
        {
            // A null argument yields the same (false, default) result as a timeout, but without a
            // log line.
            if (operationFactory == null || targetStorage == null)
            {
                return (false, default);
            }

            var timeout = TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds));
            // Task.Run starts the factory on the thread pool, so a handler that blocks
            // synchronously before its first await cannot stall this method before the race below
            // begins.
            var task = Task.Run(async () => await operationFactory().ConfigureAwait(false));
            // The token only reaches the delay task: cancelling it ends the delay early so the
            // race finishes, but the handler task itself is neither cancelled nor awaited and may
            // keep running.
            var completedTask = await Task.WhenAny(task, Task.Delay(timeout, cancellationToken)).ConfigureAwait(false);

            // The delay won the race, either by expiring or because cancellation ended it early;
            // the token decides which message is logged.
            if (!ReferenceEquals(completedTask, task))
            {
                var storageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
                if (cancellationToken.IsCancellationRequested)
                {
                    Logging.Warning($"Metadata {operationLabel} aborted because shutdown was requested for target storage '{storageName}'.");
                    return (false, default);
                }

                var timeoutSecondsText = timeout.TotalSeconds.ToStringInvariant();
                Logging.Warning($"Metadata {operationLabel} timed out after {timeoutSecondsText}s for target storage '{storageName}'.");
                return (false, default);
            }

            try
            {
                // Awaiting the finished task rethrows its exception. Only cancellation during
                // shutdown is absorbed here; other exceptions reach the Load or Save caller, which
                // catches them.
                return (true, await task.ConfigureAwait(false));
            }
            catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
            {
                Logging.Debug(ex);
                var storageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
                Logging.Warning($"Metadata {operationLabel} aborted because shutdown was requested for target storage '{storageName}'.");
                return (false, default);
            }
        }

        /// <summary>
        /// Remote name of the document on every target storage; used both as download source and
        /// upload destination.
        /// </summary>
        public const string MetadataFileName = "EvvaZaMetadata.json";

        /// <summary>
        /// Shared by load and save so the document round-trips with the same rules: indented
        /// output, invariant culture, dates converted to UTC, and null properties such as a missing
        /// DurationSeconds left out of the JSON.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Culture = System.Globalization.CultureInfo.InvariantCulture,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Blocks the calling thread on the async load; GetResult rethrows exceptions unwrapped
        /// rather than as AggregateException.
        /// </summary>
        public static TargetStorageMetadataDocument Load(ITargetStorage targetStorage, CancellationToken cancellationToken = default)
        {
            return LoadAsync(targetStorage, cancellationToken).GetAwaiter().GetResult();
        }

        public static async Task<TargetStorageMetadataDocument> LoadAsync(ITargetStorage targetStorage, CancellationToken cancellationToken = default)
        {
            // Keeps only the document and drops the status, so callers of this overload cannot see
            // whether the load failed.
            return (await LoadWithStatusAsync(targetStorage, cancellationToken).ConfigureAwait(false)).Document;
        }

        public static MetadataLoadResult LoadWithStatus(ITargetStorage targetStorage, CancellationToken cancellationToken = default)
        {
            return LoadWithStatusAsync(targetStorage, cancellationToken).GetAwaiter().GetResult();
        }

        public static async Task<MetadataLoadResult> LoadWithStatusAsync(ITargetStorage targetStorage, CancellationToken cancellationToken = default)
        {
            // A storage without a handler counts as a successful load of an empty document, not as
            // a failure.
            if (targetStorage.StorageHandler == null)
            {
                Logging.Debug($"Target storage '{targetStorage.Name}' has no storage handler; using empty metadata.");
                return MetadataLoadResult.Success(TargetStorageMetadataDocument.CreateEmpty());
            }

            // The storage identifier plus a fresh GUID, both in "N" format, makes the temp name
            // unique, so concurrent loads for the same or different storages do not overwrite each
            // other's file.
            var tempPath = Path.Combine(CoreHelper.TempDirectoryPath, $"metadata_download_{targetStorage.Identifier:N}_{Guid.NewGuid():N}.json");

            try
            {
                var timeoutSeconds = GetMetadataTimeoutSeconds();
                // The same capped timeout is passed to the handler and used for the outer race, so
                // both give up on the same scale.
                var (completed, result) = await TryWaitForMetadataTaskAsync(() => targetStorage.StorageHandler.DownloadFileAsync(MetadataFileName, tempPath, timeoutSeconds), timeoutSeconds, targetStorage, "download", cancellationToken).ConfigureAwait(false);

                // Timeout, shutdown or a null argument all end as Failure, never as an empty
                // document, so a caller does not mistake an unreachable storage for an empty one.
                if (!completed)
                {
                    return MetadataLoadResult.Failure();
                }

                if (!result!.HasNoExceptions)
                {
                    // A missing file is the normal first-use case and yields an empty document as
                    // a success; any other download error is a failure.
                    if (IsFileMissing(result))
                    {
                        Logging.Debug($"Metadata file '{MetadataFileName}' not found on target storage '{targetStorage.Name}'. Assuming empty metadata.");
                        return MetadataLoadResult.Success(TargetStorageMetadataDocument.CreateEmpty());
                    }

                    Logging.Warning($"Failed to download metadata from target storage '{targetStorage.Name}': {string.Join("; ", result.Exceptions.Select(e => e.ToString()))}");
                    return MetadataLoadResult.Failure();
                }

                var content = await File.ReadAllTextAsync(tempPath, Encoding.UTF8).ConfigureAwait(false);
                // Empty content or the JSON literal null deserializes to null and is handled below
                // as empty metadata, whereas malformed JSON throws and ends in the catch as
                // Failure.
                var document = JsonConvert.DeserializeObject<TargetStorageMetadataDocument>(content, SerializerSettings);

                if (document == null)
                {
                    Logging.Warning($"Metadata document on target storage '{targetStorage.Name}' was empty or invalid. Using empty metadata.");
                    return MetadataLoadResult.Success(TargetStorageMetadataDocument.CreateEmpty());
                }

                return MetadataLoadResult.Success(document);
            }
            catch (Exception ex)
            {
                // Reading the temp file and parsing both happen inside this try, so their
                // exceptions become Failure instead of propagating.
                Logging.Debug(ex);
                Logging.Warning($"Exception while loading metadata from target storage '{targetStorage.Name}': {ex}");
                return MetadataLoadResult.Failure();
            }
            finally
            {
                // Runs on every exit path, including the early returns above, so no downloaded
                // copy is left in the temp directory.
                TryDeleteTempFile(tempPath);
            }
        }

        public static bool Save(ITargetStorage targetStorage, TargetStorageMetadataDocument document, CancellationToken cancellationToken = default)
        {
            return SaveAsync(targetStorage, document, cancellationToken).GetAwaiter().GetResult();
        }

        public static async Task<bool> SaveAsync(ITargetStorage targetStorage, TargetStorageMetadataDocument document, CancellationToken cancellationToken = default)
        {
            // Saving without a handler reports false, unlike loading, which treats the same case
            // as success.
            if (targetStorage.StorageHandler == null)
            {
                Logging.Debug($"Target storage '{targetStorage.Name}' has no storage handler; skipping metadata save.");
                return false;
            }

            // The Player runtime only reads metadata, so saves are refused before any temp file is
            // written.
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                Logging.Debug($"Skipping metadata save for target storage '{targetStorage.Name}' in Player runtime (read-only access).");
                return false;
            }

            var tempPath = Path.Combine(CoreHelper.TempDirectoryPath, $"metadata_transfer_{targetStorage.Identifier:N}_{Guid.NewGuid():N}.json");

            try
            {
                // Version and the Touch call change the caller's document before the upload, so
                // they persist in memory even when the transfer later fails.
                document.Version = 1;
                document.Touch();

                var json = JsonConvert.SerializeObject(document, SerializerSettings);
                await File.WriteAllTextAsync(tempPath, json, Encoding.UTF8).ConfigureAwait(false);

                var timeoutSeconds = GetMetadataTimeoutSeconds();
                // Arguments run the other way than in the download: the local temp path is the
                // source and MetadataFileName is the remote destination.
                var (completed, result) = await TryWaitForMetadataTaskAsync(() => targetStorage.StorageHandler.StoreFileAsync(tempPath, MetadataFileName, timeoutSeconds), timeoutSeconds, targetStorage, "upload", cancellationToken).ConfigureAwait(false);

                if (!completed)
                {
                    return false;
                }

                if (!result!.HasNoExceptions)
                {
                    Logging.Warning($"Failed to transfer metadata to target storage '{targetStorage.Name}': {string.Join("; ", result.Exceptions.Select(e => e.ToString()))}");
                    return false;
                }

                Logging.Debug($"Updated metadata file '{MetadataFileName}' on target storage '{targetStorage.Name}' ({document.Entries.Count} entries).");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Exception while saving metadata to target storage '{targetStorage.Name}': {ex}");
                return false;
            }
            finally
            {
                TryDeleteTempFile(tempPath);
            }
        }

        /// <summary>
        /// Both arguments are required; the return value is whatever the document's Upsert reports
        /// for the newly built entry.
        /// </summary>
        public static bool UpsertEntryFromStoredFile(TargetStorageMetadataDocument document, IStoredFile storedFile)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (storedFile == null)
            {
                throw new ArgumentNullException(nameof(storedFile));
            }

            var entry = CreateEntryFromStoredFile(storedFile);
            return document.Upsert(entry);
        }

        public static bool RemoveEntry(TargetStorageMetadataDocument document, IStoredFile storedFile)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (storedFile == null)
            {
                throw new ArgumentNullException(nameof(storedFile));
            }

            // The key is the device identifier, recording configuration identifier and file name,
            // the same triple FindEntry uses.
            return document.Remove(storedFile.DeviceIdentifier, storedFile.RecordingConfigurationIdentifier, storedFile.FileName);
        }

        public static IReadOnlyCollection<TargetStorageMetadataEntry> RemoveEntriesFor(TargetStorageMetadataDocument document, Guid deviceIdentifier, Guid recordingConfigurationIdentifier, ISet<string> existingFileNames)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            // Only the document is checked for null; deviceIdentifier,
            // recordingConfigurationIdentifier and existingFileNames go to the document unchanged.
            return document.RemoveEntriesFor(deviceIdentifier, recordingConfigurationIdentifier, existingFileNames);
        }

        public static bool UpdateDuration(TargetStorageMetadataDocument document, IStoredFile storedFile)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (storedFile == null)
            {
                throw new ArgumentNullException(nameof(storedFile));
            }

            // Returns false without creating an entry when the stored file has no row yet;
            // UpsertEntryFromStoredFile is the path that adds rows.
            var entry = document.FindEntry(storedFile.DeviceIdentifier, storedFile.RecordingConfigurationIdentifier, storedFile.FileName);
            if (entry == null)
            {
                return false;
            }

            var normalizedDuration = NormalizeDurationSeconds(storedFile.Duration);
            // Rejects unusable durations and no-op updates. A raw duration of 0.4 rounds to 0 and
            // is rejected here; 12.5 rounds to 13, and if the entry already holds 13 nothing
            // changes and false is returned.
            if (normalizedDuration == null || normalizedDuration.Value <= 0 ||
                entry.DurationSeconds == normalizedDuration)
            {
                return false;
            }

            entry.DurationSeconds = normalizedDuration;
            // Fresh UpdatedAtUtc matters for Merge, which keeps whichever side has the newer
            // timestamp.
            entry.UpdatedAtUtc = DateTime.UtcNow;
            document.Touch();
            return true;
        }

        private static TargetStorageMetadataEntry CreateEntryFromStoredFile(IStoredFile storedFile)
        {
            var createdAt = storedFile.CreatedAt;
            // An unspecified kind is marked as local so the ToUniversalTime call below converts it
            // from local time.
            if (createdAt.Kind == DateTimeKind.Unspecified)
            {
                createdAt = DateTime.SpecifyKind(createdAt, DateTimeKind.Local);
            }

            var durationSeconds = NormalizeDurationSeconds(storedFile.Duration);

            // A null size is stored as 0 and negative sizes are clamped to 0. Convert.ToInt64
            // rounds the double to the nearest integer; a value beyond the long range throws
            // OverflowException and is stored as long.MaxValue.
            var sizeBytes = 0L;
            if (storedFile.Size != null)
            {
                try
                {
                    sizeBytes = Convert.ToInt64(Math.Max(0d, storedFile.Size.Value));
                }
                catch (OverflowException ex)
                {
                    Logging.Debug(ex);
                    sizeBytes = long.MaxValue;
                }
            }

            return new TargetStorageMetadataEntry
            {
                DeviceIdentifier = storedFile.DeviceIdentifier,
                RecordingConfigurationIdentifier = storedFile.RecordingConfigurationIdentifier,
                FileName = storedFile.FileName,
                CreatedAtUtc = createdAt.ToUniversalTime(),
                SizeBytes = sizeBytes,
                DurationSeconds = durationSeconds,
                FileHash = storedFile.FileHash,
                UpdatedAtUtc = DateTime.UtcNow
            };
        }

        private static bool IsFileMissing(FailableReturn<bool> result)
        {
            // Any FileNotFoundException in the list counts as missing, even when other exceptions
            // were recorded alongside it.
            return result.Exceptions.Any(ex => ex is FileNotFoundException);
        }

        /// <summary>
        /// Cleanup failures are logged only at debug level and never propagate, so they cannot turn
        /// a successful load or save into a failure; blank paths and files that do not exist are
        /// skipped.
        /// </summary>
        private static void TryDeleteTempFile(string path)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"Failed to delete temporary metadata file '{path}': {ex}");
            }
        }

        /// <summary>
        /// Null, NaN and non-positive inputs give null. Positive values round to whole seconds away
        /// from zero, so 2.5 gives 3 and 0.4 gives 0; values beyond the long range, such as
        /// positive infinity, overflow and give long.MaxValue.
        /// </summary>
        private static long? NormalizeDurationSeconds(Seconds? duration)
        {
            if (duration == null)
            {
                return null;
            }

            var rawValue = duration.Value;
            if (double.IsNaN(rawValue) || rawValue <= 0)
            {
                return null;
            }

            long value;
            try
            {
                value = Convert.ToInt64(Math.Round(rawValue, MidpointRounding.AwayFromZero));
            }
            catch (OverflowException ex)
            {
                Logging.Debug(ex);
                return long.MaxValue;
            }

            return value < 0 ? null : value;
        }

        /// <summary>
        /// Applies a local change set onto the remote document additively based on timestamps.
        /// baseDocument is the latest remote document after it has already been parsed.
        /// localDocument is the local snapshot used for the upload preparation pass.
        /// changeSet holds the local changes that occurred after the snapshot was taken.
        /// </summary>
        public static TargetStorageMetadataDocument Merge(TargetStorageMetadataDocument baseDocument, TargetStorageMetadataDocument localDocument, TargetStorageMetadataChangeSet? changeSet, bool mergeAllLocalEntries)
        {
            if (baseDocument == null)
            {
                throw new ArgumentNullException(nameof(baseDocument));
            }

            if (localDocument == null)
            {
                throw new ArgumentNullException(nameof(localDocument));
            }

            // Preserve any local rows that are already present so that the upload preparation pass
            // keeps local state from the same point in time as the change set.
            if (mergeAllLocalEntries && localDocument.Entries.Count > 0)
            {
                // Each local row is applied with its own UpdatedAtUtc as the change time, so it
                // replaces the remote row unless the remote one is strictly newer; null rows are
                // skipped.
                foreach (var localEntry in localDocument.Entries)
                {
                    if (localEntry == null)
                    {
                        continue;
                    }

                    ApplyUpsertIfNewer(baseDocument, localEntry, localEntry.UpdatedAtUtc);
                }
            }

            // Merge changes baseDocument in place and returns that same instance, not a copy.
            if (changeSet == null || !changeSet.IsDirty)
            {
                return baseDocument;
            }

            // Changes are applied in snapshot order, so a later change to the same key is applied
            // after an earlier one and can overwrite or remove its result.
            foreach (var change in changeSet.Snapshot())
            {
                switch (change.Kind)
                {
                    case TargetStorageMetadataChangeSet.MetadataChangeKind.Upsert:
                        {
                            // The row content comes from the local document, but the comparison
                            // uses the change time; if the local row no longer exists, the upsert
                            // is dropped.
                            var localEntry = FindEntryByKey(localDocument, change.Key);
                            if (localEntry != null)
                            {
                                ApplyUpsertIfNewer(baseDocument, localEntry, change.ChangedAtUtc);
                            }
                        }
                        break;
                    case TargetStorageMetadataChangeSet.MetadataChangeKind.Remove:
                        // Removals are kept even on a timestamp tie, so a remote row updated at
                        // exactly the removal time is still deleted.
                        ApplyRemovalIfNewerOrEqual(baseDocument, change.Key, change.ChangedAtUtc);
                        break;
                }
            }

            return baseDocument;
        }

        /// <summary>
        /// Ties favour the local entry: with remote UpdatedAtUtc equal to the change time T the row
        /// is overwritten, and only a remote time after T keeps the remote row.
        /// </summary>
        private static void ApplyUpsertIfNewer(TargetStorageMetadataDocument baseDocument, TargetStorageMetadataEntry entry, DateTime changeTimestampUtc)
        {
            var remoteEntry = baseDocument.FindEntry(entry.DeviceIdentifier, entry.RecordingConfigurationIdentifier, entry.FileName);

            if (remoteEntry != null && remoteEntry.UpdatedAtUtc > changeTimestampUtc)
            {
                return;
            }

            // A clone is inserted so baseDocument never shares entry instances with localDocument.
            baseDocument.Upsert(CloneEntry(entry));
        }

        /// <summary>
        /// Does nothing when the remote row is absent or was updated strictly after the removal
        /// time.
        /// </summary>
        private static void ApplyRemovalIfNewerOrEqual(TargetStorageMetadataDocument baseDocument, TargetStorageMetadataChangeSet.MetadataEntryKey key, DateTime removalTimestampUtc)
        {
            var remoteEntry = FindEntryByKey(baseDocument, key);
            if (remoteEntry == null)
            {
                return;
            }

            if (remoteEntry.UpdatedAtUtc > removalTimestampUtc)
            {
                return;
            }

            // Passes the remote entry's own file name rather than the normalized key, so the
            // removal uses the spelling already stored in the document.
            baseDocument.Remove(key.DeviceIdentifier, key.RecordingConfigurationIdentifier, remoteEntry.FileName);
        }

        /// <summary>
        /// Linear scan that returns the first row whose device and recording configuration
        /// identifiers match exactly and whose normalized file name matches ignoring case. For
        /// example, key "Cam1\a.mp4 " matches an entry named "cam1/A.MP4".
        /// </summary>
        private static TargetStorageMetadataEntry? FindEntryByKey(TargetStorageMetadataDocument document, TargetStorageMetadataChangeSet.MetadataEntryKey key)
        {
            if (document == null)
            {
                return null;
            }

            // The key's name is normalized again so both sides go through the same
            // replace-and-trim step before comparison.
            var normalized = NormalizeFileName(key.FileNameNormalized);

            foreach (var entry in document.Entries)
            {
                if (entry == null)
                {
                    continue;
                }

                if (entry.DeviceIdentifier != key.DeviceIdentifier ||
                    entry.RecordingConfigurationIdentifier != key.RecordingConfigurationIdentifier)
                {
                    continue;
                }

                var entryKey = NormalizeFileName(entry.FileName);
                if (string.Equals(entryKey, normalized, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Null becomes empty, backslashes become forward slashes, and surrounding whitespace is
        /// trimmed; case is left alone because callers compare ignoring case.
        /// </summary>
        private static string NormalizeFileName(string fileName)
        {
            return (fileName ?? string.Empty).Replace('\\', '/').Trim();
        }

        /// <summary>
        /// Copies each listed field into a new instance, including UpdatedAtUtc, so the merged row
        /// keeps the timestamp it was compared with.
        /// </summary>
        private static TargetStorageMetadataEntry CloneEntry(TargetStorageMetadataEntry entry)
        {
            return new TargetStorageMetadataEntry
            {
                DeviceIdentifier = entry.DeviceIdentifier,
                RecordingConfigurationIdentifier = entry.RecordingConfigurationIdentifier,
                FileName = entry.FileName,
                CreatedAtUtc = entry.CreatedAtUtc,
                UpdatedAtUtc = entry.UpdatedAtUtc,
                SizeBytes = entry.SizeBytes,
                DurationSeconds = entry.DurationSeconds,
                FileHash = entry.FileHash
            };
        }
    }

    /// <summary>
    /// Runs a release action once, when the lease is disposed.
    /// </summary>
    internal sealed class TargetStorageTransferSchedulingPauseLease : IDisposable
    {
        /// <summary>
        /// Set to null on the first Dispose so the action can run at most once.
        /// </summary>
        private Action? _releaseAction;

        public TargetStorageTransferSchedulingPauseLease(Action releaseAction)
        {
            // A null action is rejected at construction, so a live lease always holds something to
            // release.
            _releaseAction = releaseAction ?? throw new ArgumentNullException(nameof(releaseAction));
        }

        public void Dispose()
        {
            // Interlocked.Exchange clears the field atomically, so among concurrent or repeated
            // Dispose calls only the first receives the action and invokes it. If the action
            // throws, the field is already cleared and the action is not run again.
            Interlocked.Exchange(ref _releaseAction, null)?.Invoke();
        }
    }
}
