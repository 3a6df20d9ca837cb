/*
 * Fault type that adds no fields of its own; it only overrides the XML type name and namespace.
 * Its member table is the base fault's table combined with an empty array, so all data it reads or
 * writes comes from what BaseFaultType defines.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public partial class NoCurrentMessageOnTopicFaultType : BaseFaultType {
        #region fields
    
        #endregion
        #region custom code

        protected override string XmlTypeName => "NoCurrentMessageOnTopicFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        static volatile XmlMember[] s_xmlMembers;
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NoCurrentMessageOnTopicFaultType();
        /// <summary>
        /// Because the second array is empty, the combined list holds exactly the members that
        /// BaseFaultType.GetXmlMembers returns.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => XmlMember.Combine(
            BaseFaultType.GetXmlMembers(),
            new XmlMember[] {
            });
        #endregion
    }
}
