namespace SolriRex.Onvif.Imaging
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;
    using SolriRex.Onvif.Media;

    [ServiceContract(Namespace = Ns.Timg, ConfigurationName = "Quick.Onvif.Imaging.ImagingPort")]
    public interface ImagingPort
    {
        [OperationContract(Action = Ns.Timg + "/GetImagingSettings", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "ImagingSettings")]
        Task<ImagingSettings20> GetImagingSettingsAsync(string VideoSourceToken);

        [OperationContract(Action = Ns.Timg + "/SetImagingSettings", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task SetImagingSettingsAsync(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence);

        [OperationContract(Action = Ns.Timg + "/GetOptions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "ImagingOptions")]
        Task<ImagingOptions20> GetOptionsAsync(string VideoSourceToken);

        [OperationContract(Action = Ns.Timg + "/GetMoveOptions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "MoveOptions")]
        Task<MoveOptions20> GetMoveOptionsAsync(string VideoSourceToken);

        [OperationContract(Action = Ns.Timg + "/Move", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task MoveAsync(string VideoSourceToken, FocusMove Focus);

        [OperationContract(Action = Ns.Timg + "/Stop", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task StopAsync(string VideoSourceToken);
    }

    /// <summary>Client of the imaging service (timg).</summary>
    public class ImagingPortClient : OnvifServiceClient<ImagingPort>
    {
        public ImagingPortClient(ClientFactory factory, string xaddr) : base(factory, xaddr)
        {
        }

        /// <summary>Imaging service of a connected device, at the address from its capabilities.</summary>
        public ImagingPortClient(OnvifClient client)
            : this(client.ClientFactory, client.Capabilities?.Imaging?.XAddr ?? throw new InvalidOperationException("Imaging service not available"))
        {
        }

        public Task<ImagingSettings20> GetImagingSettingsAsync(string videoSourceToken) => Channel.GetImagingSettingsAsync(videoSourceToken);
        public Task SetImagingSettingsAsync(string videoSourceToken, ImagingSettings20 imagingSettings, bool forcePersistence)
            => Channel.SetImagingSettingsAsync(videoSourceToken, imagingSettings, forcePersistence);
        public Task<ImagingOptions20> GetOptionsAsync(string videoSourceToken) => Channel.GetOptionsAsync(videoSourceToken);
        public Task<MoveOptions20> GetMoveOptionsAsync(string videoSourceToken) => Channel.GetMoveOptionsAsync(videoSourceToken);
        public Task MoveAsync(string videoSourceToken, FocusMove focus) => Channel.MoveAsync(videoSourceToken, focus);
        public Task StopAsync(string videoSourceToken) => Channel.StopAsync(videoSourceToken);
    }

    internal static class Ns
    {
        public const string Timg = "http://www.onvif.org/ver20/imaging/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    /// <summary>
    /// Imaging settings in schema order; the parts the callers do not change are kept as XML.
    /// </summary>
    [XmlType(Namespace = Ns.Tt)]
    public class ImagingSettings20
    {
        [XmlAnyElement("BacklightCompensation", Namespace = Ns.Tt)] public XmlElement BacklightCompensation;
        public float Brightness;
        [XmlIgnore] public bool BrightnessSpecified;
        public float ColorSaturation;
        [XmlIgnore] public bool ColorSaturationSpecified;
        public float Contrast;
        [XmlIgnore] public bool ContrastSpecified;
        [XmlAnyElement("Exposure", Namespace = Ns.Tt)] public XmlElement Exposure;
        public FocusConfiguration20 Focus;
        public IrCutFilterMode IrCutFilter;
        [XmlIgnore] public bool IrCutFilterSpecified;
        public float Sharpness;
        [XmlIgnore] public bool SharpnessSpecified;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum IrCutFilterMode { ON, OFF, AUTO }

    [XmlType(Namespace = Ns.Tt)]
    public enum AutoFocusMode { AUTO, MANUAL }

    [XmlType(Namespace = Ns.Tt)]
    public class FocusConfiguration20
    {
        public AutoFocusMode AutoFocusMode;
        public float DefaultSpeed;
        [XmlIgnore] public bool DefaultSpeedSpecified;
        public float NearLimit;
        [XmlIgnore] public bool NearLimitSpecified;
        public float FarLimit;
        [XmlIgnore] public bool FarLimitSpecified;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class ImagingOptions20
    {
        public FloatRange Brightness;
        public FloatRange ColorSaturation;
        public FloatRange Contrast;
        [XmlElement("IrCutFilterModes")] public IrCutFilterMode[] IrCutFilterModes;
        public FloatRange Sharpness;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class MoveOptions20
    {
        public AbsoluteFocusOptions Absolute;
        public RelativeFocusOptions20 Relative;
        public ContinuousFocusOptions Continuous;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AbsoluteFocusOptions
    {
        public FloatRange Position;
        public FloatRange Speed;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class RelativeFocusOptions20
    {
        public FloatRange Distance;
        public FloatRange Speed;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class ContinuousFocusOptions
    {
        public FloatRange Speed;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class FocusMove
    {
        public AbsoluteFocus Absolute;
        public RelativeFocus Relative;
        public ContinuousFocus Continuous;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AbsoluteFocus
    {
        public float Position;
        public float Speed;
        [XmlIgnore] public bool SpeedSpecified;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class RelativeFocus
    {
        public float Distance;
        public float Speed;
        [XmlIgnore] public bool SpeedSpecified;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class ContinuousFocus
    {
        public float Speed;
    }
}
