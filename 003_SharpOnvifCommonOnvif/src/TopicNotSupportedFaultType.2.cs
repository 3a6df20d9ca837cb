namespace SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class TopicNotSupportedFaultType: BaseFaultType {

    /// <inheritdoc />
    protected override string XmlTypeName => "TopicNotSupportedFaultType";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
}
#pragma warning restore 1591
