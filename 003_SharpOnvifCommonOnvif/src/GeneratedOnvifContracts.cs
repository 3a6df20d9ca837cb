/*
 * Maps three ONVIF schema types that describe video encoder options to and from XML by hand,
 * through hooks overridden from the XmlContract base. On read, each class looks at the current
 * node's local name and namespace. Known children are built with ReadElementObject into typed
 * fields, and children that are not recognised are collected into the Any or AnyAttr arrays with
 * Append. EndXmlRead then passes those arrays to the reader's Trim. On write, attributes are
 * emitted first, then child elements in a fixed sequence. VideoEncoderConfigurationOptions holds a
 * VideoEncoderOptionsExtension, which in turn holds a VideoEncoderOptionsExtension2. Each class
 * also publishes a lazily built static XmlMember table that exposes its members to generic code.
 */
using System.Collections.Generic;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Top-level options type: a quality range, optional per-codec option blocks, an extension
    /// chain and one optional boolean attribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderConfigurationOptions : XmlContract
    {
        #region Fields

        /// <summary>
        /// Like the other contract fields, this stays null on a new instance until a matching
        /// QualityRange element is read or the property is set.
        /// </summary>
        private IntRange qualityRangeField;

        private JpegOptions jPEGField;

        private Mpeg4Options mPEG4Field;

        private H264Options h264Field;

        private VideoEncoderOptionsExtension extensionField;

        /// <summary>
        /// Holds the attribute value, but it only reaches the XML while the Specified flag below is
        /// true.
        /// </summary>
        private bool guaranteedFrameRateSupportedField;

        /// <summary>
        /// Gates output of GuaranteedFrameRateSupported: WriteXmlAttributes writes the attribute
        /// only when this is true, and ReadXmlAttribute sets it to true whenever the attribute is
        /// read. Setting GuaranteedFrameRateSupported to true with this left false writes no
        /// attribute at all.
        /// </summary>
        private bool guaranteedFrameRateSupportedFieldSpecified;

        /// <summary>
        /// Catch-all for every attribute other than an unqualified GuaranteedFrameRateSupported,
        /// filled one at a time by ReadXmlAttribute.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        #endregion
        #region Properties

        /// <summary>
        /// The Order values 0 to 4 on these elements match both the call sequence in
        /// WriteXmlContent and the order numbers in the member table, so the three must be changed
        /// together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public IntRange QualityRange
        {
            get
            {
                return this.qualityRangeField;
            }
            set
            {
                this.qualityRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public JpegOptions JPEG
        {
            get
            {
                return this.jPEGField;
            }
            set
            {
                this.jPEGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Mpeg4Options MPEG4
        {
            get
            {
                return this.mPEG4Field;
            }
            set
            {
                this.mPEG4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public H264Options H264
        {
            get
            {
                return this.h264Field;
            }
            set
            {
                this.h264Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public VideoEncoderOptionsExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// Declared without a namespace, which matches the read check that requires an empty
        /// namespace URI.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GuaranteedFrameRateSupported
        {
            get
            {
                return this.guaranteedFrameRateSupportedField;
            }
            set
            {
                this.guaranteedFrameRateSupportedField = value;
            }
        }
        
        /// <summary>
        /// Ignored by the serializer, so the flag itself never appears in the XML; it only steers
        /// whether the attribute is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GuaranteedFrameRateSupportedSpecified
        {
            get
            {
                return this.guaranteedFrameRateSupportedFieldSpecified;
            }
            set
            {
                this.guaranteedFrameRateSupportedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr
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

        #endregion


        #region XML serialization infrastructure

        /// <summary>
        /// Schema type name and namespace for this class. They match the type name strings that a
        /// parent passes to WriteElement, such as the ones used in this file.
        /// </summary>
        protected override string XmlTypeName => "VideoEncoderConfigurationOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the known attribute before any extra attributes, so a read-then-write round trip
        /// puts GuaranteedFrameRateSupported first.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (this.guaranteedFrameRateSupportedFieldSpecified)
            {
                // The null prefix argument and the unqualified name mirror the read check, so a
                // written value is recognised again on read.
                writer.WriteAttributeString(null, "GuaranteedFrameRateSupported", writer.ToXml(this.guaranteedFrameRateSupportedField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The call order fixes the element order in the output: QualityRange, JPEG, MPEG4,
            // H264, Extension. Each call passes the element name and the schema type name of the
            // value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "QualityRange", this.qualityRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "JPEG", this.jPEGField, "http://www.onvif.org/ver10/schema", "JpegOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MPEG4", this.mPEG4Field, "http://www.onvif.org/ver10/schema", "Mpeg4Options");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264", this.h264Field, "http://www.onvif.org/ver10/schema", "H264Options");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoEncoderOptionsExtension");
        }

        /// <summary>
        /// Always returns true, so no attribute is ever reported as unhandled; any attribute that
        /// is not recognised is kept in AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Both the name and an empty namespace must match. An attribute with this name in some
            // other namespace falls through to AnyAttr, leaves the Specified flag unchanged and
            // leaves the boolean field at its previous value.
            if (reader.LocalName == "GuaranteedFrameRateSupported" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // A successful read both stores the value and marks it specified, so it is written
                // back out on the next serialization.
                this.guaranteedFrameRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                this.guaranteedFrameRateSupportedFieldSpecified = true;
                return true;
            }
            // Appends the current attribute to the array. The field is passed by ref because
            // Append may replace the array reference.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The when guards require the schema namespace as well as the local name. For example, a
        /// QualityRange element in another namespace matches no case and gets false, so this class
        /// leaves unknown elements to the caller rather than storing them.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "QualityRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each case assigns its field outright, so if the same element appears twice,
                    // the later occurrence replaces the earlier one.
                    this.qualityRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                case "JPEG" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.jPEGField = reader.ReadElementObject(() => new JpegOptions());
                    return true;
                case "MPEG4" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.mPEG4Field = reader.ReadElementObject(() => new Mpeg4Options());
                    return true;
                case "H264" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.h264Field = reader.ReadElementObject(() => new H264Options());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new VideoEncoderOptionsExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after reading, handing the AnyAttr array collected through Append to the reader's
        /// Trim. Trim receives the field by ref, like Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Shared by all instances of this class. It is built on first use and never rebuilt
        /// afterwards.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ??= is not locked. Concurrent first calls may each build an array, and whichever
        /// assignment happens last is kept; each build produces the same entries.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        /// <summary>
        /// The instance property simply forwards to the static cache, so per-instance code and
        /// static callers see the same table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives generic code that holds only an XmlContract a way to create a fresh, empty
        /// instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new VideoEncoderConfigurationOptions();

        /// <summary>
        /// One entry per property. Each entry carries the member kind, the declared and item types,
        /// the XML name and namespace, the order, and lambdas that get and set the property through
        /// a cast from object. The attribute entry has a null namespace and also carries the
        /// Specified getter and setter. The AnyAttr entry has an empty name, an item type of
        /// XmlAttribute, and an n =&gt; new XmlAttribute[n] sizing factory in place of a second
        /// instance factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember(
                    "QualityRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange),
                    XmlValueKind.Contract, false, "QualityRange", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((VideoEncoderConfigurationOptions)o).QualityRange,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).QualityRange = (IntRange)v,
                    null, null,
                    () => new IntRange(),
                    () => new IntRange(),
                    null, null, null, null),
                new XmlMember(
                    "JPEG", XmlMemberKind.Element, typeof(JpegOptions), typeof(JpegOptions),
                    XmlValueKind.Contract, false, "JPEG", "http://www.onvif.org/ver10/schema", 1, true,
                    o => ((VideoEncoderConfigurationOptions)o).JPEG,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).JPEG = (JpegOptions)v,
                    null, null,
                    () => new JpegOptions(),
                    () => new JpegOptions(),
                    null, null, null, null),
                new XmlMember(
                    "MPEG4", XmlMemberKind.Element, typeof(Mpeg4Options), typeof(Mpeg4Options),
                    XmlValueKind.Contract, false, "MPEG4", "http://www.onvif.org/ver10/schema", 2, true,
                    o => ((VideoEncoderConfigurationOptions)o).MPEG4,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).MPEG4 = (Mpeg4Options)v,
                    null, null,
                    () => new Mpeg4Options(),
                    () => new Mpeg4Options(),
                    null, null, null, null),
                new XmlMember(
                    "H264", XmlMemberKind.Element, typeof(H264Options), typeof(H264Options),
                    XmlValueKind.Contract, false, "H264", "http://www.onvif.org/ver10/schema", 3, true,
                    o => ((VideoEncoderConfigurationOptions)o).H264,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).H264 = (H264Options)v,
                    null, null,
                    () => new H264Options(),
                    () => new H264Options(),
                    null, null, null, null),
                new XmlMember(
                    "Extension", XmlMemberKind.Element, typeof(VideoEncoderOptionsExtension), typeof(VideoEncoderOptionsExtension),
                    XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                    o => ((VideoEncoderConfigurationOptions)o).Extension,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).Extension = (VideoEncoderOptionsExtension)v,
                    null, null,
                    () => new VideoEncoderOptionsExtension(),
                    () => new VideoEncoderOptionsExtension(),
                    null, null, null, null),
                new XmlMember(
                    "GuaranteedFrameRateSupported", XmlMemberKind.Attribute, typeof(bool), typeof(bool),
                    XmlValueKind.Primitive, false, "GuaranteedFrameRateSupported", null, 0, true,
                    o => ((VideoEncoderConfigurationOptions)o).GuaranteedFrameRateSupported,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).GuaranteedFrameRateSupported = (bool)v,
                    o => ((VideoEncoderConfigurationOptions)o).GuaranteedFrameRateSupportedSpecified,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).GuaranteedFrameRateSupportedSpecified = v,
                    () => (bool)default,
                    () => (bool)default,
                    null, null, null, null),
                new XmlMember(
                    "AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((VideoEncoderConfigurationOptions)o).AnyAttr,
                    (o, v) => ((VideoEncoderConfigurationOptions)o).AnyAttr = (XmlAttribute[])v,
                    null, null,
                    () => new XmlAttribute[0],
                    null,
                    n => new XmlAttribute[n],
                    null, null, null),
            };

        #endregion
    }

    
    /// <summary>
    /// Extension block for the options type: unknown elements first, then second-generation codec
    /// options and a further extension.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderOptionsExtension : XmlContract
    {
        #region Fields

        /// <summary>
        /// Collects every child element that ReadXmlElement does not match, including known names
        /// that arrive in a foreign namespace.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// These use the JpegOptions2, Mpeg4Options2 and H264Options2 types, not the types held by
        /// the same-named members of VideoEncoderConfigurationOptions.
        /// </summary>
        private JpegOptions2 jPEGField;

        private Mpeg4Options2 mPEG4Field;

        private H264Options2 h264Field;

        private VideoEncoderOptionsExtension2 extensionField;

        #endregion
        #region Properties

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public XmlElement[] Any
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public JpegOptions2 JPEG
        {
            get
            {
                return this.jPEGField;
            }
            set
            {
                this.jPEGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Mpeg4Options2 MPEG4
        {
            get
            {
                return this.mPEG4Field;
            }
            set
            {
                this.mPEG4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public H264Options2 H264
        {
            get
            {
                return this.h264Field;
            }
            set
            {
                this.h264Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VideoEncoderOptionsExtension2 Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        #endregion


        #region XML serialization infrastructure

        protected override string XmlTypeName => "VideoEncoderOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The unknown elements are written before the known ones whatever their original position.
        /// For example, reading JPEG followed by a foreign element and writing it back yields the
        /// foreign element first, then JPEG.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "JPEG", this.jPEGField, "http://www.onvif.org/ver10/schema", "JpegOptions2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MPEG4", this.mPEG4Field, "http://www.onvif.org/ver10/schema", "Mpeg4Options2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264", this.h264Field, "http://www.onvif.org/ver10/schema", "H264Options2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoEncoderOptionsExtension2");
        }

        /// <summary>
        /// Same name-and-namespace dispatch as the parent class, with each match overwriting its
        /// field.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "JPEG" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.jPEGField = reader.ReadElementObject(() => new JpegOptions2());
                    return true;
                case "MPEG4" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.mPEG4Field = reader.ReadElementObject(() => new Mpeg4Options2());
                    return true;
                case "H264" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.h264Field = reader.ReadElementObject(() => new H264Options2());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new VideoEncoderOptionsExtension2());
                    return true;
            }
            // Reached for every unmatched child. Unlike the parent class, this stores the element
            // in Any and returns true, so this class never reports a child element as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the Any array built up by Append to the reader's Trim once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Lazily built member table, cached the same way as in the parent class and with the same
        /// unlocked ??=.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new VideoEncoderOptionsExtension();

        /// <summary>
        /// The Any entry comes first with order 0 and an empty name, matching its Order=0 property
        /// and its first place in WriteXmlContent. The named elements follow with orders 1 to 4.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember(
                    "Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement),
                    XmlValueKind.XmlElement, true, "", null, 0, false,
                    o => ((VideoEncoderOptionsExtension)o).Any,
                    (o, v) => ((VideoEncoderOptionsExtension)o).Any = (XmlElement[])v,
                    null, null,
                    () => new XmlElement[0],
                    null,
                    n => new XmlElement[n],
                    null, null, null),
                new XmlMember(
                    "JPEG", XmlMemberKind.Element, typeof(JpegOptions2), typeof(JpegOptions2),
                    XmlValueKind.Contract, false, "JPEG", "http://www.onvif.org/ver10/schema", 1, true,
                    o => ((VideoEncoderOptionsExtension)o).JPEG,
                    (o, v) => ((VideoEncoderOptionsExtension)o).JPEG = (JpegOptions2)v,
                    null, null,
                    () => new JpegOptions2(),
                    () => new JpegOptions2(),
                    null, null, null, null),
                new XmlMember(
                    "MPEG4", XmlMemberKind.Element, typeof(Mpeg4Options2), typeof(Mpeg4Options2),
                    XmlValueKind.Contract, false, "MPEG4", "http://www.onvif.org/ver10/schema", 2, true,
                    o => ((VideoEncoderOptionsExtension)o).MPEG4,
                    (o, v) => ((VideoEncoderOptionsExtension)o).MPEG4 = (Mpeg4Options2)v,
                    null, null,
                    () => new Mpeg4Options2(),
                    () => new Mpeg4Options2(),
                    null, null, null, null),
                new XmlMember(
                    "H264", XmlMemberKind.Element, typeof(H264Options2), typeof(H264Options2),
                    XmlValueKind.Contract, false, "H264", "http://www.onvif.org/ver10/schema", 3, true,
                    o => ((VideoEncoderOptionsExtension)o).H264,
                    (o, v) => ((VideoEncoderOptionsExtension)o).H264 = (H264Options2)v,
                    null, null,
                    () => new H264Options2(),
                    () => new H264Options2(),
                    null, null, null, null),
                new XmlMember(
                    "Extension", XmlMemberKind.Element, typeof(VideoEncoderOptionsExtension2), typeof(VideoEncoderOptionsExtension2),
                    XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                    o => ((VideoEncoderOptionsExtension)o).Extension,
                    (o, v) => ((VideoEncoderOptionsExtension)o).Extension = (VideoEncoderOptionsExtension2)v,
                    null, null,
                    () => new VideoEncoderOptionsExtension2(),
                    () => new VideoEncoderOptionsExtension2(),
                    null, null, null, null),
            };

        #endregion
    }
    
    /// <summary>
    /// Innermost extension level: it holds nothing but arbitrary child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderOptionsExtension2 : XmlContract
    {
        #region Fields

        /// <summary>
        /// Every child element read into this class lands here, and the same array is written back
        /// unchanged in order.
        /// </summary>
        private XmlElement[] anyField;

        #endregion
        #region Properties

        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any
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

        #endregion


        #region XML serialization infrastructure

        protected override string XmlTypeName => "VideoEncoderOptionsExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writing emits exactly the stored elements and nothing else; a null or empty array is
        /// passed to WriteAny as it is.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every child element, regardless of name or namespace, and always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the array built by Append to the reader's Trim once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Single-entry member table, built lazily with the same unlocked ??= cache as the other
        /// classes.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new VideoEncoderOptionsExtension2();

        /// <summary>
        /// The sole entry describes Any with an empty name, a null namespace, order 0, an item type
        /// of XmlElement, and an n =&gt; new XmlElement[n] sizing factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember(
                    "Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement),
                    XmlValueKind.XmlElement, true, "", null, 0, false,
                    o => ((VideoEncoderOptionsExtension2)o).Any,
                    (o, v) => ((VideoEncoderOptionsExtension2)o).Any = (XmlElement[])v,
                    null, null,
                    () => new XmlElement[0],
                    null,
                    n => new XmlElement[n],
                    null, null, null),
            };

        #endregion
    }
}
