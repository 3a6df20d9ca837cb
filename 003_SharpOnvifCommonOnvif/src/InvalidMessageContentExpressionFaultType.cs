/*
 * Declares a fault type in the b-2 namespace that adds no members to BaseFaultType. It changes
 * only the reported type name, the instance factory and its own member cache, so reading and
 * writing are done entirely by the base.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class InvalidMessageContentExpressionFaultType : BaseFaultType
{
        protected override string XmlTypeName
        {
            get
            {
                return "InvalidMessageContentExpressionFaultType";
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
        /// The new keyword gives this type its own cache. It holds the base members combined with
        /// an empty local list, so it lists the same members as the base.
        /// </summary>
        public new static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new InvalidMessageContentExpressionFaultType();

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
