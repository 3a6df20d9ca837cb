/*
 * Takes all fields and read/write steps from BaseFaultType. It only changes the XML type name and
 * namespace it reports.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Defined in WS-BaseNotification.xsd
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class PauseFailedFaultType : BaseFaultType
{
    protected override string XmlTypeName => "PauseFailedFaultType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
}
