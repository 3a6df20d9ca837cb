/*
 * Creates a DiscoveredDevice with only the required IP address and port set, leaving manufacturer,
 * model, MAC and ONVIF address null, and logs both values before and after.
 */
namespace EvvaZa.Core;

public class DiscoveredDeviceFactory : IDiscoveredDeviceFactory
{
    public IDiscoveredDevice Create(IPAddress IPAddress, Port Port)
    {
        Logging.Debug($"{GetType().Name}.Create started - IPAddress: {IPAddress}, Port: {Port}");
        DiscoveredDevice discoveredDevice = new DiscoveredDevice
        {
            IPAddress = IPAddress,
            Port = Port
        };
        Logging.Debug(
            $"{GetType().Name}.Create completed - Created DiscoveredDevice with IP: {IPAddress}, Port: {Port}");
        return discoveredDevice;
    }
}
