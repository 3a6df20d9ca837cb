using EvvaZa.Core;
using LordeVo.Shared.Player;

namespace LordeVo.Server;

/// <summary>
/// Refreshes of the target storages' file lists, run in the background one at a time through the
/// core's IFileSynchronizationTargetStoragesToStoredFilesService; the client polls the status.
/// </summary>
public static class PlayerRefresh
{
    private static readonly object Sync = new();
    private static DateTime? runningSinceUtc;
    private static string? lastErrorMessage;

    public static DateTime? LastSuccessUtc { get; private set; }

    public static RefreshStatusDto Status()
    {
        lock (Sync)
        {
            return new RefreshStatusDto(runningSinceUtc.HasValue, runningSinceUtc, LastSuccessUtc, lastErrorMessage);
        }
    }

    /// <summary>
    /// Starts a refresh of all storages, or of one when given, unless one is already running.
    /// </summary>
    public static RefreshStatusDto Start(ITargetStorage? targetStorage, bool force)
    {
        lock (Sync)
        {
            if (runningSinceUtc is null)
            {
                runningSinceUtc = DateTime.UtcNow;
                _ = Task.Run(() => RunAsync(targetStorage, force));
            }
        }

        return Status();
    }

    private static async Task RunAsync(ITargetStorage? targetStorage, bool force)
    {
        string? error = null;
        try
        {
            var service = GlobalShelf.GetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>();
            await (targetStorage is null
                ? service.RefreshTargetStorageFilesAsync(force)
                : service.RefreshTargetStorageFilesAsync(targetStorage, force));
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            error = exception.Message;
        }

        lock (Sync)
        {
            runningSinceUtc = null;
            lastErrorMessage = error;
            if (error is null)
            {
                LastSuccessUtc = DateTime.UtcNow;
            }
        }
    }
}
