// Stand-in, not part of the program: the Onvif.Core types that the core's PTZ model extends
// (Onvif.Core is not served by NuGet here). What OnvifCoreWrapper calls is in OnvifClients.cs.
namespace Onvif.Core.Client.Common
{
    /// <summary>
    /// An ONVIF PTZ preset: its name, its token and the position it stores.
    /// </summary>
    public class PTZPreset
    {
        public string Name { get; set; }

        public PTZVector PTZPosition { get; set; }

        public string token { get; set; }
    }
}
