/*
 * Represents the WS-BaseNotification fault for a failed pause. It reuses every member of
 * BaseFaultType and changes only the XML type name and namespace and the instance its factory
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///The pause operation failed.
    ///
    ///&lt;p&gt;Deprecated The operations on SubscriptionManager are deprecated. Use the operations on PausableSubscriptionManager instead&lt;/p&gt;
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class PauseFailedFaultType : BaseFaultType
    {
        private static XmlMember[]? s_xmlMembers;

        protected override string XmlTypeName => "PauseFailedFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new PauseFailedFaultType();

        private static XmlMember[] BuildXmlMembers()
        {
            var ownMembers = Array.Empty<XmlMember>();
            // This type declares no members, so its table is the base fault's members combined
            // with an empty list. Any member declared here would go in ownMembers.
            return XmlMember.Combine(BaseFaultType.GetXmlMembers(), ownMembers);
        }
    }
}
