/*
 * Declares the fault type ResumeFailedFaultType. Unlike the two resource faults, its XML namespace
 * is wsn b-2, and apart from that type name and namespace it inherits everything from
 * BaseFaultType.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class ResumeFailedFaultType : BaseFaultType {

        /// <summary>
        /// Cached member table for this class only, built on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        protected override string XmlTypeName { get { return "ResumeFailedFaultType"; } }
        protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
    
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    
        public override XmlContract CreateXmlInstance() => new ResumeFailedFaultType();

        private static XmlMember[] BuildXmlMembers() {
            // No members are added, so XmlMember.Combine is given the base fault members and an
            // empty array.
            var ownMembers = new XmlMember[0];
            return XmlMember.Combine(BaseFaultType.GetXmlMembers(), ownMembers);
        }
    }
}
