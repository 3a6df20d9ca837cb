/*
 * Creates a DeviceStream with the given URL, writing that URL to the debug log before and after
 * creation.
 */
namespace EvvaZa.Core;

public class DeviceStreamFactory : IDeviceStreamFactory
{
    public IDeviceStream Create(string URL)
    {
        Logging.Debug($"{GetType().Name}.Create started - URL: {URL}");
        DeviceStream deviceStream = new DeviceStream();
        deviceStream.URL = URL;
        Logging.Debug($"{GetType().Name}.Create completed - Created DeviceStream with URL: {URL}");
        return deviceStream;
    }
}
