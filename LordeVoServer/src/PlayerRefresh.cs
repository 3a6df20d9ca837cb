using EvvaZa.Core;
using LordeVo.Shared.Player;

namespace LordeVo.Server;

/// <summary>
/// Refreshes of the target storages' file lists, run one at a time through the core's
/// IFileSynchronizationTargetStoragesToStoredFilesService; a request answers once the refresh has ended.
/// </summary>
public static class PlayerRefresh
{
    private static readonly object Sync = new();
    private static DateTime? runningSinceUtc;
    private static Task running = Task.CompletedTask;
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
    /// Refreshes all storages, or one when given, and answers when it has ended; while one is already
    /// running, waits for that one.
    /// </summary>
    public static async Task<RefreshStatusDto> RefreshAsync(ITargetStorage? targetStorage, bool force)
    {
        Task refresh;
        lock (Sync)
        {
            if (runningSinceUtc is null)
            {
                runningSinceUtc = DateTime.UtcNow;
                running = Task.Run(() => RunAsync(targetStorage, force));
            }

            refresh = running;
        }

        await refresh;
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
