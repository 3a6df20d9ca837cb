namespace SolriRex.Onvif.PTZ
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    [ServiceContract(Namespace = Ns.Tptz, ConfigurationName = "Quick.Onvif.PTZ.PTZ")]
    public interface PTZPort
    {
        [OperationContract(Action = Ns.Tptz + "/ContinuousMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task ContinuousMoveAsync(string ProfileToken, PTZSpeed Velocity, string Timeout);

        [OperationContract(Action = Ns.Tptz + "/RelativeMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task RelativeMoveAsync(string ProfileToken, PTZVector Translation, PTZSpeed Speed);

        [OperationContract(Action = Ns.Tptz + "/AbsoluteMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task AbsoluteMoveAsync(string ProfileToken, PTZVector Position, PTZSpeed Speed);

        [OperationContract(Action = Ns.Tptz + "/Stop", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task StopAsync(string ProfileToken, bool PanTilt, bool Zoom);

        [OperationContract(Action = Ns.Tptz + "/GetPresets", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetPresetsResponse> GetPresetsAsync(GetPresetsRequest request);

        [OperationContract(Action = Ns.Tptz + "/SetPreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<SetPresetResponse> SetPresetAsync(SetPresetRequest request);

        [OperationContract(Action = Ns.Tptz + "/GotoPreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task GotoPresetAsync(string ProfileToken, string PresetToken, PTZSpeed Speed);

        [OperationContract(Action = Ns.Tptz + "/RemovePreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task RemovePresetAsync(string ProfileToken, string PresetToken);
    }

    /// <summary>Client of the PTZ service (tptz).</summary>
    public class PTZClient : OnvifServiceClient<PTZPort>
    {
        public PTZClient(ClientFactory factory, string xaddr) : base(factory, xaddr)
        {
        }

        /// <summary>Moves at the given velocity until stopped, or for timeout when it is given.</summary>
        public Task QuickOnvif_ContinuousMoveAsync(string profileToken, PTZSpeed velocity, TimeSpan? timeout)
            => Channel.ContinuousMoveAsync(profileToken, velocity, timeout.HasValue ? XmlConvert.ToString(timeout.Value) : null);

        public Task QuickOnvif_RelativeMoveAsync(string profileToken, PTZVector translation, PTZSpeed speed)
            => Channel.RelativeMoveAsync(profileToken, translation, speed);

        public Task QuickOnvif_AbsoluteMoveAsync(string profileToken, PTZVector position, PTZSpeed speed)
            => Channel.AbsoluteMoveAsync(profileToken, position, speed);

        public Task QuickOnvif_StopAsync(string profileToken, bool panTilt, bool zoom)
            => Channel.StopAsync(profileToken, panTilt, zoom);

        public Task<GetPresetsResponse> GetPresetsAsync(string profileToken)
            => Channel.GetPresetsAsync(new GetPresetsRequest { ProfileToken = profileToken });

        public Task<SetPresetResponse> SetPresetAsync(SetPresetRequest request) => Channel.SetPresetAsync(request);

        public Task GotoPresetAsync(string profileToken, string presetToken, PTZSpeed speed)
            => Channel.GotoPresetAsync(profileToken, presetToken, speed);

        public Task RemovePresetAsync(string profileToken, string presetToken)
            => Channel.RemovePresetAsync(profileToken, presetToken);
    }

    internal static class Ns
    {
        public const string Tptz = "http://www.onvif.org/ver20/ptz/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = Ns.Tptz, IsWrapped = true)]
    public class GetPresetsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 0)] public string ProfileToken;
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = Ns.Tptz, IsWrapped = true)]
    public class GetPresetsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 0)][XmlElement("Preset")] public PTZPreset[] Preset;
    }

    [MessageContract(WrapperName = "SetPreset", WrapperNamespace = Ns.Tptz, IsWrapped = true)]
    public class SetPresetRequest
    {
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 0)] public string ProfileToken;
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 1)] public string PresetName;
        /// <summary>Token of the preset to overwrite; null makes a new preset.</summary>
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 2)] public string PresetToken;
    }

    [MessageContract(WrapperName = "SetPresetResponse", WrapperNamespace = Ns.Tptz, IsWrapped = true)]
    public class SetPresetResponse
    {
        [MessageBodyMember(Namespace = Ns.Tptz, Order = 0)] public string PresetToken;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class PTZPreset
    {
        public string Name;
        public PTZVector PTZPosition;
        [XmlAttribute] public string token;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class PTZVector
    {
        public Vector2D PanTilt;
        public Vector1D Zoom;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class PTZSpeed
    {
        public Vector2D PanTilt;
        public Vector1D Zoom;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class Vector2D
    {
        [XmlAttribute] public float x;
        [XmlAttribute] public float y;
        [XmlAttribute(DataType = "anyURI")] public string space;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class Vector1D
    {
        [XmlAttribute] public float x;
        [XmlAttribute(DataType = "anyURI")] public string space;
    }
}
