/*
 * Builds a PtzController for a device, taking the shared IOnvifService from GlobalShelf on each
 * call.
 */
namespace EvvaZa.Core;

public class PtzControllerFactory : IPtzControllerFactory
{
    public IPtzController Create(IDevice device)
    {
        var onvifService = GlobalShelf.GetFromShelf<IOnvifService>();
        return new PtzController(onvifService, device);
    }
}
