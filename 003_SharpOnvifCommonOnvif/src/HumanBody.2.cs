/*
 * Enumerations for human body analytics attributes and for capability categories, written to XML
 * under their member names.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public enum BodyShape {
        Fat,

        Thin,

        Other,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public enum BottomsCategory {

        Trousers,

        Shorts,

        Skirt,

        Other,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public enum BottomsStyle {

        FormalPants,

        Jeans,

        Other,
    }

    /// <summary>
    /// CapabilityCategory uses the ONVIF schema namespace, unlike the humanbody types beside it.
    /// All is member 0, so default(CapabilityCategory) is All.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum CapabilityCategory {
        All,

        Analytics,

        Device,

        Events,

        Imaging,

        Media,

        PTZ,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public enum CartCategory {

        BabyCarriage,

        TwoWheelVehicle,

        Tricyle,

        Other,
    }
}
