/*
 * Names a WS-Notification fault type. All fields, reading and writing come from BaseFaultType;
 * only the XML type name and namespace are overridden.
 */
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class NotifyMessageNotSupportedFaultType : BaseFaultType
{
    protected override string XmlTypeName => @"NotifyMessageNotSupportedFaultType";

    protected override string XmlTypeNamespace => @"http://docs.oasis-open.org/wsn/b-2";
}
