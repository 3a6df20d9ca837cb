/*
 * Names a WS-Notification fault type in the OASIS wsn/b-2 namespace; it inherits all content
 * handling from BaseFaultType and overrides only its name and namespace.
 */
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionDialectUnknownFaultType : BaseFaultType
    {

    protected override string XmlTypeName
    {
        get { return "TopicExpressionDialectUnknownFaultType"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://docs.oasis-open.org/wsn/b-2"; }
    }
    }
}
