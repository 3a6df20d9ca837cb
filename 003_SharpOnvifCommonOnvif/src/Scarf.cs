/*
 * Maps a human-body analytics scarf description to and from XML: an optional Color element, a Wear
 * flag that is emitted only when marked present, and open-ended extra elements and attributes.
 * Writing is split between WriteXmlAttributes, which emits only the captured extra attributes, and
 * WriteXmlContent, which emits children in Order 0 to 2. Reading dispatches each child by local
 * name and namespace, sets the matching field, and collects anything else into Any; EndXmlRead
 * then hands both extension arrays to Trim. Member metadata is built lazily once and shared by all
 * instances.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Scarf : XmlContract {
        
        private ColorDescriptor colorField;
        
        private bool wearField;
        
        /// <summary>
        /// Presence flag for Wear: a bool cannot be null, so this keeps an absent Wear apart from
        /// one that is false. Reading a Wear element sets it to true, and WriteXmlContent checks it
        /// before writing.
        /// </summary>
        private bool wearFieldSpecified;
        
        /// <summary>
        /// Child elements that did not match Color or Wear in the humanbody namespace, added one
        /// per unmatched element by ReadXmlElement and written back after the known children.
        /// </summary>
        private XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        [XmlElement(Order=1)]
        public bool Wear {
            get {
                return this.wearField;
            }
            set {
                this.wearField = value;
            }
        }

        [XmlIgnore]
        public bool WearSpecified {
            get {
                return this.wearFieldSpecified;
            }
            set {
                this.wearFieldSpecified = value;
            }
        }

        [XmlAnyElement(Order=2)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Scarf"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanbody"; } }
        
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.AnyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Color is written with no presence check, tagged with the ColorDescriptor type from
            // the ver10 schema namespace while the element itself stays in the humanbody
            // namespace; what a null Color produces is left to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.Color, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // Example: Wear = false with WearSpecified = false writes no Wear element; with
            // WearSpecified = true it writes a Wear element holding writer.ToXml(false).
            if (this.WearSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Wear", writer.ToXml(this.Wear));
            }
            writer.WriteAny(this.Any);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Matching checks the local name first and the namespace second, so a Color or Wear
            // element from another namespace breaks out of the switch and is kept in Any rather
            // than dropped.
            switch (reader.LocalName) {
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor()); return true;
                    }
                    break;
                case "Wear":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.wearField = reader.ToBoolean(reader.ReadElementText()); this.wearFieldSpecified = true; return true;
                    }
                    break;
            }
            // Every unmatched element is captured and true is returned, so no child of Scarf is
            // left for the caller.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Once s_xmlMembers is set, the ?? fast path skips EnsureInitialized; if two threads
            // race, only one built array is kept.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Scarf();

        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Color", XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, o => ((Scarf)o).Color, (o,v) => ((Scarf)o).Color = (ColorDescriptor)v, null, null, () => new ColorDescriptor(), () => new ColorDescriptor(), null, null, null, null),
                new XmlMember("Wear", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Wear", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, o => ((Scarf)o).Wear, (o,v) => ((Scarf)o).Wear = (bool)v, o => ((Scarf)o).WearSpecified, (o,v) => ((Scarf)o).WearSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((Scarf)o).Any, (o,v) => ((Scarf)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Scarf)o).AnyAttr, (o,v) => ((Scarf)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
            };
        }
    }
}
