// Stand-in, not part of the program: the clients of the Onvif.Core and Mictlanix.DotNet.Onvif
// packages (not served here; both are WCF clients of the same ONVIF WSDL), with only the types and
// members the core's wrappers call. Compiled into each stand-in, under its namespaces (MICTLANIX).
// Requests are written with SharpOnvifCommon's contracts and sent through OnvifSoapCall.
using System.Xml;
using OnvifStandIn;
using Sc = SharpOnvifCommon.Onvif;

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif.Common
#else
namespace Onvif.Core.Client.Common
#endif
{
    public class Vector2D
    {
        public float x { get; set; }
        public float y { get; set; }
        internal Sc.Vector2D ToContract() => new() { x = x, y = y };
    }

    public class Vector1D
    {
        public float x { get; set; }
        internal Sc.Vector1D ToContract() => new() { x = x };
    }

    public class PTZSpeed
    {
        public Vector2D? PanTilt { get; set; }
        public Vector1D? Zoom { get; set; }
        internal Sc.PTZSpeed ToContract() => new() { PanTilt = PanTilt?.ToContract(), Zoom = Zoom?.ToContract() };
    }

    /// <summary>
    /// An ONVIF PTZ position or translation (pan/tilt and zoom).
    /// </summary>
    public class PTZVector
    {
        public Vector2D? PanTilt { get; set; }
        public Vector1D? Zoom { get; set; }
        internal Sc.PTZVector ToContract() => new() { PanTilt = PanTilt?.ToContract(), Zoom = Zoom?.ToContract() };
    }

    public enum StreamType { RTPUnicast, RTPMulticast }

    public enum TransportProtocol { UDP, TCP, RTSP, HTTP }

    public enum CapabilityCategory { All, Analytics, Device, Events, Imaging, Media, PTZ }

    public enum IrCutFilterMode { ON, OFF, AUTO }

    public enum AutoFocusMode { AUTO, MANUAL }

    public class Transport
    {
        public TransportProtocol Protocol { get; set; }
    }

    public class StreamSetup
    {
        public StreamType Stream { get; set; }
        public Transport? Transport { get; set; }
        internal Sc.StreamSetup ToContract() => new()
        {
            Stream = Enum.Parse<Sc.StreamType>(Stream.ToString()),
            Transport = new Sc.Transport { Protocol = Enum.Parse<Sc.TransportProtocol>((Transport?.Protocol ?? TransportProtocol.RTSP).ToString()) },
        };
    }

    public class ContinuousFocus
    {
        public float Speed { get; set; }
    }

    public class RelativeFocus
    {
        public float Distance { get; set; }
        public float Speed { get; set; }
        public bool SpeedSpecified { get; set; }
    }

    public class FocusMove
    {
        public ContinuousFocus? Continuous { get; set; }
        public RelativeFocus? Relative { get; set; }
        internal Sc.FocusMove ToContract() => new()
        {
            Continuous = Continuous == null ? null : new Sc.ContinuousFocus { Speed = Continuous.Speed },
            Relative = Relative == null ? null : new Sc.RelativeFocus { Distance = Relative.Distance, Speed = Relative.Speed, SpeedSpecified = Relative.SpeedSpecified },
        };
    }

    public class FocusConfiguration20
    {
        public AutoFocusMode AutoFocusMode { get; set; }
    }

    public class FocusConfiguration : FocusConfiguration20
    {
    }

    /// <summary>The imaging settings as the device sent them; the IR cut filter and the focus
    /// mode can be changed and are written back over them.</summary>
    public class ImagingSettings20
    {
        internal Sc.ImagingSettings20 Contract { get; set; } = new();
        public IrCutFilterMode IrCutFilter { get; set; }
        public bool IrCutFilterSpecified { get; set; }
        public FocusConfiguration20? Focus { get; set; }

        internal static ImagingSettings20 FromContract(Sc.ImagingSettings20 contract) => new()
        {
            Contract = contract,
            IrCutFilter = Enum.Parse<IrCutFilterMode>(contract.IrCutFilter.ToString()),
            IrCutFilterSpecified = contract.IrCutFilterSpecified,
            Focus = contract.Focus == null ? null : new FocusConfiguration20 { AutoFocusMode = Enum.Parse<AutoFocusMode>(contract.Focus.AutoFocusMode.ToString()) },
        };

        internal Sc.ImagingSettings20 ToContract()
        {
            Contract.IrCutFilter = Enum.Parse<Sc.IrCutFilterMode>(IrCutFilter.ToString());
            Contract.IrCutFilterSpecified = IrCutFilterSpecified;
            if (Focus != null)
            {
                Contract.Focus ??= new Sc.FocusConfiguration20();
                Contract.Focus.AutoFocusMode = Enum.Parse<Sc.AutoFocusMode>(Focus.AutoFocusMode.ToString());
            }
            return Contract;
        }
    }

    public class MoveOptions20 : Sc.MoveOptions20
    {
    }

    /// <summary>Base of the service clients: the SOAP calls of one device.</summary>
    public abstract class OnvifServiceClient
    {
        internal OnvifServiceClient(OnvifSoapCall soap) => Soap = soap;

        internal OnvifSoapCall Soap { get; }

        /// <summary>An operation whose answer is only kept: its body as XML text.</summary>
        protected async Task<string> RawAsync(string ns, string operation, params (string, object?)[] arguments) =>
            string.Concat((await Soap.CallAsync(ns, operation, arguments).ConfigureAwait(false)).Select(e => e.OuterXml));
    }
}

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif.Device
#else
namespace Onvif.Core.Client.Device
#endif
{
    using Common;

    public class GetDeviceInformationRequest
    {
    }

    public class GetDeviceInformationResponse
    {
        public string? Manufacturer { get; set; }
        public string? Model { get; set; }
        public string? FirmwareVersion { get; set; }
        public string? SerialNumber { get; set; }
        public string? HardwareId { get; set; }
    }

    public class DeviceClient : OnvifServiceClient
    {
        internal DeviceClient(OnvifSoapCall soap) : base(soap) { }

        public async Task<GetDeviceInformationResponse> GetDeviceInformationAsync(GetDeviceInformationRequest request)
        {
            var answer = await Soap.CallAsync(OnvifSoapCall.DeviceNs, "GetDeviceInformation").ConfigureAwait(false);
            return new GetDeviceInformationResponse
            {
                Manufacturer = OnvifSoapCall.Text(answer, "Manufacturer"),
                Model = OnvifSoapCall.Text(answer, "Model"),
                FirmwareVersion = OnvifSoapCall.Text(answer, "FirmwareVersion"),
                SerialNumber = OnvifSoapCall.Text(answer, "SerialNumber"),
                HardwareId = OnvifSoapCall.Text(answer, "HardwareId"),
            };
        }

        public Task<string> GetServicesAsync(bool includeCapability) => RawAsync(OnvifSoapCall.DeviceNs, "GetServices", ("IncludeCapability", includeCapability));

        public Task<string> GetCapabilitiesAsync(CapabilityCategory[] categories) => RawAsync(OnvifSoapCall.DeviceNs, "GetCapabilities", ("Category", categories.Select(c => c.ToString())));

        public Task<string> GetSystemDateAndTimeAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetSystemDateAndTime");
        public Task<string> GetSystemBackupAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetSystemBackup");
        public Task<string> GetSystemSupportInformationAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetSystemSupportInformation");
        public Task<string> GetScopesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetScopes");
        public Task<string> GetDiscoveryModeAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetDiscoveryMode");
        public Task<string> GetRemoteDiscoveryModeAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetRemoteDiscoveryMode");
        public Task<string> GetDPAddressesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetDPAddresses");
        public Task<string> GetRemoteUserAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetRemoteUser");
        public Task<string> GetUsersAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetUsers");
        public Task<string> GetWsdlUrlAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetWsdlUrl");
        public Task<string> GetHostnameAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetHostname");
        public Task<string> GetDNSAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetDNS");
        public Task<string> GetNTPAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetNTP");
        public Task<string> GetDynamicDNSAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetDynamicDNS");
        public Task<string> GetNetworkInterfacesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetNetworkInterfaces");
        public Task<string> GetNetworkProtocolsAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetNetworkProtocols");
        public Task<string> GetNetworkDefaultGatewayAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetNetworkDefaultGateway");
        public Task<string> GetZeroConfigurationAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetZeroConfiguration");
        public Task<string> GetIPAddressFilterAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetIPAddressFilter");
        public Task<string> GetAccessPolicyAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetAccessPolicy");
        public Task<string> GetCertificatesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetCertificates");
        public Task<string> GetCertificatesStatusAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetCertificatesStatus");
        public Task<string> GetClientCertificateModeAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetClientCertificateMode");
        public Task<string> GetRelayOutputsAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetRelayOutputs");
        public Task<string> GetCACertificatesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetCACertificates");
        public Task<string> GetDot1XConfigurationsAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetDot1XConfigurations");
        public Task<string> GetStorageConfigurationsAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetStorageConfigurations");
        public Task<string> GetGeoLocationAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetGeoLocation");
        public Task<string> GetServiceCapabilitiesAsync() => RawAsync(OnvifSoapCall.DeviceNs, "GetServiceCapabilities");
    }
}

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif.Media
#else
namespace Onvif.Core.Client.Media
#endif
{
    using Common;

    public class GetProfilesResponse
    {
        public Sc.Profile[] Profiles { get; set; } = [];
    }

    public class MediaClient : OnvifServiceClient
    {
        internal MediaClient(OnvifSoapCall soap) : base(soap) { }

        public async Task<GetProfilesResponse> GetProfilesAsync() => new()
        {
            Profiles = OnvifSoapCall.ReadAll<Sc.Profile>(await Soap.CallAsync(OnvifSoapCall.MediaNs, "GetProfiles").ConfigureAwait(false), "Profiles"),
        };

        public async Task<Sc.MediaUri?> GetStreamUriAsync(StreamSetup streamSetup, string profileToken) =>
            OnvifSoapCall.ReadAll<Sc.MediaUri>(await Soap.CallAsync(OnvifSoapCall.MediaNs, "GetStreamUri",
                ("StreamSetup", streamSetup.ToContract()), ("ProfileToken", profileToken)).ConfigureAwait(false), "MediaUri").FirstOrDefault();

        public Task<string> GetVideoSourcesAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetVideoSources");
        public Task<string> GetAudioSourcesAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetAudioSources");
        public Task<string> GetVideoEncoderConfigurationsAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetVideoEncoderConfigurations");
        public Task<string> GetAudioEncoderConfigurationsAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetAudioEncoderConfigurations");
        public Task<string> GetVideoSourceConfigurationsAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetVideoSourceConfigurations");
        public Task<string> GetAudioSourceConfigurationsAsync() => RawAsync(OnvifSoapCall.MediaNs, "GetAudioSourceConfigurations");
    }
}

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif.Ptz
#else
namespace Onvif.Core.Client.Ptz
#endif
{
    using Common;

    public class GetPresetsResponse
    {
        public Sc.PTZPreset[] Preset { get; set; } = [];
    }

    public class SetPresetRequest
    {
        public string? ProfileToken { get; set; }
        public string? PresetName { get; set; }
        public string? PresetToken { get; set; }
    }

    public class SetPresetResponse
    {
        public string? PresetToken { get; set; }
    }

    public class PTZClient : OnvifServiceClient
    {
        internal PTZClient(OnvifSoapCall soap) : base(soap) { }

        public Task ContinuousMoveAsync(string profileToken, PTZSpeed velocity, string? timeout) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "ContinuousMove", ("ProfileToken", profileToken), ("Velocity", velocity.ToContract()), ("Timeout", timeout));

        public Task RelativeMoveAsync(string profileToken, PTZVector translation, PTZSpeed? speed) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "RelativeMove", ("ProfileToken", profileToken), ("Translation", translation.ToContract()), ("Speed", speed?.ToContract()));

        public Task AbsoluteMoveAsync(string profileToken, PTZVector position, PTZSpeed? speed) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "AbsoluteMove", ("ProfileToken", profileToken), ("Position", position.ToContract()), ("Speed", speed?.ToContract()));

        public Task StopAsync(string profileToken, bool panTilt, bool zoom) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "Stop", ("ProfileToken", profileToken), ("PanTilt", panTilt), ("Zoom", zoom));

        public async Task<GetPresetsResponse> GetPresetsAsync(string profileToken) => new()
        {
            Preset = OnvifSoapCall.ReadAll<Sc.PTZPreset>(await Soap.CallAsync(OnvifSoapCall.PtzNs, "GetPresets", ("ProfileToken", profileToken)).ConfigureAwait(false), "Preset"),
        };

        public async Task<SetPresetResponse> SetPresetAsync(SetPresetRequest request) => new()
        {
            PresetToken = OnvifSoapCall.Text(await Soap.CallAsync(OnvifSoapCall.PtzNs, "SetPreset",
                ("ProfileToken", request.ProfileToken), ("PresetName", request.PresetName), ("PresetToken", request.PresetToken)).ConfigureAwait(false), "PresetToken"),
        };

        public Task GotoPresetAsync(string profileToken, string presetToken, PTZSpeed? speed) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "GotoPreset", ("ProfileToken", profileToken), ("PresetToken", presetToken), ("Speed", speed?.ToContract()));

        public Task RemovePresetAsync(string profileToken, string presetToken) =>
            Soap.CallAsync(OnvifSoapCall.PtzNs, "RemovePreset", ("ProfileToken", profileToken), ("PresetToken", presetToken));
    }
}

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif.Imaging
#else
namespace Onvif.Core.Client.Imaging
#endif
{
    using Common;

    public class ImagingClient : OnvifServiceClient
    {
        internal ImagingClient(OnvifSoapCall soap) : base(soap) { }

        public async Task<ImagingSettings20?> GetImagingSettingsAsync(string videoSourceToken)
        {
            var settings = OnvifSoapCall.ReadAll<Sc.ImagingSettings20>(await Soap.CallAsync(OnvifSoapCall.ImagingNs, "GetImagingSettings", ("VideoSourceToken", videoSourceToken)).ConfigureAwait(false), "ImagingSettings").FirstOrDefault();
            return settings == null ? null : ImagingSettings20.FromContract(settings);
        }

        public Task SetImagingSettingsAsync(string videoSourceToken, ImagingSettings20 settings, bool forcePersistence) =>
            Soap.CallAsync(OnvifSoapCall.ImagingNs, "SetImagingSettings", ("VideoSourceToken", videoSourceToken), ("ImagingSettings", settings.ToContract()), ("ForcePersistence", forcePersistence));

        public async Task<MoveOptions20?> GetMoveOptionsAsync(string videoSourceToken) =>
            OnvifSoapCall.ReadAll<MoveOptions20>(await Soap.CallAsync(OnvifSoapCall.ImagingNs, "GetMoveOptions", ("VideoSourceToken", videoSourceToken)).ConfigureAwait(false), "MoveOptions").FirstOrDefault();

        public Task MoveAsync(string videoSourceToken, FocusMove focus) =>
            Soap.CallAsync(OnvifSoapCall.ImagingNs, "Move", ("VideoSourceToken", videoSourceToken), ("Focus", focus.ToContract()));

        public Task StopAsync(string videoSourceToken) =>
            Soap.CallAsync(OnvifSoapCall.ImagingNs, "Stop", ("VideoSourceToken", videoSourceToken));
    }
}

#if MICTLANIX
namespace Mictlanix.DotNet.Onvif
#else
namespace Onvif.Core.Client
#endif
{
    /// <summary>Makes the service clients of the device at "host:port".</summary>
    public static class OnvifClientFactory
    {
        public static Task<Device.DeviceClient> CreateDeviceClientAsync(string host, string username, string password) =>
            Task.FromResult(new Device.DeviceClient(new OnvifSoapCall(host, username, password)));

        public static Task<Media.MediaClient> CreateMediaClientAsync(string host, string username, string password) =>
            Task.FromResult(new Media.MediaClient(new OnvifSoapCall(host, username, password)));

        public static Task<Ptz.PTZClient> CreatePTZClientAsync(string host, string username, string password) =>
            Task.FromResult(new Ptz.PTZClient(new OnvifSoapCall(host, username, password)));

        public static Task<Imaging.ImagingClient> CreateImagingClientAsync(string host, string username, string password) =>
            Task.FromResult(new Imaging.ImagingClient(new OnvifSoapCall(host, username, password)));
    }
}
