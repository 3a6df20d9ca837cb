/*
 * Stores an extension element of an analytics engine configuration and keeps its children only as
 * raw XML, so children of any name or namespace pass through a read and write unchanged. Every
 * child read goes into Any, and writing emits Any back. There are no attributes and no typed
 * members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using Xml = SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineConfigurationExtension : Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        private static Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "AnalyticsEngineConfigurationExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Accepts every child whatever its name, so this method never reports an element as
        /// unhandled. Each child is appended in document order.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the array filled by ReadXmlElement to reader.Trim. The ref parameter lets Trim
        /// swap in a different array.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override Xml.XmlContract CreateXmlInstance() =>
            new AnalyticsEngineConfigurationExtension();

        /// <summary>
        /// A single AnyElement descriptor with an empty name and a null namespace, matching the
        /// unrestricted slot that ReadXmlElement fills.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => [
            new("Any", Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AnalyticsEngineConfigurationExtension)o).Any, (o, v) => ((AnalyticsEngineConfigurationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
        ];
    }
}
