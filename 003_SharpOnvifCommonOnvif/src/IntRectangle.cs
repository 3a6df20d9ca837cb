/*
 * Maps the IntRectangle schema type, whose four integers x, y, width and height travel as
 * unqualified attributes rather than child elements. WriteXmlAttributes emits all four in that
 * order, and ReadXmlAttribute parses each with ToInt32 when its name matches and it has no
 * namespace. No content, child-element or open-attribute handling appears, so the rectangle is
 * carried wholly by its attributes, and the member table lists the four as Attribute members with
 * no namespace.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class IntRectangle : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Coordinates and size are kept as given; nothing here checks that width or height is
        /// positive or that x plus width stays in range.
        /// </summary>
        private int xField;
        
        private int yField;
        
        private int widthField;
        
        private int heightField;
        
        [XmlAttributeAttribute()]
        public int x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        protected override string XmlTypeName {
            get { return "IntRectangle"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        /// <summary>
        /// Every attribute is written even when zero, because int fields have no null state; a
        /// rectangle at 0,0 sized 640 by 480 gives x="0" y="0" width="640" height="480".
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // The null namespace writes the attribute unqualified, which is the only form
            // ReadXmlAttribute accepts.
            writer.WriteAttributeString(null, "x", writer.ToXml(this.xField));
            writer.WriteAttributeString(null, "y", writer.ToXml(this.yField));
            writer.WriteAttributeString(null, "width", writer.ToXml(this.widthField));
            writer.WriteAttributeString(null, "height", writer.ToXml(this.heightField));
        }
        /// <summary>
        /// Returns false for any other attribute name, and for x, y, width or height in some
        /// namespace; unlike Include there is no AnyAttr array, so such attributes are not stored
        /// on this object.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "x":
                    if (!string.IsNullOrEmpty(reader.NamespaceUri)) {
                        return false;
                    }
                    // An absent x attribute leaves xField at 0, the int default.
                    this.xField = reader.ToInt32(reader.AttributeValue);
                    return true;
                case "y":
                    if (!string.IsNullOrEmpty(reader.NamespaceUri)) {
                        return false;
                    }
                    this.yField = reader.ToInt32(reader.AttributeValue);
                    return true;
                case "width":
                    if (!string.IsNullOrEmpty(reader.NamespaceUri)) {
                        return false;
                    }
                    this.widthField = reader.ToInt32(reader.AttributeValue);
                    return true;
                case "height":
                    if (!string.IsNullOrEmpty(reader.NamespaceUri)) {
                        return false;
                    }
                    this.heightField = reader.ToInt32(reader.AttributeValue);
                    return true;
                default:
                    return false;
            }
        }
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new IntRectangle();
        }
        private static XmlMember[] BuildXmlMembers() {
            // Each entry has a null namespace and order 0; changing a name here also needs the
            // matching change in WriteXmlAttributes and ReadXmlAttribute.
            return new[] {
                new XmlMember("x", XmlMemberKind.Attribute, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "x", null, 0, false,
                    o => ((IntRectangle)o).x, (o, v) => ((IntRectangle)o).x = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null),
                new XmlMember("y", XmlMemberKind.Attribute, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "y", null, 0, false,
                    o => ((IntRectangle)o).y, (o, v) => ((IntRectangle)o).y = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null),
                new XmlMember("width", XmlMemberKind.Attribute, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "width", null, 0, false,
                    o => ((IntRectangle)o).width, (o, v) => ((IntRectangle)o).width = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null),
                new XmlMember("height", XmlMemberKind.Attribute, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "height", null, 0, false,
                    o => ((IntRectangle)o).height, (o, v) => ((IntRectangle)o).height = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null)
            };
        }
    }
}
