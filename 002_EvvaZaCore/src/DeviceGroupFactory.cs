/*
 * Creates a new DeviceGroup, which starts expanded, empty and with a fresh identifier, and logs
 * that identifier.
 */
namespace EvvaZa.Core;

public class DeviceGroupFactory : IDeviceGroupFactory
{
    public IDeviceGroup Create()
    {
        Logging.Debug($"{GetType().Name}.Create started");
        DeviceGroup deviceGroup = new();
        Logging.Debug($"{GetType().Name}.Create completed - Created DeviceGroup with ID: {deviceGroup.Identifier}");
        return deviceGroup;
    }
}
