/*
 * Maps the ONVIF TrackConfiguration type to and from XML: a track-type enum, a description string,
 * and open-ended extra elements and attributes. Writing emits the attributes, then TrackType as
 * enum text, then Description, then the extra elements. Reading parses the two known children,
 * appends every other child element to Any and appends every attribute to AnyAttr. EndXmlRead
 * passes both arrays to reader.Trim, and a lazily built, shared XmlMember table describes the four
 * members.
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
    public  class TrackConfiguration : XmlContract
    {
        /// <summary>
        /// A value type, so it starts at the enum's default value. WriteXmlContent passes it to the
        /// writer even when it was never set or read.
        /// </summary>
        private TrackType trackTypeField;
        private string descriptionField;
        /// <summary>
        /// These hold every unmatched child element and every attribute respectively; both are null
        /// on a new instance.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[]? s_xmlMembers;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TrackType TrackType {
            get {
                return this.trackTypeField;
            }
            set {
                this.trackTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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
        protected override string XmlTypeName
        {
            get
            {
                return "TrackConfiguration";
            }
        }
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Element order is TrackType, Description, then the extras, matching Order 0 to 2. The
        /// enum is turned into its XML text by EnumXml.ToXml before writing.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackType", EnumXml.ToXml(this.trackTypeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Unlike TrackAttributes, this never returns false. A known name in the wrong namespace
        /// breaks out of the switch and falls through to the catch-all, as any unknown element
        /// does. Example: a Description element in another namespace ends up in anyField, not in
        /// descriptionField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "TrackType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The text is converted by EnumXml.ParseTrackType, and a repeated TrackType
                    // element overwrites the earlier value.
                    this.trackTypeField = EnumXml.ParseTrackType(reader.ReadElementText());
                    return true;
                case "Description":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.descriptionField = reader.ReadElementText();
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Both arrays are passed to Trim once reading is done; the two scalar fields need nothing
        /// more.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance()
        {
            return new TrackConfiguration();
        }
        /// <summary>
        /// Descriptors follow the write order. The TrackType setter unboxes value, so it must be a
        /// boxed TrackType; a null there throws NullReferenceException. TrackType is the only
        /// member with the Enum value kind, a values callback from EnumXml.ValuesOfTrackType, and
        /// TrackType.Video in both default factories. Description leaves every optional callback
        /// null. AnyAttr carries order 0, the same as TrackType, with an empty name and a null
        /// namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("TrackType", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.TrackType), typeof(SharpOnvifCommon.Onvif.TrackType), XmlValueKind.Enum, false, "TrackType", "http://www.onvif.org/ver10/schema", 0, false,
                    owner => ((TrackConfiguration)owner).TrackType,
                    (owner, value) => ((TrackConfiguration)owner).TrackType = (SharpOnvifCommon.Onvif.TrackType)value!,
                    null,
                    null,
                    () => TrackType.Video,
                    () => TrackType.Video,
                    null,
                    () => EnumXml.ValuesOfTrackType(),
                    null,
                    null),
                new XmlMember("Description", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Description", "http://www.onvif.org/ver10/schema", 1, false,
                    owner => ((TrackConfiguration)owner).Description,
                    (owner, value) => ((TrackConfiguration)owner).Description = (string?)value!,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, string.Empty, null, 2, false,
                    owner => ((TrackConfiguration)owner).Any,
                    (owner, value) => ((TrackConfiguration)owner).Any = (System.Xml.XmlElement[])value!,
                    null,
                    null,
                    () => Array.Empty<System.Xml.XmlElement>(),
                    null,
                    n => new System.Xml.XmlElement[n],
                    null,
                    null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, string.Empty, null, 0, true,
                    owner => ((TrackConfiguration)owner).AnyAttr,
                    (owner, value) => ((TrackConfiguration)owner).AnyAttr = (System.Xml.XmlAttribute[])value!,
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
