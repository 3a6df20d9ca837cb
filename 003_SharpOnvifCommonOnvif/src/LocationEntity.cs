/*
 * Models one ONVIF LocationEntity: four optional nested contracts for geographic and local
 * position and orientation, written as child elements, plus five attributes. WriteXmlContent emits
 * the children in the schema order GeoLocation, GeoOrientation, LocalLocation, LocalOrientation.
 * WriteXmlAttributes emits the string attributes directly, while Fixed and AutoGeo appear only
 * when their Specified flags are set. On read, attributes must have no namespace and elements must
 * be in the ONVIF schema namespace; otherwise the read methods return false, because this type has
 * no catch-all storage. A lazily built static member table describes the same properties for
 * descriptor-based processing.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class LocationEntity : XmlContract
    {
        /// <summary>
        /// Null until assigned or read; a later GeoLocation element in the same input replaces an
        /// earlier one.
        /// </summary>
        private GeoLocation geoLocationField;
        private GeoOrientation geoOrientationField;
        private LocalLocation localLocationField;
        /// <summary>
        /// Filled by ReadXmlElement, which hands the element to reader.ReadElementObject together
        /// with a factory for a new LocalOrientation.
        /// </summary>
        private LocalOrientation localOrientationField;
        /// <summary>
        /// Read and written as the Entity attribute with no conversion in either direction.
        /// </summary>
        private string entityField;
        private string tokenField;
        private bool fixedField;
        /// <summary>
        /// A bool cannot show absence, so this flag decides whether Fixed is written. With Fixed
        /// false and the flag false nothing is written; with the flag true, the false value is
        /// written.
        /// </summary>
        private bool fixedFieldSpecified;
        /// <summary>
        /// Declared with DataType anyURI for XmlSerializer, but the overrides below read and write
        /// it as a plain string with no conversion.
        /// </summary>
        private string geoSourceField;
        private bool autoGeoField;
        /// <summary>
        /// Decides whether AutoGeo is written, just as fixedFieldSpecified does for Fixed.
        /// </summary>
        private bool autoGeoFieldSpecified;
        /// <summary>
        /// Member table shared by all instances, built on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GeoLocation GeoLocation
        {
            get
            {
                return this.geoLocationField;
            }
            set
            {
                this.geoLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GeoOrientation GeoOrientation
        {
            get
            {
                return this.geoOrientationField;
            }
            set
            {
                this.geoOrientationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public LocalLocation LocalLocation
        {
            get
            {
                return this.localLocationField;
            }
            set
            {
                this.localLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public LocalOrientation LocalOrientation
        {
            get
            {
                return this.localOrientationField;
            }
            set
            {
                this.localOrientationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Entity
        {
            get
            {
                return this.entityField;
            }
            set
            {
                this.entityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Fixed
        {
            get
            {
                return this.fixedField;
            }
            set
            {
                this.fixedField = value;
            }
        }
        
        /// <summary>
        /// Set by ReadXmlAttribute when Fixed is parsed; code that sets Fixed directly must also
        /// set this for the value to be written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedSpecified
        {
            get
            {
                return this.fixedFieldSpecified;
            }
            set
            {
                this.fixedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string GeoSource
        {
            get
            {
                return this.geoSourceField;
            }
            set
            {
                this.geoSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AutoGeo
        {
            get
            {
                return this.autoGeoField;
            }
            set
            {
                this.autoGeoField = value;
            }
        }
        
        /// <summary>
        /// Set by ReadXmlAttribute when AutoGeo is parsed; AutoGeo is written only while this is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGeoSpecified
        {
            get
            {
                return this.autoGeoFieldSpecified;
            }
            set
            {
                this.autoGeoFieldSpecified = value;
            }
        }
        protected override string XmlTypeName
        {
            get
            {
                return "LocationEntity";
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
        /// Entity, Token and GeoSource are passed to the writer with no check, whereas Fixed and
        /// AutoGeo are guarded by their flags. For example, Token = "t1", Fixed = true and
        /// FixedSpecified = false yields a Token attribute but no Fixed attribute.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "Entity", this.entityField);
            writer.WriteAttributeString(null, "Token", this.tokenField);
            if (fixedFieldSpecified) {
                writer.WriteAttributeString(null, "Fixed", writer.ToXml(this.fixedField));
            }
            writer.WriteAttributeString(null, "GeoSource", this.geoSourceField);
            if (autoGeoFieldSpecified) {
                writer.WriteAttributeString(null, "AutoGeo", writer.ToXml(this.autoGeoField));
            }
        }
        
        /// <summary>
        /// Children are written in the order given by the Order values 0 to 3 on the properties,
        /// which matches the index on each element entry in BuildXmlMembers; reordering these calls
        /// would break that correspondence.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GeoLocation", this.geoLocationField, "http://www.onvif.org/ver10/schema", "GeoLocation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GeoOrientation", this.geoOrientationField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalLocation", this.localLocationField, "http://www.onvif.org/ver10/schema", "LocalLocation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalOrientation", this.localOrientationField, "http://www.onvif.org/ver10/schema", "LocalOrientation");
        }
        
        /// <summary>
        /// Returns true only for the five known names without a namespace. A false return leaves
        /// the attribute to the calling code, whereas LocalOrientation keeps unknown attributes
        /// itself.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "Entity":
                    // An attribute with one of these names but with a namespace is not matched and
                    // falls through to the final return false.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.entityField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Token":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.tokenField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Fixed":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // The text is converted through the reader's ToBoolean, and the flag is
                        // then set so that the read value is written back out.
                        this.fixedField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GeoSource":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // No anyURI validation happens here; the attribute text is stored as is.
                        this.geoSourceField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "AutoGeo":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.autoGeoField = reader.ToBoolean(reader.AttributeValue);
                        this.autoGeoFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Element names match only when the namespace equals the ONVIF schema URI exactly. Any
        /// other child, or a known name in another namespace, returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "GeoLocation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ReadElementObject receives a factory for the empty instance it fills. A
                        // second GeoLocation element replaces the first rather than merging with
                        // it.
                        this.geoLocationField = reader.ReadElementObject<GeoLocation>(() => new GeoLocation());
                        return true;
                    }
                    break;
                case "GeoOrientation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.geoOrientationField = reader.ReadElementObject<GeoOrientation>(() => new GeoOrientation());
                        return true;
                    }
                    break;
                case "LocalLocation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.localLocationField = reader.ReadElementObject<LocalLocation>(() => new LocalLocation());
                        return true;
                    }
                    break;
                case "LocalOrientation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Follows the same pattern for LocalOrientation, whose own ReadXmlElement
                        // keeps all of its children as raw XML.
                        this.localOrientationField = reader.ReadElementObject<LocalOrientation>(() => new LocalOrientation());
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// LazyInitializer.EnsureInitialized builds the table only while the field is null. A race
        /// may run BuildXmlMembers more than once, but all callers receive the one stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers { get => GetXmlMembers(); }
        /// <summary>
        /// Returns a new instance with all four children null, all strings null and both flags
        /// false.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new LocationEntity();
        
        /// <summary>
        /// Produces nine entries: the four elements first, with indexes 0 to 3 and the schema
        /// namespace, then the five attributes with index 0 and no namespace. Element entries carry
        /// two factories, each creating a new nested contract. Fixed and AutoGeo carry lambdas for
        /// their Specified flags and factories returning false. The three string attributes have
        /// neither flag lambdas nor factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // Every getter and setter lambda casts its object to LocationEntity and each value to
            // the property's type, so they accept only LocationEntity instances and values of the
            // matching type.
            return new XmlMember[] {new SharpOnvifCommon.Xml.XmlMember(
                        "GeoLocation",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(GeoLocation),
                        typeof(GeoLocation),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "GeoLocation",
                        @"http://www.onvif.org/ver10/schema",
                        0,
                        true,
                        o => ((LocationEntity)o).GeoLocation,
                        (o, v) => ((LocationEntity)o).GeoLocation = (SharpOnvifCommon.Onvif.GeoLocation)v,
                        null,
                        null,
                        () => new SharpOnvifCommon.Onvif.GeoLocation(),
                        () => new SharpOnvifCommon.Onvif.GeoLocation(),
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "GeoOrientation",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(GeoOrientation),
                        typeof(GeoOrientation),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "GeoOrientation",
                        @"http://www.onvif.org/ver10/schema",
                        1,
                        true,
                        o => ((LocationEntity)o).GeoOrientation,
                        (o, v) => ((LocationEntity)o).GeoOrientation = (SharpOnvifCommon.Onvif.GeoOrientation)v,
                        null,
                        null,
                        () => new SharpOnvifCommon.Onvif.GeoOrientation(),
                        () => new SharpOnvifCommon.Onvif.GeoOrientation(),
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "LocalLocation",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(LocalLocation),
                        typeof(LocalLocation),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "LocalLocation",
                        @"http://www.onvif.org/ver10/schema",
                        2,
                        true,
                        o => ((LocationEntity)o).LocalLocation,
                        (o, v) => ((LocationEntity)o).LocalLocation = (SharpOnvifCommon.Onvif.LocalLocation)v,
                        null,
                        null,
                        () => new SharpOnvifCommon.Onvif.LocalLocation(),
                        () => new SharpOnvifCommon.Onvif.LocalLocation(),
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "LocalOrientation",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(LocalOrientation),
                        typeof(LocalOrientation),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "LocalOrientation",
                        @"http://www.onvif.org/ver10/schema",
                        3,
                        true,
                        o => ((LocationEntity)o).LocalOrientation,
                        (o, v) => ((LocationEntity)o).LocalOrientation = (SharpOnvifCommon.Onvif.LocalOrientation)v,
                        null,
                        null,
                        () => new SharpOnvifCommon.Onvif.LocalOrientation(),
                        () => new SharpOnvifCommon.Onvif.LocalOrientation(),
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "Entity",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(string),
                        typeof(string),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "Entity",
                        null,
                        0,
                        true,
                        o => ((LocationEntity)o).Entity,
                        (o, v) => ((LocationEntity)o).Entity = (string)v,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "Token",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(string),
                        typeof(string),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "Token",
                        null,
                        0,
                        true,
                        o => ((LocationEntity)o).Token,
                        (o, v) => ((LocationEntity)o).Token = (string)v,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "Fixed",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(bool),
                        typeof(bool),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "Fixed",
                        null,
                        0,
                        true,
                        o => ((LocationEntity)o).Fixed,
                        (o, v) => ((LocationEntity)o).Fixed = (bool)v,
                        o => ((LocationEntity)o).FixedSpecified,
                        (o, v) => ((LocationEntity)o).FixedSpecified = v,
                        () => false,
                        () => false,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "GeoSource",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(string),
                        typeof(string),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "GeoSource",
                        null,
                        0,
                        true,
                        o => ((LocationEntity)o).GeoSource,
                        (o, v) => ((LocationEntity)o).GeoSource = (string)v,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "AutoGeo",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(bool),
                        typeof(bool),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "AutoGeo",
                        null,
                        0,
                        true,
                        o => ((LocationEntity)o).AutoGeo,
                        (o, v) => ((LocationEntity)o).AutoGeo = (bool)v,
                        o => ((LocationEntity)o).AutoGeoSpecified,
                        (o, v) => ((LocationEntity)o).AutoGeoSpecified = v,
                        () => false,
                        () => false,
                        null,
                        null,
                        null,
                        null)};
        }
    }
}
