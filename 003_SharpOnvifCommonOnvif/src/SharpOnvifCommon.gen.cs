/*
 * Three ONVIF schema types (an audio analytics stream, its extension and a set of audio
 * attributes) map to and from XML by hand through the IXmlWriter and IXmlReader abstractions, plus
 * static member metadata. Writing emits wildcard attributes in WriteXmlAttributes, then child
 * elements in schema order in WriteXmlContent. Reading goes through ReadXmlAttribute and
 * ReadXmlElement, which claim every attribute and child element they are handed: known names fill
 * typed fields and anything else lands in the Any arrays through reader.Append. EndXmlRead then
 * calls reader.Trim on each array field filled through Append. Each class also keeps a lazily
 * built, process-wide XmlMember array that describes its properties with typed getter, setter and
 * factory lambdas.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// An analytics stream holds zero or more audio descriptors, an optional extension, and
    /// wildcard elements and attributes that keep content this type does not model.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioAnalyticsStream : XmlContract
    {
        /// <summary>
        /// Null means no descriptors. When writing, each array entry becomes its own
        /// AudioDescriptor element, so an empty array and null both write nothing.
        /// </summary>
        private AudioDescriptor[] audioDescriptorField;

        private AudioAnalyticsStreamExtension extensionField;

        private XmlElement[] anyField;

        /// <summary>
        /// Receives every attribute read on this element, because ReadXmlAttribute has no named
        /// attributes to match first.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement("AudioDescriptor", Order=0)]
        public AudioDescriptor[] AudioDescriptor
        {
            get { return this.audioDescriptorField; }
            set { this.audioDescriptorField = value; }
        }

        /// <remarks/>
        [XmlElement(Order=1)]
        public AudioAnalyticsStreamExtension Extension
        {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        /// <remarks/>
        [XmlAnyElement(Order=2)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <remarks/>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }
        protected override string XmlTypeName { get { return "AudioAnalyticsStream"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// The write order AudioDescriptor, Extension, Any matches the Order values 0, 1 and 2 on
        /// the properties. extensionField goes to WriteElement without a null check, so what a null
        /// extension produces is up to the writer.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.audioDescriptorField != null)
            {
                for (int i1 = 0; i1 < this.audioDescriptorField.Length; i1 = i1 + 1)
                {
                    writer.WriteElement(@"http://www.onvif.org/ver10/schema", "AudioDescriptor", this.audioDescriptorField[i1], @"http://www.onvif.org/ver10/schema", "AudioDescriptor");
                }
            }
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", "Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", "AudioAnalyticsStreamExtension");
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Returning true for every attribute means none is left unclaimed; each one is appended to
        /// anyAttrField in document order.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Dispatches on local name first and namespace second. A known local name in another
        /// namespace breaks out of the switch and falls through to the wildcard. For example, an
        /// Extension element from a vendor namespace ends up in anyField, not in extensionField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
            case @"AudioDescriptor":
            if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // Each occurrence is appended, so repeated AudioDescriptor elements build up in
                // document order, each read into a freshly constructed descriptor.
                reader.Append(ref this.audioDescriptorField, reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.AudioDescriptor(); }));
                return true;
            }
            break;
            case @"Extension":
            if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // A single field, not an array, so a second Extension element in the same stream
                // replaces the first.
                this.extensionField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension(); });
                return true;
            }
            break;
            }
            // Any child that is not a recognised schema element is kept as a raw XmlElement, so
            // unknown content survives a read and is written back by WriteAny.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Only the array fields filled through Append are trimmed. extensionField is a single
        /// object and needs no finishing step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.audioDescriptorField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Shared by every instance of the class. It stays null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks>Returns the XML reflection metadata for this contract.</remarks>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Fast path: once the cache is set, later calls return it without going through
            // LazyInitializer.
            XmlMember[] members = s_xmlMembers;
            if (members == null)
            {
                // EnsureInitialized stores exactly one array even when threads race.
                // BuildXmlMembers may run more than once at the same time, but only one result is
                // kept and returned to all callers.
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return members;
        }

        /// <remarks>Returns the XML reflection metadata for this instance.</remarks>
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        /// <remarks>Creates a new instance of this XML contract type.</remarks>
        public override XmlContract CreateXmlInstance()
        {
            // Returns a new, empty instance whose fields are all null or default.
            return new SharpOnvifCommon.Onvif.AudioAnalyticsStream();
        }
        /// <summary>
        /// Builds one entry per public property, each with the property name, member kind, property
        /// and item types, value kind, XML name, namespace and order. The lambdas cast the object
        /// to this class and read or set the property, create an empty value (Array.Empty for
        /// arrays), create an item, or allocate an array of length n. Among these members, the
        /// boolean after the value kind is true exactly for the array properties. The wildcard
        /// entries use an empty name and a null namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember("AudioDescriptor", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.AudioDescriptor[]), typeof(SharpOnvifCommon.Onvif.AudioDescriptor), XmlValueKind.Contract, true, "AudioDescriptor", "http://www.onvif.org/ver10/schema", 0, true, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).AudioDescriptor, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).AudioDescriptor = (SharpOnvifCommon.Onvif.AudioDescriptor[])v, null, null, () => { return Array.Empty<SharpOnvifCommon.Onvif.AudioDescriptor>(); }, () => { return new SharpOnvifCommon.Onvif.AudioDescriptor(); }, (n) => { return new SharpOnvifCommon.Onvif.AudioDescriptor[n]; }, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension), typeof(SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).Extension, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).Extension = (SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension)v, null, null, () => { return new SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension(); }, () => { return new SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension(); }, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).Any, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).Any = (XmlElement[])v, null, null, () => { return Array.Empty<XmlElement>(); }, null, (n) => { return new XmlElement[n]; }, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).AnyAttr, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStream)o).AnyAttr = (XmlAttribute[])v, null, null, () => { return Array.Empty<XmlAttribute>(); }, null, (n) => { return new XmlAttribute[n]; }, null, null, null),
            };
        }
    }
}
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Has no modelled content of its own: every child element and attribute is kept as raw XML.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioAnalyticsStreamExtension : XmlContract
    {
        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <remarks/>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }
        protected override string XmlTypeName { get { return "AudioAnalyticsStreamExtension"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Writes only the wildcard elements. A null anyField is handed to WriteAny as is.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// No names are checked, so every child element, whatever its name or namespace, is
        /// appended to anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Trims both wildcard arrays, the only fields this type fills while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;

        /// <remarks>Returns the XML reflection metadata for this contract.</remarks>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[] members = s_xmlMembers;
            if (members == null)
            {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return members;
        }

        /// <remarks>Returns the XML reflection metadata for this instance.</remarks>
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        /// <remarks>Creates a new instance of this XML contract type.</remarks>
        public override XmlContract CreateXmlInstance()
        {
            // Returns a new instance whose Any and AnyAttr are both null.
            return new SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            // Only the two wildcard entries: Any at order 0 and AnyAttr with its own order 0,
            // since attributes are not ordered against elements.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension)o).Any, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension)o).Any = (XmlElement[])v, null, null, () => { return Array.Empty<XmlElement>(); }, null, (n) => { return new XmlElement[n]; }, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension)o).AnyAttr, (o, v) => ((SharpOnvifCommon.Onvif.AudioAnalyticsStreamExtension)o).AnyAttr = (XmlAttribute[])v, null, null, () => { return Array.Empty<XmlAttribute>(); }, null, (n) => { return new XmlAttribute[n]; }, null, null, null),
            };
        }
    }
}
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Audio attributes: an optional integer bitrate, an encoding string, an integer sample rate,
    /// and wildcard elements and attributes.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioAttributes : XmlContract
    {
        /// <summary>
        /// Meaningful only when bitrateFieldSpecified is true. Otherwise its value is ignored when
        /// writing.
        /// </summary>
        private int bitrateField;

        /// <summary>
        /// Controls whether Bitrate is written, and is set to true whenever a Bitrate element is
        /// read. Setting Bitrate alone does not set it.
        /// </summary>
        private bool bitrateFieldSpecified;

        private string encodingField;

        /// <summary>
        /// Has no Specified flag, so it is always written. An instance that never set it writes 0.
        /// </summary>
        private int samplerateField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement(Order=0)]
        public int Bitrate
        {
            get { return this.bitrateField; }
            set { this.bitrateField = value; }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool BitrateSpecified
        {
            get { return this.bitrateFieldSpecified; }
            set { this.bitrateFieldSpecified = value; }
        }

        /// <remarks/>
        [XmlElement(Order=1)]
        public string Encoding
        {
            get { return this.encodingField; }
            set { this.encodingField = value; }
        }

        /// <remarks/>
        [XmlElement(Order=2)]
        public int Samplerate
        {
            get { return this.samplerateField; }
            set { this.samplerateField = value; }
        }

        /// <remarks/>
        [XmlAnyElement(Namespace=@"http://www.onvif.org/ver10/schema", Order=3)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <remarks/>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }
        protected override string XmlTypeName { get { return "AudioAttributes"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Elements are written in Order 0 to 3. Example: Bitrate = 128 with BitrateSpecified left
        /// false writes no Bitrate element at all, while Samplerate is written even at 0. Encoding
        /// is passed through even when null, so the writer decides what a null string produces.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.bitrateFieldSpecified)
            {
                // writer.ToXml turns the int into its XML text before it is written as element
                // text.
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
            }
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "Samplerate", writer.ToXml(this.samplerateField));
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
            case @"Bitrate":
            if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // The element text is converted with reader.ToInt32. Setting the flag right after
                // means a read-then-write round trip reproduces the Bitrate element.
                this.bitrateField = reader.ToInt32(reader.ReadElementText());
                this.bitrateFieldSpecified = true;
                return true;
            }
            break;
            case @"Encoding":
            if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // The text is kept as read, with no check against any list of encodings.
                this.encodingField = reader.ReadElementText();
                return true;
            }
            break;
            case @"Samplerate":
            if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // Converted the same way as Bitrate, but with no flag to set, since Samplerate is
                // always written.
                this.samplerateField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            break;
            }
            // Unmatched children, including known names in a foreign namespace, are appended to
            // anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the wildcard arrays need trimming; the scalar fields were assigned directly
            // while reading.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;

        /// <remarks>Returns the XML reflection metadata for this contract.</remarks>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[] members = s_xmlMembers;
            if (members == null)
            {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return members;
        }

        /// <remarks>Returns the XML reflection metadata for this instance.</remarks>
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        /// <remarks>Creates a new instance of this XML contract type.</remarks>
        public override XmlContract CreateXmlInstance()
        {
            return new SharpOnvifCommon.Onvif.AudioAttributes();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            // Only the Bitrate entry carries the BitrateSpecified getter and setter; the others
            // pass null there. Both int members supply default(int), boxed, as their empty value,
            // while Encoding supplies no value factories at all.
            return new XmlMember[] {
                new XmlMember("Bitrate", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Bitrate", "http://www.onvif.org/ver10/schema", 0, true, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Bitrate, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Bitrate = (int)v, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).BitrateSpecified, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).BitrateSpecified = v, () => { return (object)(default(int)); }, () => { return (object)(default(int)); }, null, null, null, null),
                new XmlMember("Encoding", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Encoding", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Encoding, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Encoding = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Samplerate", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Samplerate", "http://www.onvif.org/ver10/schema", 2, false, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Samplerate, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Samplerate = (int)v, null, null, () => { return (object)(default(int)); }, () => { return (object)(default(int)); }, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Any, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).Any = (XmlElement[])v, null, null, () => { return Array.Empty<XmlElement>(); }, null, (n) => { return new XmlElement[n]; }, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).AnyAttr, (o, v) => ((SharpOnvifCommon.Onvif.AudioAttributes)o).AnyAttr = (XmlAttribute[])v, null, null, () => { return Array.Empty<XmlAttribute>(); }, null, (n) => { return new XmlAttribute[n]; }, null, null, null),
            };
        }
    }
}
