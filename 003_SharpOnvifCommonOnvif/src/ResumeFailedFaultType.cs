/*
 * Names a WS-BaseNotification fault type; apart from its XML type name and namespace, all
 * behaviour is inherited from BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class ResumeFailedFaultType : BaseFaultType {

    protected override string XmlTypeName => "ResumeFailedFaultType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
}
