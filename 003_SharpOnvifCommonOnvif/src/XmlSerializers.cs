/*
 * Maps three ONVIF schema types and a name/value pair to and from XML through the XmlContract
 * protocol, with code written per type. Each class writes its attributes, then its child elements
 * in schema order, and reads input back one attribute or element at a time by matching local name
 * and namespace. Repeated elements are added to arrays through reader.Append, and EndXmlRead then
 * passes those arrays to reader.Trim. Each class also builds a table of XmlMember descriptors
 * once, caches it in a static field and shares it across all instances. JpegOptions2 extends
 * JpegOptions by calling the base methods first and combining its own member table with the base
 * one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Name/value pair carried only as two attributes; it overrides no element read or write, and
    /// it has no wildcard fields, so unknown attributes are not captured.
    /// </summary>
    public class ItemListSimpleItem : XmlContract
    {
        /// <summary>
        /// Backing fields are read and written directly by the XML methods below, so property logic
        /// added later would be skipped during serialization.
        /// </summary>
        private string nameField;
        private string valueField;

        [XmlAttribute()]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [XmlAttribute()]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Passing null as the namespace writes both attributes unqualified, which matches the
            // empty-namespace check on the read side, and the order is always Name then Value.
            writer.WriteAttributeString(null, "Name", nameField);
            writer.WriteAttributeString(null, "Value", valueField);
        }

        /// <summary>
        /// Returns true only for an unqualified Name or Value attribute; a Name or Value with any
        /// namespace, or any other attribute, gets false, which leaves it to the caller.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    // IsNullOrEmpty treats both a null and an empty namespace URI as "no
                    // namespace", so either reader convention matches.
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Value":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        valueField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Static fields belong to their declaring class, so every class in this file has its own
        /// cache, even the derived JpegOptions2.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized calls BuildXmlMembers only while the field is null; if threads
            // race, the factory may run more than once, but only one array is stored and every
            // caller gets that same array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Routes the instance property to the shared static table, so instances never hold their
        /// own copy.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Lets code that holds only an XmlContract create an empty object of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ItemListSimpleItem();

        /// <summary>
        /// Arguments are positional: the member name, its kind, its declared and item types, its
        /// value kind, a flag that is true here only for array members, the XML name and namespace,
        /// the order, a flag that is true here only for AnyAttr, a getter and setter that cast from
        /// object, and then optional factories; both attributes here use a null namespace and
        /// supply no factories.
        /// </summary>
        static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    "Name",
                    XmlMemberKind.Attribute,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "Name",
                    null,
                    0,
                    false,
                    o => ((ItemListSimpleItem)o).Name,
                    (o, v) => ((ItemListSimpleItem)o).Name = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "Value",
                    XmlMemberKind.Attribute,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "Value",
                    null,
                    0,
                    false,
                    o => ((ItemListSimpleItem)o).Value,
                    (o, v) => ((ItemListSimpleItem)o).Value = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null)
            };
        }
    }

    /// <summary>
    /// Decoder options with three schema elements in fixed order plus open content; every attribute
    /// and every unmatched element is kept rather than dropped.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class JpegDecOptions : XmlContract
    {
        private VideoResolution[] resolutionsAvailableField;
        private IntRange supportedInputBitrateField;
        private IntRange supportedFrameRateField;
        /// <summary>
        /// Collects child elements that ReadXmlElement does not match, and writes them back after
        /// the named elements.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Receives every attribute on the element, because this type declares no named attributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement("ResolutionsAvailable", Order = 0)]
        public VideoResolution[] ResolutionsAvailable
        {
            get
            {
                return resolutionsAvailableField;
            }
            set
            {
                resolutionsAvailableField = value;
            }
        }

        [XmlElement(Order = 1)]
        public IntRange SupportedInputBitrate
        {
            get
            {
                return supportedInputBitrateField;
            }
            set
            {
                supportedInputBitrateField = value;
            }
        }

        [XmlElement(Order = 2)]
        public IntRange SupportedFrameRate
        {
            get
            {
                return supportedFrameRateField;
            }
            set
            {
                supportedFrameRateField = value;
            }
        }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "JpegDecOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The only attributes written are the ones captured while reading or set through
            // AnyAttr.
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes nothing; otherwise each entry becomes its own sibling
            // ResolutionsAvailable element with no wrapper, so three resolutions give three
            // elements.
            if (resolutionsAvailableField != null)
            {
                for (int i = 0; i < resolutionsAvailableField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            // Written unconditionally after the resolutions, keeping the element order
            // ResolutionsAvailable, SupportedInputBitrate, SupportedFrameRate, then Any, which
            // matches Order 0 to 3.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute goes into the wildcard array, and returning true marks it as handled
            // whatever its name.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A match needs both the local name and the ONVIF schema namespace; an element with a
        /// known name in another namespace falls through to the Any fallback, so this method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each occurrence is appended, so repeated ResolutionsAvailable elements
                        // build up in document order; the field is passed by ref so Append can put
                        // a new array in its place.
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject<VideoResolution>(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "SupportedInputBitrate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A single-valued field, so a second SupportedInputBitrate element
                        // overwrites the first instead of adding to it.
                        supportedInputBitrateField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "SupportedFrameRate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        supportedFrameRateField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
            }
            // Catch-all for unknown names and for known names in the wrong namespace; the element
            // is kept so it can be written back by WriteAny.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children and attributes have been read, and hands each array that
        /// reader.Append built up to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref resolutionsAvailableField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new JpegDecOptions();

        /// <summary>
        /// Any uses an empty name, a null namespace and order 3 so it follows the three named
        /// elements; AnyAttr is the one entry with the tenth flag set, and the array members supply
        /// an empty-array factory and a sized-array factory.
        /// </summary>
        static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    "ResolutionsAvailable",
                    XmlMemberKind.Element,
                    typeof(VideoResolution[]),
                    typeof(VideoResolution),
                    XmlValueKind.Contract,
                    true,
                    "ResolutionsAvailable",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((JpegDecOptions)o).ResolutionsAvailable,
                    (o, v) => ((JpegDecOptions)o).ResolutionsAvailable = (VideoResolution[])v,
                    null,
                    null,
                    () => new VideoResolution[0],
                    static () => new VideoResolution(),
                    static n => new VideoResolution[n],
                    null,
                    null,
                    null),
                new XmlMember(
                    "SupportedInputBitrate",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    "SupportedInputBitrate",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((JpegDecOptions)o).SupportedInputBitrate,
                    (o, v) => ((JpegDecOptions)o).SupportedInputBitrate = (IntRange)v,
                    null,
                    null,
                    () => new IntRange(),
                    static () => new IntRange(),
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "SupportedFrameRate",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    "SupportedFrameRate",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((JpegDecOptions)o).SupportedFrameRate,
                    (o, v) => ((JpegDecOptions)o).SupportedFrameRate = (IntRange)v,
                    null,
                    null,
                    () => new IntRange(),
                    static () => new IntRange(),
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    3,
                    false,
                    o => ((JpegDecOptions)o).Any,
                    (o, v) => ((JpegDecOptions)o).Any = (XmlElement[])v,
                    null,
                    null,
                    () => new XmlElement[0],
                    null,
                    static n => new XmlElement[n],
                    null,
                    null,
                    null),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((JpegDecOptions)o).AnyAttr,
                    (o, v) => ((JpegDecOptions)o).AnyAttr = (XmlAttribute[])v,
                    null,
                    null,
                    () => new XmlAttribute[0],
                    null,
                    static n => new XmlAttribute[n],
                    null,
                    null,
                    null)
            };
        }
    }

    /// <summary>
    /// XmlInclude declares JpegOptions2 as a known derived type. This base type has no wildcard
    /// fields, so its ReadXmlElement reports unmatched elements with false, and JpegOptions2 can
    /// then claim them.
    /// </summary>
    [XmlInclude(typeof(JpegOptions2))]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class JpegOptions : XmlContract
    {
        private VideoResolution[] resolutionsAvailableField;
        private IntRange frameRateRangeField;
        private IntRange encodingIntervalRangeField;

        [XmlElement("ResolutionsAvailable", Order = 0)]
        public VideoResolution[] ResolutionsAvailable
        {
            get
            {
                return resolutionsAvailableField;
            }
            set
            {
                resolutionsAvailableField = value;
            }
        }

        [XmlElement(Order = 1)]
        public IntRange FrameRateRange
        {
            get
            {
                return frameRateRangeField;
            }
            set
            {
                frameRateRangeField = value;
            }
        }

        [XmlElement(Order = 2)]
        public IntRange EncodingIntervalRange
        {
            get
            {
                return encodingIntervalRangeField;
            }
            set
            {
                encodingIntervalRangeField = value;
            }
        }

        /// <summary>
        /// Type name and namespace are overridden per class, so JpegOptions2 must report its own
        /// values or it would be labelled as this base type.
        /// </summary>
        protected override string XmlTypeName => "JpegOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (resolutionsAvailableField != null)
            {
                for (int i = 0; i < resolutionsAvailableField.Length; i++)
                {
                    // Same rule as the decoder options: a null array writes nothing, and each
                    // resolution becomes its own repeated element.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        }

        /// <summary>
        /// Unlike JpegDecOptions, this returns false for anything unmatched, which is what lets the
        /// JpegOptions2 override fall back to its Any array after calling this method.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Repeated ResolutionsAvailable elements are appended in document order;
                        // FrameRateRange and EncodingIntervalRange keep only their last
                        // occurrence.
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject<VideoResolution>(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "FrameRateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        frameRateRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "EncodingIntervalRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        encodingIntervalRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only the resolutions array is built by Append here; JpegOptions2 trims its own arrays
        /// after calling this.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref resolutionsAvailableField);
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new JpegOptions();

        /// <summary>
        /// Order values 0 to 2 match the XmlElement attributes and the write order in
        /// WriteXmlContent; JpegOptions2 builds on this table through Combine.
        /// </summary>
        static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    "ResolutionsAvailable",
                    XmlMemberKind.Element,
                    typeof(VideoResolution[]),
                    typeof(VideoResolution),
                    XmlValueKind.Contract,
                    true,
                    "ResolutionsAvailable",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((JpegOptions)o).ResolutionsAvailable,
                    (o, v) => ((JpegOptions)o).ResolutionsAvailable = (VideoResolution[])v,
                    null,
                    null,
                    () => new VideoResolution[0],
                    static () => new VideoResolution(),
                    static n => new VideoResolution[n],
                    null,
                    null,
                    null),
                new XmlMember(
                    "FrameRateRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    "FrameRateRange",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((JpegOptions)o).FrameRateRange,
                    (o, v) => ((JpegOptions)o).FrameRateRange = (IntRange)v,
                    null,
                    null,
                    () => new IntRange(),
                    static () => new IntRange(),
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "EncodingIntervalRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    "EncodingIntervalRange",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((JpegOptions)o).EncodingIntervalRange,
                    (o, v) => ((JpegOptions)o).EncodingIntervalRange = (IntRange)v,
                    null,
                    null,
                    () => new IntRange(),
                    static () => new IntRange(),
                    null,
                    null,
                    null,
                    null)
            };
        }
    }

    /// <summary>
    /// Schema extension of JpegOptions: base attributes and elements come first, then BitrateRange
    /// and the open content. Its own Order numbers start again at 0 because they count only its own
    /// members.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class JpegOptions2 : JpegOptions
    {
        private IntRange bitrateRangeField;
        /// <summary>
        /// Holds child elements that neither this class nor JpegOptions matched, and they are
        /// written after BitrateRange.
        /// </summary>
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order = 0)]
        public IntRange BitrateRange
        {
            get
            {
                return bitrateRangeField;
            }
            set
            {
                bitrateRangeField = value;
            }
        }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "JpegOptions2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Base attributes go first; the wildcard attributes are added after them on the same
            // element.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Base content must come first so the derived element follows the inherited elements,
            // as an extended type requires: resolutions, the two ranges, BitrateRange, then Any.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The inherited handler gets first claim, and only attributes it rejects go into
            // anyAttrField; the method always returns true.
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Checks BitrateRange, then the base names, then the wildcard. The base call has to come
        /// before the Any fallback, or inherited elements such as FrameRateRange would end up in
        /// the Any array.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BitrateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A single-valued field, so a repeated BitrateRange keeps only the last
                        // one read.
                        bitrateRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
            }
            if (base.ReadXmlElement(reader))
            {
                return true;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base call trims ResolutionsAvailable; this class then trims its own two wildcard
            // arrays.
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Separate cache from the one in JpegOptions, so the combined table is stored apart from
        /// the base-only table.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The new modifier hides the base static method, so JpegOptions.GetXmlMembers still
        /// returns only the base members while this returns the combined set.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Because this is an override, an instance of JpegOptions2 reports the combined table even
        /// when it is held as a JpegOptions.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Without this override the inherited factory would create a plain JpegOptions, and the
        /// BitrateRange and wildcard data would be lost.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new JpegOptions2();

        static XmlMember[] BuildXmlMembers()
        {
            var ownMembers = new XmlMember[] {
                new XmlMember(
                    "BitrateRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    "BitrateRange",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((JpegOptions2)o).BitrateRange,
                    (o, v) => ((JpegOptions2)o).BitrateRange = (IntRange)v,
                    null,
                    null,
                    () => new IntRange(),
                    static () => new IntRange(),
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    1,
                    false,
                    o => ((JpegOptions2)o).Any,
                    (o, v) => ((JpegOptions2)o).Any = (XmlElement[])v,
                    null,
                    null,
                    () => new XmlElement[0],
                    null,
                    static n => new XmlElement[n],
                    null,
                    null,
                    null),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((JpegOptions2)o).AnyAttr,
                    (o, v) => ((JpegOptions2)o).AnyAttr = (XmlAttribute[])v,
                    null,
                    null,
                    () => new XmlAttribute[0],
                    null,
                    static n => new XmlAttribute[n],
                    null,
                    null,
                    null)
            };
            // Joins the base type's cached table with this class's three members through
            // XmlMember.Combine, so the result is built from both tables and is cached once in
            // s_xmlMembers.
            return XmlMember.Combine(JpegOptions.GetXmlMembers(), ownMembers);
        }
    }
}
