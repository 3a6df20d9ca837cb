/*
 * Declares a fault type in the b-2 namespace that adds no members to BaseFaultType. It overrides
 * only the type name, the instance factory and its own member cache, so all reading and writing is
 * done by the base.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class InvalidProducerPropertiesExpressionFaultType : BaseFaultType
{
        protected override string XmlTypeName
        {
            get
            {
                return "InvalidProducerPropertiesExpressionFaultType";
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
        /// The new keyword hides the base method and keeps a separate cache. Its content is the
        /// base table combined with an empty local list.
        /// </summary>
        public new static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new InvalidProducerPropertiesExpressionFaultType();

        private static XmlMember[] BuildXmlMembers()
        {
            // Empty, because this type adds no members of its own.
            XmlMember[] localMembers = [

            ];

            return XmlMember.Combine(
                BaseFaultType.GetXmlMembers(),
                localMembers);
        }
}
