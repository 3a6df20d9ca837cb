/*
 * Holds the ONVIF options for automatic IR cut filter adjustment and converts them to and from XML
 * through XmlContract hooks. Writing emits AnyAttr as attributes, then the elements in the order
 * given by their Order values 0 to 3. Reading sends each child element to the matching field by
 * local name and schema namespace, and EndXmlRead passes the arrays filled by Append to Trim.
 * BoundaryOffset is paired with a Specified flag that alone decides whether the element is
 * written. A static XmlMember table is built on first use and describes the same five members with
 * typed getters, setters and factories.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlElement Order values on the properties match the order in which WriteXmlContent
    /// writes the elements, so a new element must be placed consistently in both.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class IrCutFilterAutoAdjustmentOptions : XmlContract
    {
        /// <summary>
        /// A repeated element: each entry becomes one BoundaryType element, and each BoundaryType
        /// element read adds one entry.
        /// </summary>
        private string[] boundaryTypeField;
        private bool boundaryOffsetField;
        /// <summary>
        /// ReadXmlElement sets this to true whenever it reads a BoundaryOffset element, and
        /// WriteXmlContent checks it. While it is false, boundaryOffsetField is never written, so a
        /// false value and an absent element stay distinct.
        /// </summary>
        private bool boundaryOffsetFieldSpecified;
        private DurationRange responseTimeRangeField;
        private IrCutFilterAutoAdjustmentOptionsExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by all instances, and null until GetXmlMembers first builds the table.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [XmlElement("BoundaryType", Order=0)]
        public string[] BoundaryType
        {
            get { return this.boundaryTypeField; }
            set { this.boundaryTypeField = value; }
        }

        [XmlElement(Order=1)]
        public bool BoundaryOffset
        {
            get { return this.boundaryOffsetField; }
            set { this.boundaryOffsetField = value; }
        }

        /// <summary>
        /// Not serialized itself; it only gates BoundaryOffset. Example: a fresh instance with
        /// BoundaryOffset set to true but this flag left false writes no BoundaryOffset element.
        /// </summary>
        [XmlIgnore]
        public bool BoundaryOffsetSpecified
        {
            get { return this.boundaryOffsetFieldSpecified; }
            set { this.boundaryOffsetFieldSpecified = value; }
        }

        [XmlElement(Order=2)]
        public DurationRange ResponseTimeRange
        {
            get { return this.responseTimeRangeField; }
            set { this.responseTimeRangeField = value; }
        }

        [XmlElement(Order=3)]
        public IrCutFilterAutoAdjustmentOptionsExtension Extension
        {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        [XmlAnyAttribute]
        public global::System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName => "IrCutFilterAutoAdjustmentOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes nothing, and an array of three strings writes three sibling
            // BoundaryType elements in array order.
            if ((this.boundaryTypeField != null))
            {
                for (int i = 0; (i < this.boundaryTypeField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryType", this.boundaryTypeField[i]);
                }
            }
            // Only the flag decides whether the element is written; when it is set, the bool value
            // is written through writer.ToXml whether it is true or false.
            if ((this.boundaryOffsetFieldSpecified == true))
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryOffset", writer.ToXml(this.boundaryOffsetField));
            }
            // Both objects are passed with their schema type name and namespace, and these two
            // calls run whether or not the field is null.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ResponseTimeRange", this.responseTimeRangeField, "http://www.onvif.org/ver10/schema", "DurationRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentOptionsExtension");
        }

        /// <summary>
        /// Every attribute is accepted because the method always returns true, and each one is
        /// appended to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Returns true when it has consumed the element. A known local name under another
        /// namespace hits break and falls through to return false, the same as an unknown name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BoundaryType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // BoundaryType may repeat, so each occurrence is appended instead of replacing
                    // the array.
                    reader.Append(ref this.boundaryTypeField, reader.ReadElementText());
                    return true;
                case "BoundaryOffset":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The flag is raised together with the value so that a read followed by a
                    // write keeps the element.
                    this.boundaryOffsetField = reader.ToBoolean(reader.ReadElementText());
                    this.boundaryOffsetFieldSpecified = true;
                    return true;
                case "ResponseTimeRange":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // This field holds one object, so a second ResponseTimeRange element replaces
                    // the first.
                    this.responseTimeRangeField = reader.ReadElementObject(() => new DurationRange());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentOptionsExtension());
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Each array grown through Append in the read hooks is passed to Trim here, so a new
            // repeated member needs the same pair of calls.
            reader.Trim(ref this.boundaryTypeField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The null check skips EnsureInitialized once the table exists. If threads race,
            // BuildXmlMembers may run more than once, but EnsureInitialized stores only one
            // result.
            return (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers))!;
        }

        /// <summary>
        /// Instance access goes to the same static table, so all instances share one array.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh default instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new IrCutFilterAutoAdjustmentOptions();

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow the property order, and the integer after the namespace copies each
            // element's Order value, 0 to 3, with AnyAttr at 0. Only the BoundaryOffset entry
            // supplies accessors for BoundaryOffsetSpecified. Only the two array entries supply an
            // empty-array factory and a sized-array factory.
            return new XmlMember[]
            {
                new XmlMember(
                    "BoundaryType",
                    XmlMemberKind.Element,
                    typeof(string[]),
                    typeof(string),
                    XmlValueKind.Primitive,
                    true,
                    "BoundaryType",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryType,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryType = (string[])v!,
                    null,
                    null,
                    () => Array.Empty<string>(),
                    null,
                    (n) => new string[n],
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "BoundaryOffset",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    false,
                    "BoundaryOffset",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryOffset,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryOffset = (bool)v!,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryOffsetSpecified,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).BoundaryOffsetSpecified = v,
                    () => default(bool),
                    () => default(bool),
                    null,
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "ResponseTimeRange",
                    XmlMemberKind.Element,
                    typeof(DurationRange),
                    typeof(DurationRange),
                    XmlValueKind.Contract,
                    false,
                    "ResponseTimeRange",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    true,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).ResponseTimeRange,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).ResponseTimeRange = (DurationRange?)v!,
                    null,
                    null,
                    () => new DurationRange(),
                    () => new DurationRange(),
                    null,
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "Extension",
                    XmlMemberKind.Element,
                    typeof(IrCutFilterAutoAdjustmentOptionsExtension),
                    typeof(IrCutFilterAutoAdjustmentOptionsExtension),
                    XmlValueKind.Contract,
                    false,
                    "Extension",
                    "http://www.onvif.org/ver10/schema",
                    3,
                    true,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).Extension,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).Extension = (IrCutFilterAutoAdjustmentOptionsExtension?)v!,
                    null,
                    null,
                    () => new IrCutFilterAutoAdjustmentOptionsExtension(),
                    () => new IrCutFilterAutoAdjustmentOptionsExtension(),
                    null,
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(global::System.Xml.XmlAttribute[]),
                    typeof(global::System.Xml.XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    (o) => ((IrCutFilterAutoAdjustmentOptions)o).AnyAttr,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptions)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    null,
                    null,
                    () => Array.Empty<global::System.Xml.XmlAttribute>(),
                    null,
                    (n) => new global::System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null
                )
            };
        }
    }
}
