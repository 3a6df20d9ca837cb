/*
 * Maps the humanbody analytics Cart type to and from XML. It holds an optional Category string, an
 * optional Color descriptor, and catch-all arrays for unknown child elements and attributes.
 * ReadXmlElement matches Category and Color by name in the humanbody namespace and appends
 * everything else to the element array. ReadXmlAttribute appends every attribute to the attribute
 * array, and EndXmlRead Trims both arrays once reading ends. A static, lazily built XmlMember
 * table describes the same four members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Cart : XmlContract
    {
        private string categoryField;

        private ColorDescriptor colorField;

        /// <summary>
        /// Receives every child element other than a humanbody Category or Color, and is written
        /// after both.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Holds every attribute seen on the element, because ReadXmlAttribute claims all of them
        /// without filtering.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlElement(Order=0)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyElement(Order=2)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "Cart";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Attributes come only from the catch-all array; Category and Color are always written
            // as elements.
            writer.WriteAnyAttributes(anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", categoryField);
            // The Color element name is placed in the humanbody namespace, while its type name
            // ColorDescriptor is passed with the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteAny(anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Returns true on every call, so each attribute ends up in anyAttrField.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A Category element in the humanbody namespace is read as text into categoryField,
            // while a Category element in another namespace falls through to anyField. A repeated
            // Category or Color replaces the earlier value.
            switch (reader.LocalName)
            {
                case "Category" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                    categoryField = reader.ReadElementText();
                    return true;
                case "Color" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                    colorField = reader.ReadElementObject(() => new ColorDescriptor());
                    return true;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            // Both catch-all arrays are trimmed here, after all attributes and elements have been
            // appended.
            reader.Trim(ref anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Uses the same lazy caching as the other contract types, with Cart's own static
            // field.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Cart();

        private static XmlMember[] BuildXmlMembers()
        {
            // The element entries follow Order 0–2, and AnyAttr comes last. Category is a
            // primitive and carries no factories. Color has ColorDescriptor factories, and each
            // array entry gets an empty-array factory and a length-n factory.
            return
            [
                new XmlMember("Category", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Category", "http://www.onvif.org/ver20/analytics/humanbody", 0, true,
                    (o) => ((Cart)o).Category, (o, v) => ((Cart)o).Category = (string)v,
                    null, null, null, null),
                new XmlMember("Color", XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanbody", 1, true,
                    (o) => ((Cart)o).Color, (o, v) => ((Cart)o).Color = (ColorDescriptor)v,
                    null, null, () => new ColorDescriptor(), () => new ColorDescriptor()),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "",
                    null, 2, false, (o) => ((Cart)o).Any, (o, v) => ((Cart)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "",
                    null, 0, true, (o) => ((Cart)o).AnyAttr, (o, v) => ((Cart)o).AnyAttr = (XmlAttribute[])v,
                    null, null, () => new XmlAttribute[0], null, (n) => new XmlAttribute[n])
            ];
        }
    }
}
