namespace EvvaZa.Core
{
    public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable
    {
    }
}
