/*
 * Declares the contract for a service that refreshes and lists the stored recording files on
 * synchronization target storages. It starts its work through an explicit call and is disposable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Channels;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public interface IFileSynchronizationTargetStoragesToStoredFilesService : IDisposable
{
    void StartOperations();

    Task RefreshTargetStorageFilesAsync(bool forceRefresh = false);

    IEnumerable<IStoredFile> GetTargetStorageRecordingFiles();

    /// <summary>
    /// Forwards only forceRefresh to the overload above, so an implementer has to supply just that
    /// one method.
    /// </summary>
    public async Task RefreshTargetStorageFilesAsync(ITargetStorage targetStorage, bool forceRefresh = false)
    {
        await RefreshTargetStorageFilesAsync(forceRefresh);
    }
}
