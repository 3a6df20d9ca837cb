/*
 * Maps an ONVIF Profile element to and from XML by hand: a name, eight nested configuration
 * objects, a token attribute, an optional fixed flag and any further attributes.
 * WriteXmlAttributes and WriteXmlContent emit the stored fields in schema order. ReadXmlAttribute
 * and ReadXmlElement fill the same fields one node at a time from an IXmlReader. Unrecognised
 * attributes are appended to anyAttrField as they arrive, and EndXmlRead passes that array to
 * reader.Trim. BuildXmlMembers describes the same members as a table of accessors, which
 * GetXmlMembers builds once and shares across all instances.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <summary>
    /// The XmlSerializer attributes mirror the hand-written overrides below. Element Order values 0
    /// to 8 match the order WriteXmlContent writes in and the order numbers in BuildXmlMembers, so
    /// any reordering has to be made in all three places.
    /// </summary>
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Profile : SharpOnvifCommon.Xml.XmlContract
    {
        private string nameField;
        
        /// <summary>
        /// Each configuration field holds a nested contract object. When ReadXmlElement meets
        /// another element of the same name, the field is replaced rather than merged, so the last
        /// occurrence wins.
        /// </summary>
        private VideoSourceConfiguration videoSourceConfigurationField;
        
        private AudioSourceConfiguration audioSourceConfigurationField;
        
        private VideoEncoderConfiguration videoEncoderConfigurationField;
        
        private AudioEncoderConfiguration audioEncoderConfigurationField;
        
        private VideoAnalyticsConfiguration videoAnalyticsConfigurationField;
        
        private PTZConfiguration pTZConfigurationField;
        
        private MetadataConfiguration metadataConfigurationField;
        
        private ProfileExtension extensionField;
        
        /// <summary>
        /// Identifier attribute, read only when the attribute has no namespace; a namespaced token
        /// is kept in anyAttrField instead.
        /// </summary>
        private string tokenField;
        
        /// <summary>
        /// Value of the fixed attribute, which is written only while fixedFieldSpecified is true.
        /// </summary>
        private bool fixedField;
        
        private bool fixedFieldSpecified;

        [XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public VideoSourceConfiguration VideoSourceConfiguration {
            get {
                return this.videoSourceConfigurationField;
            }
            set {
                this.videoSourceConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public AudioSourceConfiguration AudioSourceConfiguration {
            get {
                return this.audioSourceConfigurationField;
            }
            set {
                this.audioSourceConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public VideoEncoderConfiguration VideoEncoderConfiguration {
            get {
                return this.videoEncoderConfigurationField;
            }
            set {
                this.videoEncoderConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public AudioEncoderConfiguration AudioEncoderConfiguration {
            get {
                return this.audioEncoderConfigurationField;
            }
            set {
                this.audioEncoderConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration {
            get {
                return this.videoAnalyticsConfigurationField;
            }
            set {
                this.videoAnalyticsConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public PTZConfiguration PTZConfiguration {
            get {
                return this.pTZConfigurationField;
            }
            set {
                this.pTZConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public MetadataConfiguration MetadataConfiguration {
            get {
                return this.metadataConfigurationField;
            }
            set {
                this.metadataConfigurationField = value;
            }
        }
        
        [XmlElementAttribute(Order=8)]
        public ProfileExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        /// <summary>
        /// Verbatim identifier because fixed is a C# keyword; the XML attribute is still named
        /// fixed.
        /// </summary>
        [XmlAttributeAttribute()]
        public bool @fixed {
            get {
                return this.fixedField;
            }
            set {
                this.fixedField = value;
            }
        }
        
        /// <summary>
        /// Follows the XmlSerializer xxxSpecified pattern: it is excluded from the XML itself and
        /// only decides whether fixed is emitted.
        /// </summary>
        [XmlIgnoreAttribute()]
        public bool fixedSpecified {
            get {
                return this.fixedFieldSpecified;
            }
            set {
                this.fixedFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Holds attributes other than token and fixed in no namespace, so WriteXmlAttributes can
        /// write them back.
        /// </summary>
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by all Profile instances, filled lazily by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName { get { return "Profile"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes token, then fixed if flagged as specified, then every collected extra attribute,
        /// in that order.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // token has no specified flag, so it is passed to the writer even when it was never
            // set.
            writer.WriteAttributeString(null, "token", this.tokenField);
            if (this.fixedFieldSpecified) {
                // The bool is formatted through writer.ToXml rather than ToString.
                writer.WriteAttributeString(null, "fixed", writer.ToXml(this.fixedField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits Name, then the eight child elements in schema order. Each WriteElement call passes
        /// the element's namespace and name, followed by the schema type's namespace and name.
        /// These differ only for Extension, whose type is ProfileExtension.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoSourceConfiguration", this.videoSourceConfigurationField, "http://www.onvif.org/ver10/schema", "VideoSourceConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioSourceConfiguration", this.audioSourceConfigurationField, "http://www.onvif.org/ver10/schema", "AudioSourceConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoEncoderConfiguration", this.videoEncoderConfigurationField, "http://www.onvif.org/ver10/schema", "VideoEncoderConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration", this.audioEncoderConfigurationField, "http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration", this.videoAnalyticsConfigurationField, "http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZConfiguration", this.pTZConfigurationField, "http://www.onvif.org/ver10/schema", "PTZConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataConfiguration", this.metadataConfigurationField, "http://www.onvif.org/ver10/schema", "MetadataConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ProfileExtension");
        }

        /// <summary>
        /// Handles the attribute at the reader's current position. token and fixed are claimed only
        /// when they have no namespace. A namespaced token or fixed, or any other name, breaks out
        /// of the switch and is appended to anyAttrField. Every path returns true, so no attribute
        /// is left unclaimed.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "token": {
                    // A null and an empty namespace both count as no namespace here.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.tokenField = reader.AttributeValue;
                        return true;
                    }
                    break;
                }
                case "fixed": {
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // The text is converted with reader.ToBoolean, and the specified flag is
                        // raised so the value is written again on output.
                        this.fixedField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedFieldSpecified = true;
                        return true;
                    }
                    break;
                }
            }
            // Reached for unknown names and for token or fixed carrying a namespace.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Handles one child element, matched first on local name and then on the ONVIF schema
        /// namespace. A known name in another namespace, or an unknown name, returns false. Unlike
        /// the attribute path, there is no catch-all array for elements here. A repeated element
        /// overwrites its field.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "Name": {
                    // The namespace is checked after the name match, so a Name element from
                    // another namespace returns false instead of being stored.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.nameField = reader.ReadElementText();
                    return true;
                }
                case "VideoSourceConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    // The lambda gives the reader a way to create a VideoSourceConfiguration for
                    // this element; the same pattern repeats for each nested configuration below.
                    this.videoSourceConfigurationField = reader.ReadElementObject(() => new VideoSourceConfiguration());
                    return true;
                }
                case "AudioSourceConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.audioSourceConfigurationField = reader.ReadElementObject(() => new AudioSourceConfiguration());
                    return true;
                }
                case "VideoEncoderConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.videoEncoderConfigurationField = reader.ReadElementObject(() => new VideoEncoderConfiguration());
                    return true;
                }
                case "AudioEncoderConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.audioEncoderConfigurationField = reader.ReadElementObject(() => new AudioEncoderConfiguration());
                    return true;
                }
                case "VideoAnalyticsConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.videoAnalyticsConfigurationField = reader.ReadElementObject(() => new VideoAnalyticsConfiguration());
                    return true;
                }
                case "PTZConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.pTZConfigurationField = reader.ReadElementObject(() => new PTZConfiguration());
                    return true;
                }
                case "MetadataConfiguration": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    this.metadataConfigurationField = reader.ReadElementObject(() => new MetadataConfiguration());
                    return true;
                }
                case "Extension": {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                    // Extension is read as ProfileExtension, matching the type name written for it
                    // in WriteXmlContent.
                    this.extensionField = reader.ReadElementObject(() => new ProfileExtension());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the attribute array built up by repeated Append calls to reader.Trim. Only
        /// anyAttrField is handled, because Profile has no catch-all element array.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized builds the table on first use. If threads race,
        /// BuildXmlMembers may run more than once, but only one array is stored and returned to
        /// every caller.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Instance access to the same shared table.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a new Profile with every field at its default value.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new Profile();
        }

        /// <summary>
        /// Builds one descriptor per member: the nine elements with order numbers 0 to 8 in the
        /// ONVIF schema namespace, then token and fixed as attributes with no namespace and order
        /// 0, then AnyAttr. The fixed entry is the only one wired to the fixedSpecified getter and
        /// setter. The AnyAttr entry also carries a factory that creates an attribute array of
        /// length n. Every getter and setter casts its object argument to Profile, so the table
        /// works only with Profile instances.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Name", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, false, o => ((Profile)o).Name, (o, v) => ((Profile)o).Name = (string)v, null, null),
                new SharpOnvifCommon.Xml.XmlMember("VideoSourceConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoSourceConfiguration), typeof(VideoSourceConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "VideoSourceConfiguration", "http://www.onvif.org/ver10/schema", 1, true, o => ((Profile)o).VideoSourceConfiguration, (o, v) => ((Profile)o).VideoSourceConfiguration = (VideoSourceConfiguration)v, null, null, () => new VideoSourceConfiguration(), () => new VideoSourceConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("AudioSourceConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AudioSourceConfiguration), typeof(AudioSourceConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AudioSourceConfiguration", "http://www.onvif.org/ver10/schema", 2, true, o => ((Profile)o).AudioSourceConfiguration, (o, v) => ((Profile)o).AudioSourceConfiguration = (AudioSourceConfiguration)v, null, null, () => new AudioSourceConfiguration(), () => new AudioSourceConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("VideoEncoderConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoEncoderConfiguration), typeof(VideoEncoderConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "VideoEncoderConfiguration", "http://www.onvif.org/ver10/schema", 3, true, o => ((Profile)o).VideoEncoderConfiguration, (o, v) => ((Profile)o).VideoEncoderConfiguration = (VideoEncoderConfiguration)v, null, null, () => new VideoEncoderConfiguration(), () => new VideoEncoderConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("AudioEncoderConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AudioEncoderConfiguration), typeof(AudioEncoderConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AudioEncoderConfiguration", "http://www.onvif.org/ver10/schema", 4, true, o => ((Profile)o).AudioEncoderConfiguration, (o, v) => ((Profile)o).AudioEncoderConfiguration = (AudioEncoderConfiguration)v, null, null, () => new AudioEncoderConfiguration(), () => new AudioEncoderConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("VideoAnalyticsConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoAnalyticsConfiguration), typeof(VideoAnalyticsConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "VideoAnalyticsConfiguration", "http://www.onvif.org/ver10/schema", 5, true, o => ((Profile)o).VideoAnalyticsConfiguration, (o, v) => ((Profile)o).VideoAnalyticsConfiguration = (VideoAnalyticsConfiguration)v, null, null, () => new VideoAnalyticsConfiguration(), () => new VideoAnalyticsConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("PTZConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZConfiguration), typeof(PTZConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "PTZConfiguration", "http://www.onvif.org/ver10/schema", 6, true, o => ((Profile)o).PTZConfiguration, (o, v) => ((Profile)o).PTZConfiguration = (PTZConfiguration)v, null, null, () => new PTZConfiguration(), () => new PTZConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("MetadataConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MetadataConfiguration), typeof(MetadataConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "MetadataConfiguration", "http://www.onvif.org/ver10/schema", 7, true, o => ((Profile)o).MetadataConfiguration, (o, v) => ((Profile)o).MetadataConfiguration = (MetadataConfiguration)v, null, null, () => new MetadataConfiguration(), () => new MetadataConfiguration()),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ProfileExtension), typeof(ProfileExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 8, true, o => ((Profile)o).Extension, (o, v) => ((Profile)o).Extension = (ProfileExtension)v, null, null, () => new ProfileExtension(), () => new ProfileExtension()),
                new SharpOnvifCommon.Xml.XmlMember("token", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "token", null, 0, false, o => ((Profile)o).token, (o, v) => ((Profile)o).token = (string)v, null, null),
                new SharpOnvifCommon.Xml.XmlMember("fixed", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "fixed", null, 0, true, o => ((Profile)o).@fixed, (o, v) => ((Profile)o).@fixed = (bool)v, o => ((Profile)o).fixedSpecified, (o, v) => ((Profile)o).fixedSpecified = v, () => false, () => false),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Profile)o).AnyAttr, (o, v) => ((Profile)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
