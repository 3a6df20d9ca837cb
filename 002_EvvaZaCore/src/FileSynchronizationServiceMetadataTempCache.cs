/*
 * Keeps one JSON snapshot of a pending metadata document per target storage identifier, in a
 * "metadata-pending" folder under the core temp directory, so callers can write it, read it back
 * and remove it. A write goes to a ".tmp" sibling first and is then moved over the real file.
 * Every read, write and delete for one identifier runs under a lock object for that identifier,
 * held in a shared static dictionary. Loading returns one of four outcomes, so a caller can tell a
 * missing file from a corrupt file that was deleted and from a failure worth retrying. Failures
 * are logged and turned into return values rather than thrown, except for a null document passed
 * to persist.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Persists pending metadata so synchronization can resume after application crashes without loss.
    /// </summary>
    internal static class FileSynchronizationServiceMetadataTempCache
    {
        /// <summary>
        /// Outcome of TryLoadPendingMetadata; only Loaded means the out document came from disk,
        /// and every other value leaves it as the empty document.
        /// </summary>
        internal enum PendingMetadataLoadResult
        {
            Loaded,
            NotFound,
            InvalidDataRemoved,
            RetryableError,
        }

        private const string PendingMetadataDirectoryName = "metadata-pending";
        private const string PendingMetadataFilePrefix = "pending_";
        private const string PendingMetadataFileExtension = ".json";

        /// <summary>
        /// One lock object per identifier, created on first use and never removed, so operations on
        /// the same storage are serialized within this process while different storages do not
        /// block each other.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, object> FileLocks = new ConcurrentDictionary<Guid, object>();
        /// <summary>
        /// The same settings are used for writing and reading, so a file round-trips with
        /// invariant-culture and UTC date handling; null members are left out of the output.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Culture = CultureInfo.InvariantCulture,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            NullValueHandling = NullValueHandling.Ignore,
        };

        /// <summary>
        /// CreateDirectory does nothing if the folder already exists, so calling it every time
        /// ensures each returned path points into an existing folder.
        /// </summary>
        internal static string GetPendingMetadataDirectoryPath()
        {
            var pendingMetadataDirectoryPath = Path.Combine(CoreHelper.TempDirectoryPath, PendingMetadataDirectoryName);
            Directory.CreateDirectory(pendingMetadataDirectoryPath);
            return pendingMetadataDirectoryPath;
        }

        internal static string GetPendingMetadataFilePath(Guid targetStorageIdentifier)
        {
            // The "N" format writes the Guid as 32 hex digits without hyphens, giving names like
            // pending_<32 hex digits>.json.
            var fileName = $"{PendingMetadataFilePrefix}{targetStorageIdentifier:N}{PendingMetadataFileExtension}";
            return Path.Combine(GetPendingMetadataDirectoryPath(), fileName);
        }

        internal static bool TryPersistPendingMetadata(Guid targetStorageIdentifier, TargetStorageMetadataDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));

            string temporaryFilePath = null;
            try
            {
                var metadataFilePath = GetPendingMetadataFilePath(targetStorageIdentifier);
                temporaryFilePath = metadataFilePath + ".tmp";

                using (LockHelper.Enter(FileLocks.GetOrAdd(targetStorageIdentifier, _ => new object())))
                {
                    var serializedMetadata = JsonConvert.SerializeObject(document, SerializerSettings);
                    File.WriteAllText(temporaryFilePath, serializedMetadata, Encoding.UTF8);
                    // The overwriting move replaces the target in one step, so a crash during
                    // WriteAllText leaves the previous complete file in place rather than a
                    // half-written one.
                    File.Move(temporaryFilePath, metadataFilePath, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"Failed to persist pending metadata temp cache for target storage '{targetStorageIdentifier}': {ex}");
                // temporaryFilePath is still null if building the path threw, and TryDeleteFile
                // ignores null.
                TryDeleteFile(temporaryFilePath);
                return false;
            }
        }

        internal static PendingMetadataLoadResult TryLoadPendingMetadata(Guid targetStorageIdentifier, out TargetStorageMetadataDocument document)
        {
            // Set before any work, so every return path, including failures, hands back a non-null
            // empty document.
            document = TargetStorageMetadataDocument.CreateEmpty();

            string metadataFilePath = null;
            try
            {
                metadataFilePath = GetPendingMetadataFilePath(targetStorageIdentifier);
                // A check without the lock for the common missing case; the repeat inside the lock
                // covers another thread deleting the file in between.
                if (!File.Exists(metadataFilePath))
                    return PendingMetadataLoadResult.NotFound;

                using (LockHelper.Enter(FileLocks.GetOrAdd(targetStorageIdentifier, _ => new object())))
                {
                    if (!File.Exists(metadataFilePath))
                        return PendingMetadataLoadResult.NotFound;

                    var serializedMetadata = File.ReadAllText(metadataFilePath, Encoding.UTF8);
                    TargetStorageMetadataDocument deserializedMetadata;
                    try
                    {
                        deserializedMetadata = JsonConvert.DeserializeObject<TargetStorageMetadataDocument>(
                            serializedMetadata,
                            SerializerSettings);
                    }
                    catch (JsonException ex)
                    {
                        // Bad JSON will not load on a retry, so the file is removed and the
                        // distinct result tells the caller nothing was recovered.
                        Logging.Debug(ex);
                        Logging.Warning(
                            $"Pending metadata temp cache for target storage '{targetStorageIdentifier}' contains invalid JSON and will be removed: {ex}");
                        TryDeleteFile(metadataFilePath);
                        return PendingMetadataLoadResult.InvalidDataRemoved;
                    }

                    // Content such as the JSON literal null deserializes to null instead of
                    // throwing, and is handled the same way as invalid JSON.
                    if (deserializedMetadata == null)
                    {
                        Logging.Warning(
                            $"Pending metadata temp cache for target storage '{targetStorageIdentifier}' is invalid and will be removed.");
                        TryDeleteFile(metadataFilePath);
                        return PendingMetadataLoadResult.InvalidDataRemoved;
                    }

                    document = deserializedMetadata;
                    return PendingMetadataLoadResult.Loaded;
                }
            }
            catch (Exception ex)
            {
                // Read and I/O errors leave the file in place, so a later call may still load it.
                Logging.Debug(ex);
                Logging.Warning($"Failed to load pending metadata temp cache for target storage '{targetStorageIdentifier}': {ex}");
                return PendingMetadataLoadResult.RetryableError;
            }
        }

        /// <summary>
        /// Returns true both when the file was deleted and when none existed, and false only when
        /// an exception occurs.
        /// </summary>
        internal static bool TryDeletePendingMetadata(Guid targetStorageIdentifier)
        {
            try
            {
                var metadataFilePath = GetPendingMetadataFilePath(targetStorageIdentifier);
                using (LockHelper.Enter(FileLocks.GetOrAdd(targetStorageIdentifier, _ => new object())))
                {
                    if (!File.Exists(metadataFilePath))
                        return true;

                    File.Delete(metadataFilePath);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"Failed to delete pending metadata temp cache for target storage '{targetStorageIdentifier}': {ex}");
                return false;
            }
        }

        /// <summary>
        /// Best-effort cleanup used on failure paths; its own errors are logged and swallowed so
        /// they do not replace the caller's result.
        /// </summary>
        private static void TryDeleteFile(string filePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                    return;

                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"Failed to delete temporary metadata cache file '{filePath}': {ex}");
            }
        }
    }
}
