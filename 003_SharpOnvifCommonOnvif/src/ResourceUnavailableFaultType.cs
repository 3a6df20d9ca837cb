/*
 * Names a WS-ResourceFramework fault type; everything beyond its XML type name and namespace is
 * inherited from BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/r-2")]
public class ResourceUnavailableFaultType : BaseFaultType {

    protected override string XmlTypeName => "ResourceUnavailableFaultType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsrf/r-2";
}
