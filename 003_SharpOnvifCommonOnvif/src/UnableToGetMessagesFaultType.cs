/*
 * A WS-Notification fault type with no fields of its own; it overrides only its XML type name and
 * namespace and inherits everything else from BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToGetMessagesFaultType : global::SharpOnvifCommon.Onvif.BaseFaultType
    {



        protected override string XmlTypeName
        {
            get { return "UnableToGetMessagesFaultType"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://docs.oasis-open.org/wsn/b-2"; }

        }
    }
}
