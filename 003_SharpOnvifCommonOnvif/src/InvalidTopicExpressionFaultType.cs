/*
 * Declares a fault type in the b-2 namespace with no members beyond BaseFaultType. Only the type
 * name, the instance factory and its own member cache differ, so serialization is done entirely by
 * the base.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class InvalidTopicExpressionFaultType : BaseFaultType
{
        protected override string XmlTypeName
        {
            get
            {
                return "InvalidTopicExpressionFaultType";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The new keyword hides the base method and gives this type a separate cache. Because no
        /// local members are added, it holds just the base members.
        /// </summary>
        public new static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new InvalidTopicExpressionFaultType();

        private static XmlMember[] BuildXmlMembers()
        {
            // Empty, because this type adds no members.
            XmlMember[] localMembers = [

            ];

            return XmlMember.Combine(
                BaseFaultType.GetXmlMembers(),
                localMembers);
        }
}
