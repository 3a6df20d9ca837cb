/*
 * Creates a new Device and writes debug lines before and after, the second one including its
 * identifier.
 */
namespace EvvaZa.Core;

public class DeviceFactory : IDeviceFactory
{
    public IDevice Create()
    {
        Logging.Debug($"{GetType().Name}.Create started");
        Device device = new();
        Logging.Debug($"{GetType().Name}.Create completed - Created device with ID: {device.Identifier}");
        return device;
    }
}
