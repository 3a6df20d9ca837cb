/*
 * Holds a colour-space range as three FloatRange axes X, Y and Z, a Colorspace URI string and any
 * extra XML attributes, and maps it to and from XML in the ONVIF schema namespace. Writing goes
 * through WriteXmlAttributes and then WriteXmlContent, which emit the four elements in the fixed
 * X, Y, Z, Colorspace order given by the Order values on the properties. Reading goes one
 * attribute at a time through ReadXmlAttribute and one element at a time through ReadXmlElement,
 * and EndXmlRead applies Trim to the collected attribute array. A static XmlMember table, built
 * lazily, describes the same five members for code that works from metadata instead of these
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ColorspaceRange : XmlContract
    {
        /// <summary>
        /// Each axis is null until it is set or read, and WriteXmlContent passes it to WriteElement
        /// as is, so a null axis reaches the writer unchanged.
        /// </summary>
        private FloatRange xField;
        private FloatRange yField;
        private FloatRange zField;
        /// <summary>
        /// Kept as plain text; the anyURI data type is only declared on the property, and this
        /// class never parses or checks the URI.
        /// </summary>
        private string colorspaceField;
        /// <summary>
        /// Collects every attribute of the element during reading, because ReadXmlAttribute has no
        /// named attributes to match.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by all instances and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public FloatRange X
        {
            get { return this.xField; }
            set { this.xField = value; }
        }

        [XmlElement(Order = 1)]
        public FloatRange Y
        {
            get { return this.yField; }
            set { this.yField = value; }
        }

        [XmlElement(Order = 2)]
        public FloatRange Z
        {
            get { return this.zField; }
            set { this.zField = value; }
        }

        /// <summary>
        /// Order 3 puts Colorspace after the three axes, which matches the write order in
        /// WriteXmlContent.
        /// </summary>
        [XmlElement(DataType = "anyURI", Order = 3)]
        public string Colorspace
        {
            get { return this.colorspaceField; }
            set { this.colorspaceField = value; }
        }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        /// <summary>
        /// This name and the namespace below identify the contract as ColorspaceRange in the same
        /// namespace that the XmlType attribute on the class declares.
        /// </summary>
        protected override string XmlTypeName
        {
            get { return "ColorspaceRange"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The extra attributes are the only attributes this type writes, because Colorspace is
            // an element here and not an attribute.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The elements are written in the order X, Y, Z, then Colorspace, which matches the
            // Order values 0 to 3 on the properties and the order fields in BuildXmlMembers; keep
            // all three in line when adding a member.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "X", this.xField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Y", this.yField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Z", this.zField, "http://www.onvif.org/ver10/schema", "FloatRange");
            // Colorspace is written as element text, not as a nested contract like the axes.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Colorspace", this.colorspaceField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is appended to the extra-attribute array whatever its name or
            // namespace, so this method always returns true and never leaves an attribute
            // unclaimed.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case claims the element only when it is in the ONVIF schema namespace. A
            // matching local name in another namespace breaks out of the switch and the method
            // returns false; for example, an X element in a different namespace leaves xField
            // untouched.
            switch (reader.LocalName)
            {
                case "X":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The field is assigned, not appended to, so a repeated X element replaces
                        // the value read before it.
                        this.xField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Y":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.yField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Z":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.zField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Colorspace":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Read as text only, with no check that the text is a valid URI.
                        this.colorspaceField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim is applied to the array that Append grew during ReadXmlAttribute.
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized runs BuildXmlMembers only while the field is null. If two threads
            // race, the builder may run twice, but only one array is stored and both threads get
            // it back.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            // Every instance returns the one static table instead of building its own.
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new ColorspaceRange();
        }

        /// <summary>
        /// Colorspace is a Primitive string and is the only entry without default or create
        /// factories. AnyAttr is an array entry of kind AnyAttribute with an empty element name and
        /// a null namespace, and it is the only entry with includeInSchema set to true.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // These entries carry the same names, namespace and order as the read and write hooks
            // above, so a change to a member has to be made in both places.
            return new XmlMember[]
            {
                new XmlMember(
                    local: "X",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(FloatRange),
                    itemType: typeof(FloatRange),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    elementName: "X",
                    ns: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    includeInSchema: false,
                    getValue: o => ((ColorspaceRange)o).X,
                    setValue: (o, v) => ((ColorspaceRange)o).X = (FloatRange)v,
                    defaultValueIfMissing: () => new FloatRange(),
                    createValue: () => new FloatRange()
                ),
                new XmlMember(
                    local: "Y",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(FloatRange),
                    itemType: typeof(FloatRange),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    elementName: "Y",
                    ns: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    includeInSchema: false,
                    getValue: o => ((ColorspaceRange)o).Y,
                    setValue: (o, v) => ((ColorspaceRange)o).Y = (FloatRange)v,
                    defaultValueIfMissing: () => new FloatRange(),
                    createValue: () => new FloatRange()
                ),
                new XmlMember(
                    local: "Z",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(FloatRange),
                    itemType: typeof(FloatRange),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    elementName: "Z",
                    ns: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    includeInSchema: false,
                    getValue: o => ((ColorspaceRange)o).Z,
                    setValue: (o, v) => ((ColorspaceRange)o).Z = (FloatRange)v,
                    defaultValueIfMissing: () => new FloatRange(),
                    createValue: () => new FloatRange()
                ),
                new XmlMember(
                    local: "Colorspace",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    elementName: "Colorspace",
                    ns: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    includeInSchema: false,
                    getValue: o => ((ColorspaceRange)o).Colorspace,
                    setValue: (o, v) => ((ColorspaceRange)o).Colorspace = (string)v
                ),
                new XmlMember(
                    local: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    propertyType: typeof(System.Xml.XmlAttribute[]),
                    itemType: typeof(System.Xml.XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isArray: true,
                    elementName: "",
                    ns: null,
                    order: 0,
                    includeInSchema: true,
                    getValue: o => ((ColorspaceRange)o).AnyAttr,
                    setValue: (o, v) => ((ColorspaceRange)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    defaultValueIfMissing: () => new System.Xml.XmlAttribute[] {},
                    createArray: static n => new System.Xml.XmlAttribute[n]
                )
            };
        }
    }
}
