/*
 * Declares a fault type that adds no members to BaseFaultType; only its XML type name and
 * namespace differ. Its member table is the base table combined with an empty array, cached on
 * first request the same way as in the other contracts.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class NotifyMessageNotSupportedFaultType : BaseFaultType
    {

        private static XmlMember[] s_xmlMembers;

        protected override string XmlTypeName
        {
            get
            {
                return "NotifyMessageNotSupportedFaultType";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new NotifyMessageNotSupportedFaultType();
        }

        /// <summary>
        /// The empty array means only inherited members are listed. Any field added to this class
        /// needs its own entry here.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return XmlMember.Combine(
                BaseFaultType.GetXmlMembers(),
                new XmlMember[0]
            );
        }
    }
}
