namespace EvvaZa.Core;

/// <summary>
/// Makes the PTZ controller of a device.
/// </summary>
public interface IPtzControllerFactory
{
    IPtzController Create(IDevice device);
}
