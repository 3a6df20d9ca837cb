/*
 * Holds an ONVIF schema extension element and keeps every child as a raw XML element, so content
 * of any name passes through a read and write unchanged. Reading puts every child element into the
 * Any array, and writing emits that array back. The static member table describes this single Any
 * slot for code that works from descriptors.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using Xml = SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsDeviceExtension : Xml.XmlContract {
        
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

        protected override string XmlTypeName { get { return "AnalyticsDeviceExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Always returns true, so no child element is rejected: each one is read as raw XML and
        /// appended to anyField.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// The descriptor array is built on the first call and cached in s_xmlMembers. Under a
        /// race, LazyInitializer may run BuildXmlMembers more than once, but it stores only one
        /// result.
        /// </summary>
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override Xml.XmlContract CreateXmlInstance() =>
            new AnalyticsDeviceExtension();

        private static Xml.XmlMember[] BuildXmlMembers() => [
            new("Any", Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AnalyticsDeviceExtension)o).Any, (o, v) => ((AnalyticsDeviceExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
        ];
    }
}
