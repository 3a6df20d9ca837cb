/*
 * Groups the track attributes of one recording over a time span, and converts them to and from XML
 * through the reader and writer overrides. RecordingToken, the repeated TrackAttributes, From and
 * Until are child elements in the ONVIF schema namespace. Any other child element lands in Any and
 * every attribute lands in AnyAttr, so reading never reports anything unhandled. Repeated elements
 * accumulate through reader.Append into arrays, which EndXmlRead passes to reader.Trim once
 * reading ends.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Indicates matadata track type.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaAttributes : XmlContract
    {
        
        private string recordingTokenField;
        
        /// <summary>
        /// Grows by one entry per TrackAttributes element, in document order. It is null until the
        /// first one is read, and the writer skips its loop while it is null.
        /// </summary>
        private TrackAttributes[] trackAttributesField;
        
        /// <summary>
        /// From and Until are DateTime values with no presence flag, so both are always written,
        /// using the DateTime default when they were never set.
        /// </summary>
        private System.DateTime fromField;
        
        private System.DateTime untilField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Indicates recording token for selcted search criteria.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
        public string RecordingToken
        {
            get
            {
                return this.recordingTokenField;
            }
            set
            {
                this.recordingTokenField = value;
            }
        }
        
        /// <summary>
        /// Indicates the corresponding TrackAttributes
        /// </summary>
        [System.Xml.Serialization.XmlElement("TrackAttributes", Order=1)]
        public TrackAttributes[] TrackAttributes
        {
            get
            {
                return this.trackAttributesField;
            }
            set
            {
                this.trackAttributesField = value;
            }
        }
        
        /// <summary>
        /// Indicates the date/time of thrack attributes start.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=2)]
        public System.DateTime From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }
        
        /// <summary>
        /// Indicates the date/time of thrack attributes end
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=3)]
        public System.DateTime Until
        {
            get
            {
                return this.untilField;
            }
            set
            {
                this.untilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElement(Order=4)]
        public System.Xml.XmlElement[] Any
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
        
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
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
        
        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "MediaAttributes";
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
            // The type defines no attributes of its own, so only the captured unknown attributes
            // are written.
            writer.WriteAnyAttributes( this.anyAttrField);
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The output order is fixed: RecordingToken, every TrackAttributes entry, From, Until,
            // then unknown elements. Example: an unknown element that came before RecordingToken
            // on input is read into anyField and is therefore written after Until.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            if ((this.trackAttributesField != null))
            {
                for (int index = 0; index < this.trackAttributesField.Length; index = (index + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "TrackAttributes", this.trackAttributesField[index], "http://www.onvif.org/ver10/schema", "TrackAttributes");
                }
            }
            // writer.ToXml turns each DateTime into element text, and reading reverses this with
            // reader.ToDateTime.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "From", writer.ToXml(this.fromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Until", writer.ToXml(this.untilField));
            writer.WriteAny( this.anyField);
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No constraint was specified by the WSDL.
            // Allowing this attribute here for maximum interoperability.
            // Registering it into the unknown attribute list.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            // Every attribute is kept as unknown, since the type declares none.
            return true;
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "RecordingToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.recordingTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "TrackAttributes":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Appends rather than assigns, so three TrackAttributes elements yield a
                        // three-entry array in input order.
                        reader.Append(ref this.trackAttributesField, reader.ReadElementObject<TrackAttributes>(() => new TrackAttributes()));
                        return true;
                    }
                    break;
                case "From":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.fromField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Until":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.untilField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Reached for unrecognised names and for known names in another namespace; the element
            // is captured whole and true is returned.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <inheritdoc />
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims all three accumulated arrays after reading.
            reader.Trim(ref this.trackAttributesField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
