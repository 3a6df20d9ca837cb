/*
 * Declares the WS-BaseNotification fault NoCurrentMessageOnTopicFaultType, adding nothing to
 * BaseFaultType beyond the XML type name and namespace it reports.
 */
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class NoCurrentMessageOnTopicFaultType : BaseFaultType
    {
        protected override string XmlTypeName => "NoCurrentMessageOnTopicFaultType";
        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
    }
}
