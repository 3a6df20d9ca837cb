/*
 * Stops the WebPlayer systemd user service for an update and starts it again when disposed, but
 * only if it was active beforehand. Begin decides, on Linux only, whether a restart is owed, and
 * Dispose carries it out once.
 */
namespace EvvaZa.Update;

internal sealed class WebPlayerServiceUpdateLease : IDisposable
{
    internal const string ServiceName = "evvaza-web-player.service";
    private readonly IUserSystemdServiceController _serviceController;
    private readonly bool _restartAfterUpdate;
    private bool _disposed;

    /// <summary>
    /// True only when Begin stopped an active service, which makes Dispose start it again.
    /// </summary>
    internal bool ManagesWebPlayerProcessRestart => _restartAfterUpdate;

    private WebPlayerServiceUpdateLease(IUserSystemdServiceController serviceController, bool restartAfterUpdate)
    {
        _serviceController = serviceController;
        _restartAfterUpdate = restartAfterUpdate;
    }

    internal static WebPlayerServiceUpdateLease Begin(IUserSystemdServiceController serviceController, bool isLinux)
    {
        ArgumentNullException.ThrowIfNull(serviceController);

        // Off Linux the controller is never queried, and Dispose does nothing.
        if (!isLinux)
        {
            return new WebPlayerServiceUpdateLease(serviceController, false);
        }

        try
        {
            if (!serviceController.IsActive(ServiceName))
            {
                return new WebPlayerServiceUpdateLease(serviceController, false);
            }

            serviceController.Stop(ServiceName);
            Logging.InfoWriteLineAndLog($"Stopped active WebPlayer user service '{ServiceName}' for the update.");
            return new WebPlayerServiceUpdateLease(serviceController, true);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            // A failure in IsActive or Stop reaches the caller as InvalidOperationException, with
            // the original as inner exception.
            throw new InvalidOperationException(
                $"Unable to stop the active WebPlayer user service '{ServiceName}'.",
                exception);
        }
    }

    public void Dispose()
    {
        // Repeated Dispose calls return here, so Start runs at most once.
        if (_disposed)
        {
            return;
        }

        _disposed = true;
        if (!_restartAfterUpdate)
        {
            return;
        }

        // A failed restart is logged as a warning and swallowed, so Dispose does not throw.
        try
        {
            _serviceController.Start(ServiceName);
            Logging.InfoWriteLineAndLog($"Restarted WebPlayer user service '{ServiceName}' after the update.");
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            Logging.InfoWriteLineAndLog(
                $"Warning: WebPlayer user service '{ServiceName}' could not be restarted: {exception}");
        }
    }
}
