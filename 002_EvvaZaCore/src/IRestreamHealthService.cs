namespace EvvaZa.Core;

/// <summary>
/// Whether starting a device's restream has failed.
/// </summary>
public interface IRestreamHealthService
{
    bool HasRestreamStartFailure(IDevice device);
}
