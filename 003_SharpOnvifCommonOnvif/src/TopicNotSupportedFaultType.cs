/*
 * Gives the WS-Notification TopicNotSupportedFault its own XML type name in the b-2 namespace. Its
 * fields, reading and writing are all inherited from BaseFaultType, and it adds no XML members of
 * its own.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicNotSupportedFaultType : BaseFaultType {

        /// <summary>
        /// This type's own cache, holding the base members combined with an empty list of its own
        /// members.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        protected override string XmlTypeName {
            get { return "TopicNotSupportedFaultType"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://docs.oasis-open.org/wsn/b-2"; }
        }

        /// <summary>
        /// Returns the cached table if one exists. Otherwise LazyInitializer stores exactly one
        /// built array, even if several threads build one at the same time.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = TopicNotSupportedFaultType.s_xmlMembers;
            if ((members == null))
            {
                members = LazyInitializer.EnsureInitialized(ref TopicNotSupportedFaultType.s_xmlMembers, new global::System.Func<global::SharpOnvifCommon.Xml.XmlMember[]?>(BuildXmlMembers));
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new TopicNotSupportedFaultType();
        }

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            global::SharpOnvifCommon.Xml.XmlMember[] subClassMembers = new global::SharpOnvifCommon.Xml.XmlMember[0];
            // Calls BaseFaultType.GetXmlMembers, which fills the base cache first if needed, and
            // combines it with the empty subClassMembers array.
            return global::SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), subClassMembers);
        }
    }
}
