/*
 * Names another WS-ResourceFramework fault type; only the XML type name and namespace differ, and
 * all content handling comes from BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/r-2")]
public class ResourceUnknownFaultType : BaseFaultType {

    protected override string XmlTypeName => "ResourceUnknownFaultType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsrf/r-2";
}
