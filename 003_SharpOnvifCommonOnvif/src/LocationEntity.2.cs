/*
 * Holds where an entity sits and how it faces, in both geographic and local terms, and converts
 * that to and from XML by hand through the IXmlWriter and IXmlReader overrides. Entity, Token,
 * Fixed, GeoSource and AutoGeo travel as attributes with no namespace. The four location and
 * orientation parts travel as child elements in the ONVIF schema namespace, in the order
 * GeoLocation, GeoOrientation, LocalLocation, LocalOrientation. Each of the two booleans pairs
 * with a Specified flag: the writer emits the boolean only when its flag is set, and the reader
 * sets the flag whenever it parses one, so a value survives a round trip only together with its
 * flag. Attributes and elements that are not recognised are reported as unhandled and are not
 * stored.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Represents a generic entity for which location is defined (e.g., ONVIF device, LiDAR sensor).
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class LocationEntity : XmlContract
    {
        
        /// <summary>
        /// Each of the four part fields holds at most one object, so if the input repeats an
        /// element, the later assignment in ReadXmlElement replaces the earlier one.
        /// </summary>
        private GeoLocation geoLocationField;
        
        private GeoOrientation geoOrientationField;
        
        private LocalLocation localLocationField;
        
        private LocalOrientation localOrientationField;
        
        private string entityField;
        
        private string tokenField;
        
        /// <summary>
        /// A plain bool cannot express absence, so fixedFieldSpecified carries that instead; the
        /// writer ignores this value while that flag is false.
        /// </summary>
        private bool fixedField;
        
        /// <summary>
        /// Set to true by ReadXmlAttribute when a Fixed attribute is parsed, and tested by
        /// WriteXmlAttributes before emitting one. Example: setting Fixed to true but leaving this
        /// false writes no Fixed attribute, so a reader of that output ends with Fixed false and
        /// FixedSpecified false.
        /// </summary>
        private bool fixedFieldSpecified;
        
        private string geoSourceField;
        
        private bool autoGeoField;
        
        /// <summary>
        /// Works the same way as the Fixed pair: this flag gates the AutoGeo attribute on write and
        /// is raised on read.
        /// </summary>
        private bool autoGeoFieldSpecified;
        
        /// <summary>
        /// Represents the geographical coordinates of the location (Coordinate System is WGS84).
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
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
        
        /// <summary>
        /// Represents the orientation or angle of the entity (e.g. directional light) in relation with the world coordinates.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=1)]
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
        
        /// <summary>
        /// Represents the location of the entity relative to its default/generic locale (e.g an ONVIF real time streaming device with a specified real world location).
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=2)]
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
        
        /// <summary>
        /// Represents the angle of the entity (e.g. camera) relative to its default/generic locale.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=3)]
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
        
        /// <summary>
        /// Represents the unique identifier of the entity for which the location is specified.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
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
        
        /// <summary>
        /// Represents the token that explicitly flags the location source as a stationary ONVIF device.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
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

        /// <summary>
        /// Indicates that the source of the location is considered permanently fixed.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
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
        /// XmlIgnore keeps this presence flag out of serialization because it is not data. Callers
        /// must set it to true alongside Fixed, or the attribute is not written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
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
        
        /// <summary>
        /// Represents where the device can draw its geographical location from. (e.g. "Internal" "External" for non-fixed devices).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType="anyURI")]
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
        
        /// <summary>
        /// Indicates that the Source of the location is considered automatic.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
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
        
        [System.Xml.Serialization.XmlIgnore()]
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
        
        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                // Returns the fixed type name that pairs with XmlTypeNamespace below; both mirror
                // the XmlType attribute on the class.
                return "LocationEntity";
            }
        }
        
        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <inheritdoc />
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Entity, Token and GeoSource have no presence flag, so they are passed to the writer
            // on every call whatever their value, including null; only the two booleans are
            // conditional.
            writer.WriteAttributeString(null, "Entity", this.entityField);
            writer.WriteAttributeString(null, "Token", this.tokenField);
            // The boolean is converted with writer.ToXml only when its flag is set; otherwise no
            // Fixed attribute appears at all, rather than one holding false.
            if ((this.fixedFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "Fixed", writer.ToXml(this.fixedField));
            }
            // GeoSource is declared anyURI but is handled as a plain string here, with no URI
            // parsing in either direction.
            writer.WriteAttributeString(null, "GeoSource", this.geoSourceField);
            if ((this.autoGeoFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "AutoGeo", writer.ToXml(this.autoGeoField));
            }
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The order follows the XmlElement Order values 0 to 3. Each call passes the element
            // name and then the schema type name, and for these four parts the two are the same.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GeoLocation", this.geoLocationField, "http://www.onvif.org/ver10/schema", "GeoLocation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GeoOrientation", this.geoOrientationField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalLocation", this.localLocationField, "http://www.onvif.org/ver10/schema", "LocalLocation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalOrientation", this.localOrientationField, "http://www.onvif.org/ver10/schema", "LocalOrientation");
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Matches on the local name first, then accepts only attributes with no namespace. A
            // namespace-qualified attribute with a known name, such as a prefixed Token, breaks
            // out of the switch and is reported unhandled by the final return false.
            switch (reader.LocalName)
            {
                case "Entity":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.entityField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Token":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.tokenField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Fixed":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        // reader.ToBoolean converts the attribute text, and the flag is raised
                        // right after so that a later write reproduces the attribute.
                        this.fixedField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GeoSource":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.geoSourceField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "AutoGeo":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        // Same parse-then-flag sequence as Fixed, so AutoGeoSpecified reads true
                        // after any AutoGeo attribute, whether its value is true or false.
                        this.autoGeoField = reader.ToBoolean(reader.AttributeValue);
                        this.autoGeoFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Returning false tells the caller this type did not consume the attribute; unlike the
            // types with an AnyAttr list, nothing is kept here.
            return false;
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Child elements must be in the ONVIF schema namespace. Each recognised one is built
            // by ReadElementObject, using a factory that supplies a fresh instance of the part
            // type.
            switch (reader.LocalName)
            {
                case "GeoLocation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.geoLocationField = reader.ReadElementObject<GeoLocation>(() => new GeoLocation());
                        return true;
                    }
                    break;
                case "GeoOrientation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.geoOrientationField = reader.ReadElementObject<GeoOrientation>(() => new GeoOrientation());
                        return true;
                    }
                    break;
                case "LocalLocation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.localLocationField = reader.ReadElementObject<LocalLocation>(() => new LocalLocation());
                        return true;
                    }
                    break;
                case "LocalOrientation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.localOrientationField = reader.ReadElementObject<LocalOrientation>(() => new LocalOrientation());
                        return true;
                    }
                    break;
            }
            // Unknown elements are not stored, so anything beyond the four parts is not carried
            // into a later write.
            return false;
        }
    }
}
