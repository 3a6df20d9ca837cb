/*
 * Keeps a pending metadata document for each target storage identifier, and loads prefer it over
 * what TargetStorageMetadataManager would read. Loads, saves, stores and the preload first hydrate
 * this map once per storage from the temp cache, so a document persisted by an earlier run is seen
 * first. A save goes through the manager; success drops the pending copy, while failure on the
 * owner runtime keeps it in memory and in temp. The non-blocking load returns an empty document
 * and lets a background task fill the map for later calls.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    internal static class FileSynchronizationServiceMetadataCache
    {
        // ConcurrentDictionary for lock-free target storage metadata sharing across all device threads.
        private static readonly ConcurrentDictionary<Guid, TargetStorageMetadataDocument> PendingMetadataDocuments = new ConcurrentDictionary<Guid, TargetStorageMetadataDocument>();
        // Tracks in-flight background load tasks per storage to avoid duplicate loads.
        private static readonly ConcurrentDictionary<Guid, Task> BackgroundLoadTasks = new ConcurrentDictionary<Guid, Task>();
        /// <summary>
        /// Storages whose hydration is finished. The byte value is unused, so the dictionary serves
        /// as a concurrent set.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, byte> PendingMetadataHydrationCompleted = new ConcurrentDictionary<Guid, byte>();
        /// <summary>
        /// One monitor per storage, so hydrating one storage does not block another. GetOrAdd hands
        /// every caller the same object for a given identifier.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, object> PendingMetadataHydrationLocks = new ConcurrentDictionary<Guid, object>();

        /// <summary>
        /// Non-blocking load for device sync threads.
        /// Returns pending in-memory data immediately if available, otherwise returns
        /// an empty document and triggers a fire-and-forget background load from the
        /// storage provider. Subsequent sync cycles will find the loaded data in the
        /// ConcurrentDictionary without ever blocking on disk or network I/O.
        /// </summary>
        internal static TargetStorageMetadataDocument LoadTargetStorageMetadataNonBlocking(ITargetStorage targetStorage)
        {
            if (targetStorage == null)
            {
                throw new ArgumentNullException(nameof(targetStorage));
            }

            // Hydration runs first so that a temp-cache document is in the map before the lookup
            // and is not raced by a background load.
            EnsurePendingMetadataHydratedFromTemp(targetStorage);

            // If we have pending data in the ConcurrentDictionary, return it immediately.
            if (PendingMetadataDocuments.TryGetValue(targetStorage.Identifier, out TargetStorageMetadataDocument pendingDocument) && pendingDocument != null)
            {
                return pendingDocument;
            }

            // No pending data — fire a background load and return empty for now.
            // The next sync cycle will find the data once the background load completes.
            TriggerBackgroundMetadataLoad(targetStorage);

            // This empty document is not cached, so callers see empty until the background load
            // stores a result. A loaded document with no entries is never stored, so each call for
            // that storage starts another load.
            return TargetStorageMetadataDocument.CreateEmpty();
        }

        private static void TriggerBackgroundMetadataLoad(ITargetStorage targetStorage)
        {
            Guid storageId = targetStorage.Identifier;

            // Don't start a second background load if one is already in flight.
            if (BackgroundLoadTasks.TryGetValue(storageId, out Task existingTask) && !existingTask.IsCompleted)
            {
                // Returns only while a load is still running; a finished task left in the map does
                // not stop a new one.
                return;
            }

            // Task.Run keeps the storage I/O off the calling thread, and nobody awaits the task.
            var loadTask = Task.Run(async () =>
            {
                try
                {
                    // TryAdd succeeds only when no document is held for the storage, so a document
                    // stored or hydrated while this load ran is not replaced by the disk copy.
                    TargetStorageMetadataDocument loadedDocument = await TargetStorageMetadataManager.LoadAsync(targetStorage).ConfigureAwait(false);

                    // Only populate when the loaded document holds entries and no newer document is cached.
                    if (loadedDocument != null && loadedDocument.Entries.Count > 0 && PendingMetadataDocuments.TryAdd(storageId, loadedDocument))
                    {
                        Logging.Debug($"Background metadata load completed for '{targetStorage.Name}': {loadedDocument.Entries.Count} entries");
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged, because the caller has already received an empty
                    // document and a later call starts a new load.
                    Logging.Debug(ex);
                    Logging.Debug($"Background metadata load failed for '{targetStorage.Name}': {ex}");
                }
                finally
                {
                    // Removing the entry lets the next call start a fresh load.
                    BackgroundLoadTasks.TryRemove(storageId, out _);
                }
            });

            BackgroundLoadTasks[storageId] = loadTask;
        }

        /// <summary>
        /// Unlike the non-blocking variant, this awaits the manager when nothing is pending. The
        /// loaded document is returned but not added to the map.
        /// </summary>
        internal static async Task<TargetStorageMetadataDocument> LoadTargetStorageMetadataAsync(ITargetStorage targetStorage)
        {
            if (targetStorage == null)
            {
                throw new ArgumentNullException(nameof(targetStorage));
            }

            EnsurePendingMetadataHydratedFromTemp(targetStorage);

            if (PendingMetadataDocuments.TryGetValue(targetStorage.Identifier, out TargetStorageMetadataDocument pendingDocument) && pendingDocument != null)
            {
                return pendingDocument;
            }

            return await TargetStorageMetadataManager.LoadAsync(targetStorage).ConfigureAwait(false);
        }

        /// <summary>
        /// Synchronous twin of LoadTargetStorageMetadataAsync: with no pending document it blocks
        /// on TargetStorageMetadataManager.Load and does not cache the result.
        /// </summary>
        internal static TargetStorageMetadataDocument LoadTargetStorageMetadata(ITargetStorage targetStorage)
        {
            if (targetStorage == null)
            {
                throw new ArgumentNullException(nameof(targetStorage));
            }

            EnsurePendingMetadataHydratedFromTemp(targetStorage);

            if (PendingMetadataDocuments.TryGetValue(targetStorage.Identifier, out TargetStorageMetadataDocument pendingDocument) && pendingDocument != null)
            {
                return pendingDocument;
            }

            return TargetStorageMetadataManager.Load(targetStorage);
        }

        /// <summary>
        /// Writes the document through the manager, then reconciles the pending map and temp cache
        /// with the outcome. The return value is the result of the manager's save.
        /// </summary>
        internal static bool TrySaveTargetStorageMetadata(
            ITargetStorage targetStorage,
            TargetStorageMetadataDocument document,
            CancellationToken cancellationToken = default)
        {
            if (targetStorage == null)
            {
                throw new ArgumentNullException(nameof(targetStorage));
            }

            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            // Hydration first makes the map reflect the temp cache before this save clears or
            // overwrites the entry.
            EnsurePendingMetadataHydratedFromTemp(targetStorage);

            // Only a runtime that has a storage handler and is not the Player keeps failed saves
            // pending. Elsewhere a failure just returns false.
            bool isOwnerRuntime = targetStorage.StorageHandler != null && AppRuntime.AppRuntimeType != AppRuntimeType.Player;
            bool saveSucceeded = TargetStorageMetadataManager.Save(targetStorage, document, cancellationToken);
            if (saveSucceeded)
            {
                // Remove the persistent cache entry. If the sync process dies (power loss,
                // OOM, crash) after this point, the next launch will load fresh from disk,
                // which now holds the correct data. This prevents a stale pending doc from
                // a prior failed write being preferred over the valid disk file.
                if (FileSynchronizationServiceMetadataTempCache.TryDeletePendingMetadata(targetStorage.Identifier))
                {
                    // With the temp file gone, the in-memory copy goes too, and later loads fall
                    // through to the manager.
                    PendingMetadataDocuments.TryRemove(targetStorage.Identifier, out _);
                }
                else
                {
                    // The temp file could not be deleted, so the just-saved document stays pending
                    // and is written to temp. The leftover temp copy then matches the data saved
                    // to disk.
                    PendingMetadataDocuments[targetStorage.Identifier] = document;
                    FileSynchronizationServiceMetadataTempCache.TryPersistPendingMetadata(targetStorage.Identifier, document);
                }
            }
            else if (isOwnerRuntime)
            {
                // On a failed save the owner keeps the document in memory and in temp, so loads
                // return it and it survives a restart until a later save succeeds.
                PendingMetadataDocuments[targetStorage.Identifier] = document;
                FileSynchronizationServiceMetadataTempCache.TryPersistPendingMetadata(targetStorage.Identifier, document);
            }

            return saveSucceeded;
        }

        /// <summary>
        /// This reads the map only, without hydrating. Before a storage's first hydration it
        /// returns false even if a temp copy exists.
        /// </summary>
        internal static bool HasPendingTargetStorageMetadata(Guid targetStorageIdentifier)
        {
            return PendingMetadataDocuments.ContainsKey(targetStorageIdentifier);
        }

        internal static void StorePendingTargetStorageMetadata(ITargetStorage targetStorage, TargetStorageMetadataDocument document)
        {
            if (targetStorage == null)
            {
                throw new ArgumentNullException(nameof(targetStorage));
            }

            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            EnsurePendingMetadataHydratedFromTemp(targetStorage);
            PendingMetadataDocuments[targetStorage.Identifier] = document;

            // The document is held in memory on every runtime, but only the owner runtime also
            // writes it to the temp cache.
            if (targetStorage.StorageHandler != null && AppRuntime.AppRuntimeType != AppRuntimeType.Player)
            {
                FileSynchronizationServiceMetadataTempCache.TryPersistPendingMetadata(targetStorage.Identifier, document);
            }
        }

        /// <summary>
        /// Hydrates every configured target storage up front, so HasPendingTargetStorageMetadata
        /// sees temp copies before any load touches those storages.
        /// </summary>
        internal static void PreloadPendingMetadataFromTemp()
        {
            // With no runtime on the GlobalShelf or no configuration there is nothing to
            // enumerate, so the method returns quietly.
            if (!GlobalShelf.TryGetFromShelf<IAppRuntime>(out IAppRuntime appRuntime) || appRuntime?.Configuration == null)
            {
                return;
            }

            try
            {
                // Both levels are snapshotted because the configuration lists may change on other
                // threads. Storages shared by several recording configurations are grouped by
                // Identifier, and the first instance of each is kept.
                var targetStorages = FileSynchronizationHelper.CreateStableSnapshot(
                        appRuntime.Configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively(),
                        nameof(PreloadPendingMetadataFromTemp) + ".ConfigPairs")
                    .SelectMany(pair => FileSynchronizationHelper.CreateStableSnapshot(pair.recordingConfiguration?.TargetStorages, nameof(PreloadPendingMetadataFromTemp) + ".TargetStorages"))
                    .Where(targetStorage => targetStorage != null)
                    .GroupBy(targetStorage => targetStorage.Identifier)
                    .Select(group => group.First())
                    .ToList();

                foreach (var targetStorage in targetStorages)
                {
                    EnsurePendingMetadataHydratedFromTemp(targetStorage);
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the preload with a warning. Storages not yet reached hydrate
                // lazily on their next load, save or store.
                Logging.Debug(ex);
                Logging.Warning($"Preloading pending metadata from temp cache failed: {ex}");
            }
        }

        /// <summary>
        /// Double-checked locking on a per-storage monitor: a lock-free check of the completed set,
        /// then the same check again under the lock before reading the temp cache.
        /// </summary>
        private static void EnsurePendingMetadataHydratedFromTemp(ITargetStorage targetStorage)
        {
            if (targetStorage == null)
            {
                return;
            }

            Guid storageId = targetStorage.Identifier;

            if (PendingMetadataHydrationCompleted.ContainsKey(storageId))
            {
                return;
            }

            object hydrationLock = PendingMetadataHydrationLocks.GetOrAdd(storageId, _ => new object());
            using (LockHelper.Enter(hydrationLock))
            {
                // Double-check after acquiring lock.
                if (PendingMetadataHydrationCompleted.ContainsKey(storageId))
                {
                    return;
                }

                var loadResult = FileSynchronizationServiceMetadataTempCache.TryLoadPendingMetadata(storageId, out TargetStorageMetadataDocument pendingDocument);
                // Loaded puts the temp document into the map and marks the storage done. NotFound
                // and InvalidDataRemoved mark it done without touching the map. RetryableError
                // leaves it unmarked, so the next call reads the temp cache again.
                switch (loadResult)
                {
                    case FileSynchronizationServiceMetadataTempCache.PendingMetadataLoadResult.Loaded:
                        PendingMetadataDocuments[storageId] = pendingDocument;
                        PendingMetadataHydrationCompleted[storageId] = 0;
                        Logging.Debug($"Loaded pending metadata from temp cache for target storage '{targetStorage.Name}' ({storageId}): {pendingDocument.Entries.Count} entries");
                        break;
                    case FileSynchronizationServiceMetadataTempCache.PendingMetadataLoadResult.NotFound:
                    case FileSynchronizationServiceMetadataTempCache.PendingMetadataLoadResult.InvalidDataRemoved:
                        PendingMetadataHydrationCompleted[storageId] = 0;
                        break;
                    case FileSynchronizationServiceMetadataTempCache.PendingMetadataLoadResult.RetryableError:
                        // Don't mark as completed — retry hydration next cycle.
                        break;
                }
            }
        }
    }
}
