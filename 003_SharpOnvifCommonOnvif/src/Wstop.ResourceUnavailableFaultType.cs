/*
 * Declares the fault type ResourceUnavailableFaultType in the wsrf r-2 namespace. It adds nothing
 * to BaseFaultType except its own XML type name, its namespace and its own cached member table.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/r-2")]
    public class ResourceUnavailableFaultType : BaseFaultType {

        /// <summary>
        /// This cache is separate from the base type's table and is filled on the first
        /// GetXmlMembers call for this class.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        protected override string XmlTypeName { get { return "ResourceUnavailableFaultType"; } }
        protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsrf/r-2"; } }
    
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    
        public override XmlContract CreateXmlInstance() => new ResourceUnavailableFaultType();

        private static XmlMember[] BuildXmlMembers() {
            // With no members of its own, the table is whatever XmlMember.Combine makes of the
            // base fault members and an empty array.
            var ownMembers = new XmlMember[0];
            return XmlMember.Combine(BaseFaultType.GetXmlMembers(), ownMembers);
        }
    }
}
