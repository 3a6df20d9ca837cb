namespace SolriRex.Onvif.Display
{
    using System.Xml;
    using System.Xml.Serialization;
    using SolriRex.Onvif.Media;

    // ONVIF schema (tt) types that the display service messages carry.

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Layout
    {
        [XmlElement("PaneLayout")] public PaneLayout[] PaneLayout;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>Where a pane sits on the output, in normalized coordinates (-1 to 1).</summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PaneLayout
    {
        public string Pane;
        public Rectangle Area;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Rectangle
    {
        [XmlAttribute] public float bottom;
        [XmlIgnore] public bool bottomSpecified;
        [XmlAttribute] public float top;
        [XmlIgnore] public bool topSpecified;
        [XmlAttribute] public float right;
        [XmlIgnore] public bool rightSpecified;
        [XmlAttribute] public float left;
        [XmlIgnore] public bool leftSpecified;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LayoutOptions
    {
        [XmlElement("PaneLayoutOptions")] public PaneLayoutOptions[] PaneLayoutOptions;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PaneLayoutOptions
    {
        [XmlElement("Area")] public Rectangle[] Area;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>Audio and video codings the output supports (kept as XML).</summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CodingCapabilities
    {
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PaneConfiguration
    {
        public string PaneName;
        public string AudioOutputToken;
        public string AudioSourceToken;
        public AudioEncoderConfiguration AudioEncoderConfiguration;
        public string ReceiverToken;
        public string Token;
        [XmlAnyElement] public XmlElement[] Any;
    }
}
