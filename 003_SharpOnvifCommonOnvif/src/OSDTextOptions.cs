/*
 * Describes the on-screen text a device offers: allowed text types, a font size range, date and
 * time format lists, font and background colour options, an extension block and any unknown
 * attributes. ReadXmlElement dispatches each child by local name and namespace. Repeated string
 * elements are appended, and nested contracts are built through ReadElementObject. EndXmlRead then
 * trims the appended arrays. Writing emits elements in the schema order 0 to 6 declared on the
 * properties. BuildXmlMembers publishes the same eight members as a lazily built static table for
 * delegate-based access.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDTextOptions : XmlContract
    {

        /// <summary>
        /// One entry per Type element, in document order; null when none has been read or set.
        /// </summary>
        private string[] typeField;

        /// <summary>
        /// Nested contract built by ReadElementObject; stays null if the element never appears.
        /// </summary>
        private IntRange fontSizeRangeField;

        /// <summary>
        /// Repeated DateFormat texts, one entry per element, handled the same way as Type.
        /// </summary>
        private string[] dateFormatField;

        /// <summary>
        /// Repeated TimeFormat texts, also appended one per element while reading.
        /// </summary>
        private string[] timeFormatField;

        private OSDColorOptions fontColorField;

        private OSDColorOptions backgroundColorField;

        private OSDTextOptionsExtension extensionField;

        /// <summary>
        /// Unrecognised attributes, kept as raw nodes and written back by WriteXmlAttributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// The Order values 0 to 6 fix the element sequence. WriteXmlContent hard-codes the same
        /// order and BuildXmlMembers repeats it, so all three must change together.
        /// </summary>
        [XmlElement("Type", Order=0)]
        public string[] Type
        {
            get => typeField;
            set => typeField = value;
        }

        [XmlElement(Order=1)]
        public IntRange FontSizeRange
        {
            get => fontSizeRangeField;
            set => fontSizeRangeField = value;
        }

        [XmlElement("DateFormat", Order=2)]
        public string[] DateFormat
        {
            get => dateFormatField;
            set => dateFormatField = value;
        }

        [XmlElement("TimeFormat", Order=3)]
        public string[] TimeFormat
        {
            get => timeFormatField;
            set => timeFormatField = value;
        }

        [XmlElement(Order=4)]
        public OSDColorOptions FontColor
        {
            get => fontColorField;
            set => fontColorField = value;
        }

        [XmlElement(Order=5)]
        public OSDColorOptions BackgroundColor
        {
            get => backgroundColorField;
            set => backgroundColorField = value;
        }

        [XmlElement(Order=6)]
        public OSDTextOptionsExtension Extension
        {
            get => extensionField;
            set => extensionField = value;
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get => anyAttrField;
            set => anyAttrField = value;
        }

        protected override string XmlTypeName => "OSDTextOptions";

        /// <summary>
        /// The namespace used both for the type and for every child element checked or written
        /// below.
        /// </summary>
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes the children in schema order. For example, Type = {"Plain","Date"} and DateFormat
        /// = {"yyyy-MM-dd"} give two Type elements, then the FontSizeRange call, then one
        /// DateFormat element, then the remaining WriteElement calls.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no Type elements, and so does an empty one. Each item becomes
            // its own element rather than part of a joined string.
            if (typeField is not null)
            {
                for (int i = 0; i < typeField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", typeField[i]);
            }
            // Single contract members pass both the element name and the schema type name (here
            // IntRange) to WriteElement; WriteElement decides how a null value is handled.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FontSizeRange", fontSizeRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            if (dateFormatField is not null)
            {
                for (int i = 0; i < dateFormatField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "DateFormat", dateFormatField[i]);
            }
            if (timeFormatField is not null)
            {
                for (int i = 0; i < timeFormatField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "TimeFormat", timeFormatField[i]);
            }
            // FontColor and BackgroundColor share the OSDColorOptions type name and differ only by
            // element name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FontColor", fontColorField, "http://www.onvif.org/ver10/schema", "OSDColorOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BackgroundColor", backgroundColorField, "http://www.onvif.org/ver10/schema", "OSDColorOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "OSDTextOptionsExtension");
        }

        /// <summary>
        /// Every attribute is taken into AnyAttr and reported as handled, since this type has no
        /// named attributes.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matching is on local name first. Each case then checks the ONVIF schema namespace
            // and jumps to default on a mismatch, so a same-named element from another namespace
            // is declined.
            switch (reader.LocalName)
            {
                case "Type":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    // Repeated elements accumulate. Three Type children give three Append calls
                    // and a three-item array once EndXmlRead trims it.
                    reader.Append(ref this.typeField, reader.ReadElementText());
                    return true;
                case "FontSizeRange":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    // Single members are assigned rather than appended, so a second FontSizeRange
                    // would replace the first.
                    this.fontSizeRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                case "DateFormat":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    reader.Append(ref this.dateFormatField, reader.ReadElementText());
                    return true;
                case "TimeFormat":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    reader.Append(ref this.timeFormatField, reader.ReadElementText());
                    return true;
                case "FontColor":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    // Each colour element gets its own new OSDColorOptions instance from the
                    // factory lambda.
                    this.fontColorField = reader.ReadElementObject(() => new OSDColorOptions());
                    return true;
                case "BackgroundColor":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    this.backgroundColorField = reader.ReadElementObject(() => new OSDColorOptions());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        goto default;
                    // The nested extension reads its own children, so unknown content inside
                    // Extension is kept there.
                    this.extensionField = reader.ReadElementObject(() => new OSDTextOptionsExtension());
                    return true;
                // Returning false reports the element as not handled here. Unlike its Extension,
                // this class has no store for unknown children.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Trims every array that the read hooks fill with Append. A new repeated member needs a
        /// matching Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.typeField);
            reader.Trim(ref this.dateFormatField);
            reader.Trim(ref this.timeFormatField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// Built on first use and shared by all instances. After that, the ?? fast path skips
        /// LazyInitializer; a first-use race may run BuildXmlMembers more than once, but only one
        /// result is kept.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// The instance-level view returns the same shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives callers holding only an XmlContract a way to create a fresh, empty OSDTextOptions.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new OSDTextOptions();

        private static XmlMember[] BuildXmlMembers()
        {
            // Eight entries in property order. Repeated strings are Primitive sequences with
            // empty-array defaults and a createArray factory. Nested contracts are non-sequence
            // Contract members whose createDefault and createAndAdd each make a new instance. Only
            // Type is marked canBeNull false. AnyAttr has no element name or namespace and shares
            // order 0 with Type.
            return new[]
            {
                new XmlMember(
                "Type",
                XmlMemberKind.Element,
                typeof(string[]),
                typeof(string),
                XmlValueKind.Primitive,
                isSequence: true,
                elementName: "Type",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 0,
                canBeNull: false,
                getter: static o => ((OSDTextOptions)o).Type,
                setter: static (o, v) => ((OSDTextOptions)o).Type = (string[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<string>(),
                createAndAdd: null,
                createArray: static n => new string[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "FontSizeRange",
                XmlMemberKind.Element,
                typeof(IntRange),
                typeof(IntRange),
                XmlValueKind.Contract,
                isSequence: false,
                elementName: "FontSizeRange",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 1,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).FontSizeRange,
                setter: static (o, v) => ((OSDTextOptions)o).FontSizeRange = (IntRange)v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => new global::SharpOnvifCommon.Onvif.IntRange(),
                createAndAdd: static () => new global::SharpOnvifCommon.Onvif.IntRange(),
                createArray: null,
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "DateFormat",
                XmlMemberKind.Element,
                typeof(string[]),
                typeof(string),
                XmlValueKind.Primitive,
                isSequence: true,
                elementName: "DateFormat",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 2,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).DateFormat,
                setter: static (o, v) => ((OSDTextOptions)o).DateFormat = (string[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<string>(),
                createAndAdd: null,
                createArray: static n => new string[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "TimeFormat",
                XmlMemberKind.Element,
                typeof(string[]),
                typeof(string),
                XmlValueKind.Primitive,
                isSequence: true,
                elementName: "TimeFormat",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 3,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).TimeFormat,
                setter: static (o, v) => ((OSDTextOptions)o).TimeFormat = (string[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<string>(),
                createAndAdd: null,
                createArray: static n => new string[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "FontColor",
                XmlMemberKind.Element,
                typeof(OSDColorOptions),
                typeof(OSDColorOptions),
                XmlValueKind.Contract,
                isSequence: false,
                elementName: "FontColor",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 4,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).FontColor,
                setter: static (o, v) => ((OSDTextOptions)o).FontColor = (OSDColorOptions)v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => new global::SharpOnvifCommon.Onvif.OSDColorOptions(),
                createAndAdd: static () => new global::SharpOnvifCommon.Onvif.OSDColorOptions(),
                createArray: null,
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "BackgroundColor",
                XmlMemberKind.Element,
                typeof(OSDColorOptions),
                typeof(OSDColorOptions),
                XmlValueKind.Contract,
                isSequence: false,
                elementName: "BackgroundColor",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 5,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).BackgroundColor,
                setter: static (o, v) => ((OSDTextOptions)o).BackgroundColor = (OSDColorOptions)v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => new global::SharpOnvifCommon.Onvif.OSDColorOptions(),
                createAndAdd: static () => new global::SharpOnvifCommon.Onvif.OSDColorOptions(),
                createArray: null,
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "Extension",
                XmlMemberKind.Element,
                typeof(OSDTextOptionsExtension),
                typeof(OSDTextOptionsExtension),
                XmlValueKind.Contract,
                isSequence: false,
                elementName: "Extension",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 6,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).Extension,
                setter: static (o, v) => ((OSDTextOptions)o).Extension = (OSDTextOptionsExtension)v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => new global::SharpOnvifCommon.Onvif.OSDTextOptionsExtension(),
                createAndAdd: static () => new global::SharpOnvifCommon.Onvif.OSDTextOptionsExtension(),
                createArray: null,
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                isSequence: true,
                elementName: "",
                @namespace: null,
                order: 0,
                canBeNull: true,
                getter: static o => ((OSDTextOptions)o).AnyAttr,
                setter: static (o, v) => ((OSDTextOptions)o).AnyAttr = (XmlAttribute[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<XmlAttribute>(),
                createAndAdd: null,
                createArray: static n => new global::System.Xml.XmlAttribute[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                )
            };
        }
    }
}
