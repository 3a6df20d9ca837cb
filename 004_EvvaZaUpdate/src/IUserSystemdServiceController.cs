namespace EvvaZa.Update;

/// <summary>
/// Minimal systemd user service interface used by the Update for the WebPlayer service.
/// Tests can use an in-memory implementation instead of calling systemctl.
/// </summary>
public interface IUserSystemdServiceController
{
    /// <summary>
    /// Called with the full unit name including the ".service" suffix.
    /// </summary>
    bool IsActive(string serviceName);

    void Stop(string serviceName);

    /// <summary>
    /// Called only by a lease that stopped the service itself.
    /// </summary>
    void Start(string serviceName);
}
