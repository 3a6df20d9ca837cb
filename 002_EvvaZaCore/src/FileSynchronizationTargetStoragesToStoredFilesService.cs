/*
 * Maintains the configuration's list of recording files found on remote target storages. Outside
 * the Player runtime, a timer periodically checks whether that cached list is stale and starts a
 * background full refresh. Callers can also ask for a full refresh or a single-storage refresh.
 * Each refresh lists every enabled storage per device and recording configuration, drops files
 * that also exist locally and merges duplicates by key, then rewrites the cache through guards
 * that keep old entries when storages fail, are disabled or return nothing. Listing also reads
 * each storage's metadata document for sizes, durations and hashes, and writes pruned metadata
 * back under a lock.
 */
using ValueOf;

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace EvvaZa.Core;

/// <summary>
/// Background service that periodically scans target storages and updates the cache
/// </summary>
internal sealed class FileSynchronizationTargetStoragesToStoredFilesService : IFileSynchronizationTargetStoragesToStoredFilesService, IDisposable
{
    /// <summary>
    /// Conversion factor from milliseconds to seconds
    /// </summary>
    private const int MillisecondsPerSecond = 1000;
    /// <summary>
    /// Upper bound, in seconds, for taking the per-storage metadata write lock in
    /// PersistMergedMetadata; when it runs out, the local document is parked as pending instead of
    /// being written.
    /// </summary>
    private const int MetadataLockAcquireTimeoutSeconds = 2;

    /// <summary>
    /// Timer that triggers periodic target storage scanning and cache updates
    /// </summary>
    private Timer? _refreshTimer;
    /// <summary>
    /// Flag indicating whether operations have been started
    /// </summary>
    private bool _isStarted;
    /// <summary>
    /// Lock object to prevent concurrent target storage refresh operations
    /// </summary>
    private readonly object _refreshLock = new();
    /// <summary>
    /// Semaphore for thread-safe access to target storage files list
    /// </summary>
    private readonly SemaphoreSlim _targetStorageFilesSemaphore = new(1, 1);
    /// <summary>
    /// Cache timestamp tracking when target storage files were last updated
    /// </summary>
    private DateTime? _targetStorageFilesLastUpdated;

    #region Lifecycle Management

    /// <summary>
    /// Starts the background operations for target storage synchronization
    /// </summary>
    public void StartOperations()
    {
        Logging.Debug($"{GetType().Name}.StartOperations started");

        // In the Player runtime no timer is ever created and _isStarted stays false, so the cache
        // only changes when a caller invokes one of the RefreshTargetStorageFilesAsync overloads
        // directly.
        if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
        {
            Logging.Info($"{GetType().Name} timers are disabled in Player runtime (manual refresh only)");
            _isStarted = false;
            return;
        }

        // Checked before _isStarted, so a start requested after shutdown creates no timer even on
        // the very first call.
        if (CoreInitializer.HasBeenShutdown)
        {
            Logging.Debug($"{GetType().Name}.StartOperations - Shutdown has been requested, aborting start");
            return;
        }

        // Without this guard a second call would replace _refreshTimer and leave the first timer
        // running with no reference to stop or dispose it.
        if (_isStarted)
        {
            Logging.Debug($"{GetType().Name}.StartOperations - Already started, returning");
            return;
        }

        // Get schedules from configuration
        var config = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var startupDelaySeconds = config.ServiceStartupDelaySeconds;
        var refreshIntervalMinutes = config.TargetStoragesToStoredFilesIntervalMinutes;

        // The first tick waits the configured startup delay plus 12 seconds, in milliseconds; for
        // example a configured delay of 30 gives (30 + 12) * 1000 = 42000 ms.
        var startupDelayMs = (startupDelaySeconds + 12) * MillisecondsPerSecond;
        // The period is the configured minutes in milliseconds, for example 5 minutes gives 5 * 60
        // * 1000 = 300000 ms between ticks after the first one.
        var refreshInterval = refreshIntervalMinutes * 60 * MillisecondsPerSecond;

        // System.Threading.Timer can start a callback while the previous one is still running,
        // which is why RunTargetStorageRefresh takes _refreshLock around each tick.
        _refreshTimer = new Timer(RunTargetStorageRefresh, null, startupDelayMs, refreshInterval);

        _isStarted = true;
        Logging.Info($"{GetType().Name} started: target storage refresh every {refreshIntervalMinutes} minute(s)");
    }

    /// <summary>
    /// Executes the target storage refresh operation
    /// </summary>
    /// <param name="state">Timer state (not used)</param>
    private void RunTargetStorageRefresh(object? state)
    {
        // Ticks that arrive after shutdown do nothing.
        if (CoreInitializer.HasBeenShutdown) return;

        // Prevent multiple refresh operations from running simultaneously
        using (LockHelper.Enter(_refreshLock, true, null))
        {
            try
            {
                Logging.Debug("=== Starting Target Storage Refresh ===");
                // SynchronizeTargetStoragesToStoredFiles only checks staleness and hands the
                // refresh to Task.Run, so _refreshLock covers that decision rather than the remote
                // listing; the listing itself is serialized by _targetStorageFilesSemaphore.
                SynchronizeTargetStoragesToStoredFiles();
                Logging.Debug("=== Target Storage Refresh Completed ===");
            }
            catch (Exception e)
            {
                // Exceptions are swallowed here so that a failing tick does not escape on the
                // timer's thread-pool thread, where an unhandled exception would end the process.
                Logging.Debug(e);
                Logging.Error($"Critical error in target storage refresh: {e}");
            }
        }
    }

    #endregion

    #region Cache Management

    /// <summary>
    /// Gets whether the target storage files cache is outdated and needs refreshing
    /// </summary>
    internal bool IsTargetStorageFilesOutdated
    {
        get
        {
            // A cache that was never filled successfully counts as outdated, so the first tick or
            // refresh call always queries the storages.
            if (_targetStorageFilesLastUpdated == null) return true;

            var targetStorageFilesUpdateIntervalMinutes = GlobalShelf.GetFromShelf<IIniConfiguration>().TargetStorageFilesUpdateIntervalMinutes;
            // Age is measured in local time against the timestamp set after a successful refresh;
            // failed or skipped refreshes leave it unchanged, so the cache stays outdated and the
            // next call retries.
            var timeSinceUpdate = DateTime.Now - _targetStorageFilesLastUpdated;
            var updateInterval = TimeSpan.FromMinutes(targetStorageFilesUpdateIntervalMinutes);

            // Strictly greater: with a 10-minute interval, a cache updated exactly 10 minutes ago
            // is still current, while one updated 11 minutes ago is outdated.
            return timeSinceUpdate > updateInterval;
        }
    }

    /// <summary>
    /// Gets a copy of the currently cached target storage recording files
    /// </summary>
    /// <returns>List of stored recording files from target storages</returns>
    public IEnumerable<IStoredFile> GetTargetStorageRecordingFiles()
    {
        var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        // Outside the Player runtime the whole cached collection is returned unfiltered, including
        // entries whose only sources are disabled storages.
        if (AppRuntime.AppRuntimeType != AppRuntimeType.Player)
        {
            return configuration.TargetStorageRecordingFiles.AsEnumerable();
        }

        // In the Player runtime the result is narrowed to files with at least one enabled source;
        // the set of enabled identifiers is gathered now from every device and recording
        // configuration.
        var enabledTargetStorageIdentifiers = configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively()
            .SelectMany(pair => pair.recordingConfiguration.TargetStorages)
            .Where(targetStorage => targetStorage.IsEnabled)
            .Select(targetStorage => targetStorage.Identifier)
            .ToHashSet();

        // The Where is lazy, so files are tested when the caller enumerates, against the enabled
        // set captured above; a file with no source storages at all is always included.
        return configuration.TargetStorageRecordingFiles.Where(file =>
            file.SourceTargetStorages.Count == 0
            || file.SourceTargetStorages.Any(targetStorage => enabledTargetStorageIdentifiers.Contains(targetStorage.Identifier)));
    }

    /// <summary>
    /// Asynchronously refreshes the target storage files cache
    /// </summary>
    /// <param name="forceRefresh">Whether to force a refresh even if cache is not outdated</param>
    public async Task RefreshTargetStorageFilesAsync(bool forceRefresh = false)
    {
        try
        {
            // This cheap check runs before waiting on the semaphore, so callers within the update
            // interval return at once.
            if (!forceRefresh && !IsTargetStorageFilesOutdated)
                return;

            // Wait with reasonable timeout to avoid indefinite blocking
            if (!await LockHelper.WaitAsync(_targetStorageFilesSemaphore, 100, true, null))
                return;

            try
            {
                // Double-check after acquiring lock
                if (!forceRefresh && !IsTargetStorageFilesOutdated)
                    return;

                var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
                // Keys come from BuildTargetStorageFileKey, so one entry collects every storage
                // the same recording was found on.
                var fileMap = new Dictionary<string, IStoredFile>();
                // The pairs and the local stored files are read once here, and the same values are
                // used for every storage queried below.
                var configurationPairs = FileSynchronizationHelper.CreateStableSnapshot(
                    configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively(),
                    "RefreshTargetStorageFilesAsync.ConfigPairs");
                var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(
                    configuration.StoredRecordingFiles,
                    "RefreshTargetStorageFilesAsync.StoredRecordingFiles");

                Logging.Debug("Starting target storage files refresh");

                // Set when BuildTargetStorageFileMapAsync reports success for any pair; it only
                // chooses the wording of the warning below.
                var anyStorageSucceeded = false;
                foreach (var (device, recordingConfiguration) in configurationPairs)
                {
                    // Pairs are awaited one after another, and so are the storages within each
                    // pair, so the remote listings run one at a time.
                    if (await BuildTargetStorageFileMapAsync(fileMap, storedFilesSnapshot, device, recordingConfiguration))
                    {
                        anyStorageSucceeded = true;
                    }
                }

                // If the refresh produced zero files, it's likely caused by rate limiting
                // or transient connectivity issues — preserve existing cached data to avoid
                // accidentally deleting recording files from the local cache.
                if (fileMap.Count == 0 && configuration.TargetStorageRecordingFiles.Count > 0)
                {
                    Logging.Warning(anyStorageSucceeded
                        ? $"Target storage refresh returned 0 files (all storages responded but with errors) — preserving {configuration.TargetStorageRecordingFiles.Count} cached recording files"
                        : $"All target storage queries failed during refresh — preserving {configuration.TargetStorageRecordingFiles.Count} cached recording files");
                    return;
                }

                // Must run before UpdateTargetStorageRecordingFiles, which clears
                // configuration.TargetStorageRecordingFiles; both preservation steps read the old
                // cached entries and copy them into fileMap first.
                PreserveFilesFromUnresponsiveStorages(configuration, fileMap);
                // The cached collection is replaced by fileMap's values, after entries from
                // disabled storages are carried over and sources no longer configured anywhere are
                // stripped.
                UpdateTargetStorageRecordingFiles(configuration, fileMap, preserveDisabledStorageData: true);
                // Only reached after a completed rewrite; this also resets the staleness window
                // that the single-storage overload checks.
                _targetStorageFilesLastUpdated = DateTime.Now;

                Logging.Info($"Target storage files refreshed: {fileMap.Count} unique files found across all target storages");
            }
            finally
            {
                LockHelper.Release(_targetStorageFilesSemaphore, true, null);
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Error($"Error refreshing target storage files: {e}");
        }
    }

    /// <summary>
    /// Asynchronously refreshes target storage files cache for a single target storage.
    /// </summary>
    /// <param name="targetStorage">Target storage to refresh</param>
    /// <param name="forceRefresh">Whether to force refresh even if cache is not outdated</param>
    public async Task RefreshTargetStorageFilesAsync(ITargetStorage targetStorage, bool forceRefresh = false)
    {
        try
        {
            // A null storage returns without logging anything.
            if (targetStorage == null)
            {
                return;
            }

            // Disabled storages are not queried, so their cached entries stay exactly as they are.
            if (!targetStorage.IsEnabled)
            {
                Logging.Debug($"Skipping single target storage refresh for disabled storage '{targetStorage.Name}' ({targetStorage.Identifier}) to preserve cached data.");
                return;
            }

            // Uses the same shared timestamp as the full refresh, so without forceRefresh a
            // single-storage call is skipped whenever the whole cache is still fresh.
            if (!forceRefresh && !IsTargetStorageFilesOutdated)
            {
                return;
            }

            // Wait with reasonable timeout to avoid indefinite blocking
            if (!await LockHelper.WaitAsync(_targetStorageFilesSemaphore, 100, true, null))
                return;

            try
            {
                // Double-check after acquiring lock
                if (!forceRefresh && !IsTargetStorageFilesOutdated)
                    return;

                var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
                var refreshedFileMap = new Dictionary<string, IStoredFile>();
                // Pairs are matched to the storage by Identifier only; whether the matching entry
                // is enabled on that pair is checked later in BuildTargetStorageFileMapAsync.
                var relevantConfigurationPairs = FileSynchronizationHelper.CreateStableSnapshot(
                        configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively(),
                        "RefreshTargetStorageFilesAsync.SingleStorage.ConfigPairs")
                    .Where(pair => pair.recordingConfiguration.TargetStorages.Any(ts => ts.Identifier == targetStorage.Identifier))
                    .ToList();
                var storedFilesSnapshot = FileSynchronizationHelper.CreateStableSnapshot(
                    configuration.StoredRecordingFiles,
                    "RefreshTargetStorageFilesAsync.SingleStorage.StoredRecordingFiles");

                Logging.Debug($"Starting single target storage refresh for '{targetStorage.Name}' ({targetStorage.Identifier})");

                // Stays false when no pair references the storage, so such a storage ends at the
                // warning below and changes nothing.
                var storageQuerySucceeded = false;
                foreach (var (device, recordingConfiguration) in relevantConfigurationPairs)
                {
                    // Filter to only the refreshed target storage for processing
                    if (await BuildTargetStorageFileMapAsync(refreshedFileMap, storedFilesSnapshot, device, recordingConfiguration, targetStorage.Identifier))
                    {
                        storageQuerySucceeded = true;
                    }
                }

                // If the query itself failed (network, auth, timeout), preserve cached data
                if (!storageQuerySucceeded)
                {
                    Logging.Warning($"Target storage '{targetStorage.Name}' query failed — preserving cached data for this storage");
                    return;
                }

                // If the refresh returned 0 files but has cached data, preserve it
                // to avoid deleting recording files due to transient rate limiting
                if (refreshedFileMap.Count == 0 && HasCachedFilesForTargetStorage(configuration, targetStorage.Identifier))
                {
                    Logging.Warning($"Target storage '{targetStorage.Name}' refresh returned 0 files - preserving cached data for this storage");
                    return;
                }

                // Unlike the full refresh, the cache is edited in place: only this storage's
                // source links are replaced, and entries from other storages are untouched.
                MergeTargetStorageRecordingFiles(configuration, refreshedFileMap, targetStorage.Identifier);
                // Marks the whole cache as fresh even though only one storage was queried, which
                // postpones the next staleness-driven full refresh.
                _targetStorageFilesLastUpdated = DateTime.Now;

                Logging.Info($"Single target storage refresh completed for '{targetStorage.Name}': {refreshedFileMap.Count} file entries updated");
            }
            finally
            {
                LockHelper.Release(_targetStorageFilesSemaphore, true, null);
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Error($"Error refreshing single target storage '{targetStorage?.Name}': {e}");
        }
    }

    /// <summary>
    /// Lists every enabled target storage of one recording configuration, or only the one with the
    /// given identifier, and adds the files to fileMap. It returns true when no storage matched, or
    /// when at least one listing was enumerated to the end without throwing. A storage whose
    /// listing reports errors yields no files but still counts as succeeded, because
    /// FetchStoredRecordingFilesAsync logs and stops instead of throwing.
    /// </summary>
    private async Task<bool> BuildTargetStorageFileMapAsync(
        Dictionary<string, IStoredFile> fileMap,
        IReadOnlyCollection<IStoredFile> storedFilesSnapshot,
        IDevice device,
        IRecordingConfiguration recordingConfiguration,
        Guid? targetStorageIdentifierFilter = null)
    {
        var targetStorages = FileSynchronizationHelper.CreateStableSnapshot(
                recordingConfiguration.TargetStorages,
                "RefreshTargetStorageFilesAsync.TargetStorages")
            .Where(ts => ts.IsEnabled && (!targetStorageIdentifierFilter.HasValue || ts.Identifier == targetStorageIdentifierFilter.Value))
            .ToList();

        // A pair with no matching enabled storage counts as success, so it never makes the caller
        // treat the refresh as failed.
        if (targetStorages.Count == 0)
            return true;

        var anyStorageSucceeded = false;
        foreach (var targetStorage in targetStorages)
        {
            try
            {
                // Files are added as they are yielded; if the enumeration throws midway, files
                // already added stay in fileMap although the storage is not counted as succeeded.
                await foreach (var file in FetchStoredRecordingFilesAsync(targetStorage, device, recordingConfiguration))
                {
                    // Check if this file is from a local StorageHandler (not target storage)
                    if (IsFileAvailableLocally(file, storedFilesSnapshot)) continue;

                    AddOrMergeTargetStorageFile(fileMap, file, targetStorage);
                }
                anyStorageSucceeded = true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Error fetching files from target storage '{targetStorage.Name}': {ex}");
            }
        }
        return anyStorageSucceeded;
    }

    /// <summary>
    /// True when any cached file lists the given storage among its sources, compared by Identifier.
    /// </summary>
    private static bool HasCachedFilesForTargetStorage(Configuration configuration, Guid targetStorageIdentifier)
    {
        return FileSynchronizationHelper.CreateStableSnapshot(
                configuration.TargetStorageRecordingFiles,
                "RefreshTargetStorageFilesAsync.SingleStorage.CachedFiles")
            .Any(existingFile => existingFile.SourceTargetStorages.Any(source => source.Identifier == targetStorageIdentifier));
    }

    /// <summary>
    /// Scans every local file for each remote file; names are compared after Path.GetFileName with
    /// case-sensitive equality, so files in different directories with the same name still match.
    /// </summary>
    private static bool IsFileAvailableLocally(IStoredFile remoteFile, IReadOnlyCollection<IStoredFile> storedFilesSnapshot)
    {
        return storedFilesSnapshot.Any(localFile =>
            localFile.CreatedAt == remoteFile.CreatedAt &&
            localFile.DeviceIdentifier == remoteFile.DeviceIdentifier &&
            localFile.RecordingConfigurationIdentifier == remoteFile.RecordingConfigurationIdentifier &&
            Path.GetFileName(localFile.FileName) == Path.GetFileName(remoteFile.FileName));
    }

    /// <summary>
    /// The first file instance seen for a key is kept, and later duplicates only add their storage
    /// to its SourceTargetStorages. Contains here uses the storage object's equality rather than
    /// Identifier, unlike the merge steps further down.
    /// </summary>
    private static void AddOrMergeTargetStorageFile(
        Dictionary<string, IStoredFile> fileMap,
        IStoredFile file,
        ITargetStorage targetStorage)
    {
        var key = BuildTargetStorageFileKey(file);
        if (fileMap.TryGetValue(key, out var existing))
        {
            if (!existing.SourceTargetStorages.Contains(targetStorage))
            {
                existing.SourceTargetStorages.Add(targetStorage);
                Logging.Debug($"File {file.FileName} found on additional target storage '{targetStorage.Name}'");
            }

            return;
        }

        fileMap[key] = file;
        Logging.Debug($"File {file.FileName} found on target storage '{targetStorage.Name}'");
    }

    /// <summary>
    /// The key joins device, recording configuration, bare file name and CreatedAt to whole
    /// seconds, so "a/clip.mp4" and "b/clip.mp4" with equal other parts map to one key, as do times
    /// differing only below a second.
    /// </summary>
    private static string BuildTargetStorageFileKey(IStoredFile file)
    {
        return $"{file.DeviceIdentifier}_{file.RecordingConfigurationIdentifier}_{Path.GetFileName(file.FileName)}_{file.CreatedAt:yyyyMMddHHmmss}";
    }

    /// <summary>
    /// Updates the target storage recording files in the configuration with newly built file map
    /// </summary>
    /// <param name="configuration">Application configuration</param>
    /// <param name="fileMap">Newly built file map containing found files</param>
    private static void UpdateTargetStorageRecordingFiles(Configuration configuration, Dictionary<string, IStoredFile> fileMap, bool preserveDisabledStorageData)
    {
        // The full refresh passes true; carrying disabled-storage entries over must happen before
        // the Clear below, because it reads the current cached collection.
        if (preserveDisabledStorageData)
        {
            PreserveFilesFromDisabledTargetStorages(configuration, fileMap);
        }
        // Runs after the disabled-storage step, so preserved entries whose storage was removed
        // from every recording configuration are dropped as well.
        RemoveFilesFromUnconfiguredTargetStorages(configuration, fileMap);

        // Clear and refill replace the contents of the same collection object, so anything holding
        // a reference to it sees the new entries.
        configuration.TargetStorageRecordingFiles.Clear();

        foreach (var file in fileMap.Values)
        {
            configuration.TargetStorageRecordingFiles.Add(file);
        }
    }

    /// <summary>
    /// Removes cached files that are only associated with target storages no longer configured for any recording configuration.
    /// </summary>
    private static void RemoveFilesFromUnconfiguredTargetStorages(Configuration configuration, Dictionary<string, IStoredFile> fileMap)
    {
        // Includes disabled storages; only storages absent from every recording configuration
        // count as unconfigured.
        var configuredTargetStorageIdentifiers = configuration
            .GetAllDevicesAndRecordingConfigurationsPairsRecursively()
            .SelectMany(pair => pair.recordingConfiguration.TargetStorages)
            .Select(targetStorage => targetStorage.Identifier)
            .ToHashSet();

        // Keys are copied with ToList because removing from a Dictionary while enumerating its
        // Keys throws.
        foreach (var fileKey in fileMap.Keys.ToList())
        {
            var file = fileMap[fileKey];
            // Collected into a list first, because SourceTargetStorages cannot be modified while
            // the Where is still enumerating it.
            var unconfiguredTargets = file.SourceTargetStorages
                .Where(source => !configuredTargetStorageIdentifiers.Contains(source.Identifier))
                .ToList();

            foreach (var unconfiguredTarget in unconfiguredTargets)
            {
                file.SourceTargetStorages.Remove(unconfiguredTarget);
            }

            // A file left with no source is dropped; for example, a file whose only source was a
            // storage removed from all configurations disappears from the refreshed cache.
            if (file.SourceTargetStorages.Count == 0)
            {
                fileMap.Remove(fileKey);
            }
        }
    }

    /// <summary>
    /// Preserves cached files coming from disabled target storages in the updated file map.
    /// Refreshes are expected to return enabled storages only, while disabled ones must stay in cache for local playback/management.
    /// </summary>
    private static void PreserveFilesFromDisabledTargetStorages(Configuration configuration, Dictionary<string, IStoredFile> fileMap)
    {
        // A storage counts as disabled if any recording configuration lists it with IsEnabled
        // false.
        var disabledTargetStorageIdentifiers = configuration
            .GetAllDevicesAndRecordingConfigurationsPairsRecursively()
            .SelectMany(pair => pair.recordingConfiguration.TargetStorages)
            .Where(targetStorage => !targetStorage.IsEnabled)
            .Select(targetStorage => targetStorage.Identifier)
            .ToHashSet();

        // With no disabled storage there is nothing to carry over.
        if (disabledTargetStorageIdentifiers.Count == 0)
            return;

        var currentFiles = FileSynchronizationHelper.CreateStableSnapshot(
            configuration.TargetStorageRecordingFiles,
            "RefreshTargetStorageFilesAsync.CurrentFiles");
        foreach (var currentFile in currentFiles)
        {
            var disabledSources = currentFile.SourceTargetStorages
                .Where(source => disabledTargetStorageIdentifiers.Contains(source.Identifier))
                .ToList();

            if (disabledSources.Count == 0)
                continue;

            var fileKey = BuildTargetStorageFileKey(currentFile);
            // If the refresh found the same recording on enabled storages, the cached disabled
            // sources are added to that entry by Identifier, so the entry lists both kinds.
            if (fileMap.TryGetValue(fileKey, out var mergedFile))
            {
                foreach (var disabledSource in disabledSources)
                {
                    if (!mergedFile.SourceTargetStorages.Any(source => source.Identifier == disabledSource.Identifier))
                    {
                        mergedFile.SourceTargetStorages.Add(disabledSource);
                    }
                }
                continue;
            }

            // Removing the sources that are not disabled leaves the preserved entry pointing only
            // at disabled storages.
            var sourcesNotDisabled = currentFile.SourceTargetStorages
                .Where(source => !disabledTargetStorageIdentifiers.Contains(source.Identifier))
                .ToList();
            foreach (var sourceNotDisabled in sourcesNotDisabled)
            {
                currentFile.SourceTargetStorages.Remove(sourceNotDisabled);
            }

            // The cached object itself is reused and edited. For example, a cached file with
            // sources {A enabled, B disabled} that A did not list this time ends up in fileMap
            // with {B} only.
            fileMap[fileKey] = currentFile;
        }
    }

    /// <summary>
    /// When a full refresh produced results for some target storages but not others,
    /// preserves cached files that originated from non-responding target storages.
    /// The refresh query lists files per target storage; if a storage didn't respond
    /// (due to network errors, rate limiting, or exceptions), its cached files are
    /// preserved to avoid false deletions.
    /// </summary>
    private static void PreserveFilesFromUnresponsiveStorages(Configuration configuration, Dictionary<string, IStoredFile> fileMap)
    {
        // Skip preservation if there is no previously cached data to preserve
        if (configuration.TargetStorageRecordingFiles.Count == 0)
            return;

        // Collect target storage identifiers that responded (have results in the map)
        var respondedStorageIdentifiers = new HashSet<Guid>(
            fileMap.Values.SelectMany(f => f.SourceTargetStorages).Select(s => s.Identifier));

        // If no storages responded at all, let the calling code handle it — the
        // existing fileMap.Count == 0 preservation logic covers this case.
        if (respondedStorageIdentifiers.Count == 0)
            return;

        // A storage counts as responded only if it contributed at least one file to fileMap, so
        // one that answered with an empty listing, or whose files all matched local ones, is
        // treated here like a non-responding one. For example, if cached files came from A and C
        // and this refresh found files only on A, C's cached entries are carried over.
        var currentFiles = FileSynchronizationHelper.CreateStableSnapshot(
            configuration.TargetStorageRecordingFiles,
            "RefreshTargetStorageFilesAsync.PreserveUnresponsive");
        var preservedCount = 0;
        foreach (var currentFile in currentFiles)
        {
            // Picks the sources whose storage contributed nothing this time; a file whose every
            // source responded is left to the refresh result.
            var unresponsiveSources = currentFile.SourceTargetStorages
                .Where(source => !respondedStorageIdentifiers.Contains(source.Identifier))
                .ToList();

            if (unresponsiveSources.Count == 0)
                continue;

            var fileKey = BuildTargetStorageFileKey(currentFile);

            // When the recording was found on a responding storage, the non-responding sources are
            // added to that entry by Identifier, so it keeps all its storages.
            if (fileMap.TryGetValue(fileKey, out var existingFile))
            {
                // Merge unresponsive source storages into the existing file
                foreach (var source in unresponsiveSources)
                {
                    if (!existingFile.SourceTargetStorages.Any(s => s.Identifier == source.Identifier))
                    {
                        existingFile.SourceTargetStorages.Add(source);
                    }
                }
                continue;
            }

            // File not found on any responding storage — preserve it with its
            // non-responding sources so it stays in cache until confirmed missing.
            foreach (var responsiveSource in currentFile.SourceTargetStorages
                         .Where(source => respondedStorageIdentifiers.Contains(source.Identifier))
                         .ToList())
            {
                currentFile.SourceTargetStorages.Remove(responsiveSource);
            }

            // The cached object is reused with its responding sources stripped; for example,
            // cached sources {A, C}, where A responded without listing the file, leave it
            // preserved with {C}.
            fileMap[fileKey] = currentFile;
            preservedCount++;
        }

        if (preservedCount > 0)
        {
            Logging.Info($"Preserved {preservedCount} cached recording files from unresponsive target storages during partial refresh");
        }
    }

    /// <summary>
    /// Applies a single-storage refresh in place. First the refreshed storage is removed from every
    /// cached file's sources, dropping files left with none, then the refreshed files are merged
    /// back. For example, with cached X{S,T} and Y{S}, refreshing S that finds X and Z gives
    /// X{T,S}, removes Y and adds Z with {S}.
    /// </summary>
    private static void MergeTargetStorageRecordingFiles(
        Configuration configuration,
        Dictionary<string, IStoredFile> refreshedFileMap,
        Guid refreshedTargetStorageIdentifier)
    {
        foreach (var currentFile in FileSynchronizationHelper.CreateStableSnapshot(
                     configuration.TargetStorageRecordingFiles,
                     "RefreshTargetStorageFilesAsync.SingleStorage.CurrentFiles"))
        {
            var removedSources = currentFile.SourceTargetStorages
                .Where(ts => ts.Identifier == refreshedTargetStorageIdentifier)
                .ToList();

            foreach (var removedSource in removedSources)
            {
                currentFile.SourceTargetStorages.Remove(removedSource);
            }

            if (currentFile.SourceTargetStorages.Count == 0)
            {
                configuration.TargetStorageRecordingFiles.Remove(currentFile);
            }
        }

        // Ordinal comparison matches the keys exactly as built; if two cached files share a key,
        // the first in collection order receives the merged sources.
        var existingByKey = new Dictionary<string, IStoredFile>(StringComparer.Ordinal);
        foreach (var file in configuration.TargetStorageRecordingFiles)
        {
            var key = BuildTargetStorageFileKey(file);
            if (!existingByKey.ContainsKey(key))
            {
                existingByKey[key] = file;
            }
        }

        foreach (var refreshedFile in refreshedFileMap.Values)
        {
            var key = BuildTargetStorageFileKey(refreshedFile);
            // On a match, sources are merged by Identifier into the existing cached object and the
            // refreshed object is discarded.
            if (existingByKey.TryGetValue(key, out var existing))
            {
                foreach (var sourceTargetStorage in refreshedFile.SourceTargetStorages)
                {
                    if (!existing.SourceTargetStorages.Any(ts => ts.Identifier == sourceTargetStorage.Identifier))
                    {
                        existing.SourceTargetStorages.Add(sourceTargetStorage);
                    }
                }

                continue;
            }

            // New recordings are added and also indexed, so the index stays consistent with the
            // collection.
            configuration.TargetStorageRecordingFiles.Add(refreshedFile);
            existingByKey[key] = refreshedFile;
        }
    }

    #endregion

    #region File Discovery and Processing

    /// <summary>
    /// Asynchronously fetches recording files from a specific target storage
    /// </summary>
    /// <param name="targetStorage">Target storage to fetch files from</param>
    /// <param name="device">Device associated with the recording</param>
    /// <param name="recordingConfiguration">Recording configuration</param>
    /// <returns>Async enumerable of discovered stored recording files</returns>
    private async IAsyncEnumerable<IStoredFile> FetchStoredRecordingFilesAsync(
        ITargetStorage targetStorage,
        IDevice device,
        IRecordingConfiguration recordingConfiguration)
    {
        // A storage without a handler yields nothing and does not throw, so
        // BuildTargetStorageFileMapAsync still counts it as succeeded.
        if (targetStorage.StorageHandler == null)
        {
            Logging.Debug($"Target storage '{targetStorage.Name}' has no storage handler");
            yield break;
        }

        // The configured timeout, or the default when no configuration is available, is passed to
        // the handler's listing call.
        var filesResult = await targetStorage.StorageHandler.ListFilesWithByteSizeAsync(GetTargetStorageTimeoutSeconds());
        // A failed listing also ends without throwing: nothing is yielded, no metadata is read and
        // no metadata entries are pruned in this pass.
        if (!filesResult.HasNoExceptions)
        {
            Logging.Warning($"Failed to list files from target storage '{targetStorage.Name}': {string.Join(", ", filesResult.Exceptions.Select(e => e.ToString()))}");
            yield break;
        }

        // The whole listing is buffered first, without the metadata file, so the metadata document
        // is read only after the remote listing has completed.
        var discoveredFiles = new List<(string FileName, Bytes FileSize)>();
        await foreach (var targetStorageFileEntry in filesResult.Data)
        {
            if (IsMetadataFile(targetStorageFileEntry.FileName))
            {
                continue;
            }

            discoveredFiles.Add(targetStorageFileEntry);
        }

        // The read lock is held only while loading the document and the pending flag, and it is
        // released before any file is yielded; ?.Dispose allows for a null lock.
        var metadataReadLock = await FileSynchronizationMetadataLock.AcquireTargetStorageMetadataReadLockAsync(targetStorage.Identifier);
        TargetStorageMetadataDocument metadataDocument;
        bool hasPendingMetadata;
        try
        {
            metadataDocument = FileSynchronizationServiceMetadataCache.LoadTargetStorageMetadata(targetStorage);
            hasPendingMetadata = FileSynchronizationServiceMetadataCache.HasPendingTargetStorageMetadata(targetStorage.Identifier);
        }
        finally
        {
            metadataReadLock?.Dispose();
        }

        var processedFiles = 0;
        var validFiles = 0;
        var metadataChanges = new TargetStorageMetadataChangeSet();
        var localDocumentModified = false;
        // Case-insensitive set of every listed name, including names later skipped for an
        // unreadable date or unknown extension; it decides which metadata entries count as still
        // present.
        var discoveredFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var (fileName, remoteSize) in discoveredFiles)
        {
            processedFiles++;
            discoveredFileNames.Add(fileName);

            // Files whose name yields no date/time get no stored file, but their names were
            // already recorded, so their metadata entries are kept.
            var extractedDateTime = TargetStorage.ExtractDateTimeFromFileName(fileName);
            if (!extractedDateTime.HasValue)
            {
                Logging.Debug($"Could not extract date/time from filename: {fileName}");
                continue;
            }

            // yield return is not allowed inside a try block that has a catch clause, so the file
            // is built inside the try and yielded after it.
            IStoredFile? file = null;
            try
            {
                // An exception while building one file only skips that file; processing continues
                // with the next name.
                file = TryCreateStoredFileFromTargetStorageEntry(
                    fileName,
                    remoteSize,
                    extractedDateTime.Value,
                    metadataDocument,
                    device,
                    recordingConfiguration,
                    targetStorage);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                Logging.Warning($"Error processing file '{fileName}' from target storage '{targetStorage.Name}': {e}");
            }

            if (file != null)
            {
                validFiles++;
                // Because the files are yielded lazily, the caller drives this loop, and the
                // metadata pruning below only runs once the caller has enumerated every file.
                yield return file;
            }
        }

        // One UTC timestamp is shared by all removals recorded in this pass.
        var discoveredAtUtc = DateTime.UtcNow;
        // Every entry returned here is recorded as a removal in metadataChanges and marks the
        // local document as modified.
        var removedEntries = TargetStorageMetadataManager.RemoveEntriesFor(
            metadataDocument,
            device.Identifier,
            recordingConfiguration.Identifier,
            discoveredFileNames);

        if (removedEntries.Count > 0)
        {
            localDocumentModified = true;
            foreach (var removedEntry in removedEntries)
            {
                metadataChanges.RecordRemoval(
                    removedEntry.DeviceIdentifier,
                    removedEntry.RecordingConfigurationIdentifier,
                    removedEntry.FileName,
                    discoveredAtUtc);
            }
        }

        // Metadata is written back when entries were pruned or when pending metadata exists for
        // this storage; the Player runtime never writes.
        if (localDocumentModified || hasPendingMetadata)
        {
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                Logging.Debug($"Skipping metadata persistence for target storage '{targetStorage.Name}' in Player runtime (read-only).");
            }
            else
            {
                // hasPendingMetadata is passed on as mergeAllLocalEntries.
                PersistMergedMetadata(targetStorage, metadataDocument, metadataChanges, hasPendingMetadata);
            }
        }

        Logging.Debug($"Target storage '{targetStorage.Name}': processed {processedFiles} files, {validFiles} valid files found");
    }

    /// <summary>
    /// Compared on the bare file name ignoring case, so the metadata document is never listed as a
    /// recording, whatever folder it is in.
    /// </summary>
    private static bool IsMetadataFile(string fileName)
    {
        return string.Equals(Path.GetFileName(fileName), "EvvaZaMetadata.json", StringComparison.OrdinalIgnoreCase);
    }

    private static IStoredFile? TryCreateStoredFileFromTargetStorageEntry(
        string fileName,
        Bytes remoteSize,
        DateTime createdAt,
        TargetStorageMetadataDocument metadataDocument,
        IDevice device,
        IRecordingConfiguration recordingConfiguration,
        ITargetStorage targetStorage)
    {
        // The lowercased extension is checked with EndsWith against each type's list in turn:
        // image, then audio, then video. The first match wins, and a file matching none returns
        // null and is not counted as valid.
        var ext = Path.GetExtension(fileName).ToLowerInvariant();
        // Metadata entries are matched by exact, case-sensitive file name, unlike the
        // case-insensitive set used for pruning.
        var metadataEntry = FindMetadataEntryByFileName(metadataDocument, fileName);
        var fileSize = ResolveFileSize(metadataEntry, remoteSize);
        var duration = ResolveDuration(metadataEntry);
        // The hash comes only from metadata; without a matching entry it is null.
        var metadataFileHash = metadataEntry?.FileHash;

        if (ImageStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x)))
        {
            // FilePath and FileName both hold the name as listed by the storage, and the new file
            // starts with this one storage as its only source.
            return new ImageStoredFile
            {
                DeviceIdentifier = device.Identifier,
                RecordingConfigurationIdentifier = recordingConfiguration.Identifier,
                FilePath = fileName,
                FileName = fileName,
                CreatedAt = createdAt,
                Size = fileSize,
                TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                Duration = duration,
                SourceTargetStorages = new ObservableCollection<ITargetStorage> { targetStorage },
                FileHash = metadataFileHash
            };
        }

        if (AudioStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x)))
        {
            return new AudioStoredFile
            {
                DeviceIdentifier = device.Identifier,
                RecordingConfigurationIdentifier = recordingConfiguration.Identifier,
                FilePath = fileName,
                FileName = fileName,
                CreatedAt = createdAt,
                Size = fileSize,
                TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                Duration = duration,
                SourceTargetStorages = new ObservableCollection<ITargetStorage> { targetStorage },
                FileHash = metadataFileHash
            };
        }

        if (VideoStoredFile.SupportedFileExtensions.Any(x => ext.EndsWith(x)))
        {
            return new VideoStoredFile
            {
                DeviceIdentifier = device.Identifier,
                RecordingConfigurationIdentifier = recordingConfiguration.Identifier,
                FilePath = fileName,
                FileName = fileName,
                CreatedAt = createdAt,
                Size = fileSize,
                TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(),
                Duration = duration,
                SourceTargetStorages = new ObservableCollection<ITargetStorage> { targetStorage },
                FileHash = metadataFileHash
            };
        }

        return null;
    }

    private static TargetStorageMetadataEntry? FindMetadataEntryByFileName(TargetStorageMetadataDocument metadataDocument, string fileName)
    {
        return metadataDocument.Entries.FirstOrDefault(entry => entry.FileName == fileName);
    }

    private static Bytes ResolveFileSize(TargetStorageMetadataEntry? metadataEntry, Bytes remoteSize)
    {
        // A positive metadata size wins, then a positive remote size, else 0; for example,
        // metadata 0 and remote 2048 gives 2048, while metadata 4096 and remote 2048 gives 4096.
        if (metadataEntry != null && metadataEntry.SizeBytes > 0)
        {
            return new Bytes(metadataEntry.SizeBytes);
        }

        if (remoteSize != null && remoteSize.Value > 0)
        {
            return (Bytes)remoteSize.Value;
        }

        return new Bytes(0);
    }

    private static Seconds? ResolveDuration(TargetStorageMetadataEntry? metadataEntry)
    {
        // Only positive durations are used; a zero, negative or missing value gives null.
        return metadataEntry?.DurationSeconds is > 0
            ? new Seconds(metadataEntry.DurationSeconds.Value)
            : null;
    }

    private int GetTargetStorageTimeoutSeconds()
    {
        // Falls back to the default when no configuration is on the shelf or the one found is
        // null.
        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out var configuration)
            && configuration != null)
        {
            return configuration.TargetStorageTimeoutSeconds;
        }

        return IniConfiguration.DefaultTargetStorageTimeoutSeconds;
    }

    #endregion

    #region Main Synchronization Method

    /// <summary>
    /// Synchronizes target storage recording files directly to the configuration.
    /// Ensures target storage recording files are always up-to-date by checking
    /// cache status and triggering refresh if needed.
    /// </summary>
    internal void SynchronizeTargetStoragesToStoredFiles()
    {
        // Does not wait for the refresh: it checks staleness and, when needed, starts
        // RefreshTargetStorageFilesAsync on the thread pool and returns at once.
        try
        {
            if (CoreInitializer.HasBeenShutdown) return;

            if (IsTargetStorageFilesOutdated)
            {
                Logging.Debug("Target storage files cache is outdated, triggering background refresh");
                // The task is discarded, so its errors are caught and logged inside the lambda;
                // shutdown is checked again because the task runs only when the thread pool picks
                // it up.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        if (CoreInitializer.HasBeenShutdown) return;
                        // Called without forceRefresh, so the staleness check runs again there,
                        // and a refresh already holding the semaphore makes this one return.
                        await RefreshTargetStorageFilesAsync();
                    }
                    catch (Exception e)
                    {
                        Logging.Debug(e);
                        Logging.Error($"Error in background target storage refresh: {e}");
                    }
                });
            }
            else
            {
                Logging.Debug("Target storage files cache is up to date");
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Error($"Error in SynchronizeTargetStoragesToStoredFiles: {e}");
        }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Takes the per-storage write lock, downloads the current document, merges the local changes
    /// into it and saves the result. When the lock times out or the download fails, the local
    /// document is stored as pending, so a later fetch sees pending metadata and calls this again
    /// with mergeAllLocalEntries set.
    /// </summary>
    private static void PersistMergedMetadata(ITargetStorage targetStorage, TargetStorageMetadataDocument localDocument, TargetStorageMetadataChangeSet metadataChanges, bool mergeAllLocalEntries)
    {
        if (targetStorage == null)
        {
            return;
        }

        var metadataLockTimeout = TimeSpan.FromSeconds(MetadataLockAcquireTimeoutSeconds);
        if (!FileSynchronizationMetadataLock.TryAcquireTargetStorageMetadataLock(targetStorage.Identifier, metadataLockTimeout, out var metadataWriteLock))
        {
            FileSynchronizationServiceMetadataCache.StorePendingTargetStorageMetadata(targetStorage, localDocument);
            return;
        }

        using (metadataWriteLock)
        {
            // The document is reloaded under the write lock, so changes written by other writers
            // since the read in FetchStoredRecordingFilesAsync become the base of the merge rather
            // than being overwritten.
            var loadResult = TargetStorageMetadataManager.LoadWithStatus(targetStorage);
            // On a load failure nothing is written, so the remote document is never replaced by
            // local data alone.
            if (loadResult.IsLoadFailure)
            {
                Logging.Warning($"Aborting metadata save for target storage '{targetStorage.Name}' because the base document could not be downloaded. Caching locally to avoid data loss.");
                FileSynchronizationServiceMetadataCache.StorePendingTargetStorageMetadata(targetStorage, localDocument);
                return;
            }

            var mergedDocument = TargetStorageMetadataManager.Merge(loadResult.Document, localDocument, metadataChanges, mergeAllLocalEntries);
            FileSynchronizationServiceMetadataCache.TrySaveTargetStorageMetadata(targetStorage, mergedDocument);
        }
    }

    #endregion

    #region Resource Management

    /// <summary>
    /// Stops all background timers
    /// </summary>
    private void StopTimers()
    {
        try
        {
            // Passing Infinite for both arguments stops further ticks without disposing the timer;
            // a callback already running still finishes.
            _refreshTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception e)
        {
            // Errors here, such as calling Change on an already disposed timer, are only logged,
            // so disposal carries on.
            Logging.Debug(e);
        }
    }

    #endregion

    #region IDisposable Implementation

    /// <summary>
    /// Makes Dispose idempotent: the second and later calls do nothing.
    /// </summary>
    private bool _disposedValue;

    /// <summary>
    /// Releases managed and optionally unmanaged resources
    /// </summary>
    /// <param name="disposing">Whether disposing managed resources</param>
    private void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            if (disposing)
            {
                // The timer is stopped before it is disposed; _isStarted is not reset, so a later
                // StartOperations call returns early without creating a new timer.
                StopTimers();
                _refreshTimer?.Dispose();
            }
            _disposedValue = true;
        }
    }

    /// <summary>
    /// Disposes the target storage synchronization service and releases its resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
