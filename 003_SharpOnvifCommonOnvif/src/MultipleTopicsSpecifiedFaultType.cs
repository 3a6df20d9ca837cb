/*
 * Represents a fault type in the OASIS WS-BaseNotification b-2 namespace that adds no members of
 * its own. It carries only what BaseFaultType defines, and its member table is BaseFaultType's
 * table combined with an empty list.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class MultipleTopicsSpecifiedFaultType : BaseFaultType
    {
        private static XmlMember[]? s_xmlMembers;

        protected override string XmlTypeName => "MultipleTopicsSpecifiedFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The cached table is whatever XmlMember.Combine returns for BaseFaultType's members
            // and an empty array.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers!, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new MultipleTopicsSpecifiedFaultType();

        private static XmlMember[] BuildXmlMembers()
        {
            XmlMember[] special = new XmlMember[]
            {
            };

            return XmlMember.Combine(BaseFaultType.GetXmlMembers(), special);
        }
    }
}
