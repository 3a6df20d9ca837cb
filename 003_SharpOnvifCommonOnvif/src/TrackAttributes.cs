/*
 * Maps the ONVIF schema type TrackAttributes to and from XML through hand-written XmlContract
 * hooks. Writing emits the collected extra attributes, then up to five child elements in a fixed
 * order. Reading dispatches each child element by local name and namespace into the matching
 * backing field, and puts every attribute into the AnyAttr array, which EndXmlRead passes to
 * reader.Trim. A static table of XmlMember descriptors, built lazily and shared by all instances,
 * exposes the same members with typed getters, setters and factories for code that works over any
 * contract.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;


namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public  class TrackAttributes : XmlContract
    {
        /// <summary>
        /// The XML hooks below read and assign these backing fields directly and do not go through
        /// the property setters.
        /// </summary>
        private TrackInformation trackInformationField;
        private VideoAttributes videoAttributesField;
        private AudioAttributes audioAttributesField;
        private MetadataAttributes metadataAttributesField;
        private TrackAttributesExtension extensionField;
        /// <summary>
        /// Collects every XML attribute on the element, since ReadXmlAttribute accepts all of them.
        /// It is null on a new instance because there is no initializer.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared by all instances of this type; it stays null until GetXmlMembers
        /// first runs.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TrackInformation TrackInformation {
            get {
                return this.trackInformationField;
            }
            set {
                this.trackInformationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VideoAttributes VideoAttributes {
            get {
                return this.videoAttributesField;
            }
            set {
                this.videoAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AudioAttributes AudioAttributes {
            get {
                return this.audioAttributesField;
            }
            set {
                this.audioAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MetadataAttributes MetadataAttributes {
            get {
                return this.metadataAttributesField;
            }
            set {
                this.metadataAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TrackAttributesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        /// <summary>
        /// Reports the schema type name to the XmlContract base. This is the type name, which can
        /// differ from the element name a parent writes it under.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "TrackAttributes";
            }
        }
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        /// <summary>
        /// Passes the whole collected attribute array to the writer, with no filtering here.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// The order of these calls fixes the element order and matches Order 0 to 4 on the
        /// properties. The first two arguments name the element and the last two name the schema
        /// type. For example, Extension is written as element "Extension" with type
        /// "TrackAttributesExtension".
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TrackInformation", this.trackInformationField, "http://www.onvif.org/ver10/schema", "TrackInformation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAttributes", this.videoAttributesField, "http://www.onvif.org/ver10/schema", "VideoAttributes");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioAttributes", this.audioAttributesField, "http://www.onvif.org/ver10/schema", "AudioAttributes");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataAttributes", this.metadataAttributesField, "http://www.onvif.org/ver10/schema", "MetadataAttributes");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "TrackAttributesExtension");
        }
        /// <summary>
        /// Claims every attribute and rejects none. Each one is read as a raw XmlAttribute and
        /// appended; the field is passed by ref so that Append can replace the array itself.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Each known name is accepted only in the ONVIF schema namespace. A namespace mismatch
        /// breaks out of the switch to the final return false, as any unknown name does, so that
        /// element is not stored here. Example: VideoAttributes in the schema namespace fills
        /// videoAttributesField, while VideoAttributes in another namespace returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "TrackInformation":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Plain assignment means a repeated TrackInformation element overwrites the
                    // earlier one, so the last one read wins; the same holds for the other four
                    // cases.
                    this.trackInformationField = reader.ReadElementObject(() => new TrackInformation());
                    return true;
                case "VideoAttributes":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.videoAttributesField = reader.ReadElementObject(() => new VideoAttributes());
                    return true;
                case "AudioAttributes":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.audioAttributesField = reader.ReadElementObject(() => new AudioAttributes());
                    return true;
                case "MetadataAttributes":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.metadataAttributesField = reader.ReadElementObject(() => new MetadataAttributes());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject(() => new TrackAttributesExtension());
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Only the attribute array gets a final reader.Trim. The element fields need no last step
        /// because each one is assigned whole.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// The fast path returns the cached table without any locking. On first use,
        /// LazyInitializer.EnsureInitialized stores the result of BuildXmlMembers. If threads race,
        /// each may build a table, but only one is kept and every caller gets that one.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a new empty TrackAttributes, so code holding only an XmlContract can create
        /// another instance of the same concrete type.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new TrackAttributes();
        }
        /// <summary>
        /// Builds one descriptor per property, in the same sequence as WriteXmlContent. The getter
        /// and setter lambdas cast owner to TrackAttributes, so passing another contract type
        /// throws InvalidCastException. The element members carry orders 0 to 4 and the schema
        /// namespace. The AnyAttr member has an empty name and a null namespace, and supplies
        /// factories for an empty array and for an array of a given length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("TrackInformation", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.TrackInformation), typeof(SharpOnvifCommon.Onvif.TrackInformation), XmlValueKind.Contract, false, "TrackInformation", "http://www.onvif.org/ver10/schema", 0, false,
                    owner => ((TrackAttributes)owner).TrackInformation,
                    (owner, value) => ((TrackAttributes)owner).TrackInformation = (SharpOnvifCommon.Onvif.TrackInformation)value!,
                    null,
                    null,
                    () => new TrackInformation(),
                    () => new SharpOnvifCommon.Onvif.TrackInformation()),
                new XmlMember("VideoAttributes", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.VideoAttributes), typeof(SharpOnvifCommon.Onvif.VideoAttributes), XmlValueKind.Contract, false, "VideoAttributes", "http://www.onvif.org/ver10/schema", 1, true,
                    owner => ((TrackAttributes)owner).VideoAttributes,
                    (owner, value) => ((TrackAttributes)owner).VideoAttributes = (SharpOnvifCommon.Onvif.VideoAttributes)value!,
                    null,
                    null,
                    () => new VideoAttributes(),
                    () => new SharpOnvifCommon.Onvif.VideoAttributes()),
                new XmlMember("AudioAttributes", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.AudioAttributes), typeof(SharpOnvifCommon.Onvif.AudioAttributes), XmlValueKind.Contract, false, "AudioAttributes", "http://www.onvif.org/ver10/schema", 2, true,
                    owner => ((TrackAttributes)owner).AudioAttributes,
                    (owner, value) => ((TrackAttributes)owner).AudioAttributes = (SharpOnvifCommon.Onvif.AudioAttributes)value!,
                    null,
                    null,
                    () => new AudioAttributes(),
                    () => new SharpOnvifCommon.Onvif.AudioAttributes()),
                new XmlMember("MetadataAttributes", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.MetadataAttributes), typeof(SharpOnvifCommon.Onvif.MetadataAttributes), XmlValueKind.Contract, false, "MetadataAttributes", "http://www.onvif.org/ver10/schema", 3, true,
                    owner => ((TrackAttributes)owner).MetadataAttributes,
                    (owner, value) => ((TrackAttributes)owner).MetadataAttributes = (SharpOnvifCommon.Onvif.MetadataAttributes)value!,
                    null,
                    null,
                    () => new MetadataAttributes(),
                    () => new SharpOnvifCommon.Onvif.MetadataAttributes()),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.TrackAttributesExtension), typeof(SharpOnvifCommon.Onvif.TrackAttributesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                    owner => ((TrackAttributes)owner).Extension,
                    (owner, value) => ((TrackAttributes)owner).Extension = (SharpOnvifCommon.Onvif.TrackAttributesExtension)value!,
                    null,
                    null,
                    () => new TrackAttributesExtension(),
                    () => new SharpOnvifCommon.Onvif.TrackAttributesExtension()),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, string.Empty, null, 0, true,
                    owner => ((TrackAttributes)owner).AnyAttr,
                    (owner, value) => ((TrackAttributes)owner).AnyAttr = (System.Xml.XmlAttribute[])value!,
                    null,
                    null,
                    () => Array.Empty<System.Xml.XmlAttribute>(),
                    null,
                    n => new System.Xml.XmlAttribute[n],
                    null,
                    null),
            };
        }
    }
}
