/*
 * Carries an integer width and height like VideoResolution, but also keeps every other element and
 * attribute it meets so they can be written back out. Reading accepts all nodes. Width and Height
 * in the schema namespace are parsed, and the rest are appended to the Any and AnyAttr arrays,
 * which EndXmlRead then hands to Trim. Writing emits the captured attributes on the element, then
 * Width, Height and the captured elements as its content.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoResolution2 : XmlContract
    {
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        protected override string XmlTypeName => "VideoResolution2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override XmlContract CreateXmlInstance() => new VideoResolution2();

        private int widthField;
        
        private int heightField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// This type parses no attributes of its own, so this array receives every attribute read.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // With no named attributes, the written attributes come only from anyAttrField.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Width", writer.ToXml(this.widthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Height", writer.ToXml(this.heightField));
            // Extra elements are written after Height, matching Order 2 on Any.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is captured unconditionally and the method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "Width":
                // A Width in a foreign namespace breaks out of the switch and is captured as an
                // extra element. VideoResolution returns false for the same element.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                this.widthField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Height":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                this.heightField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            // Reached for unknown names and for a Width or Height in a foreign namespace. The
            // whole element is read and kept, so the method returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are passed by ref, as with Append, so Trim may replace either array
            // instance.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The Width and Height entries cast to VideoResolution2 and default to 0. The Any and
        /// AnyAttr entries carry factories for an empty array and for an array of n items. AnyAttr
        /// uses position 0, separate from the element positions 0 to 2.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember("Width", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Width", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoResolution2)o).Width, (o, v) => ((VideoResolution2)o).Width = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("Height", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Height", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoResolution2)o).Height, (o, v) => ((VideoResolution2)o).Height = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((VideoResolution2)o).Any, (o, v) => ((VideoResolution2)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((VideoResolution2)o).AnyAttr, (o, v) => ((VideoResolution2)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
}
