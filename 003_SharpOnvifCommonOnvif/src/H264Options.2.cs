/*
 * H264Options maps the ver10 schema H264 encoder options: a resolution list, three IntRange limits
 * and a profile list. H264Options2 extends it with BitrateRange and with capture of unknown
 * elements and attributes. The subclass chains to the base in every hook. Writing puts base
 * content before BitrateRange and Any. Reading tries BitrateRange first, then the base switch, and
 * only then the catch-all. EndXmlRead trims the base arrays before the subclass arrays.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(H264Options2))]
    public class H264Options : XmlContract {
        
        private VideoResolution[] resolutionsAvailableField;
        
        private IntRange govLengthRangeField;
        
        private IntRange frameRateRangeField;
        
        private IntRange encodingIntervalRangeField;
        
        /// <summary>
        /// Written as repeated H264ProfilesSupported elements after the three ranges, each holding
        /// one profile as EnumXml text.
        /// </summary>
        private H264Profile[] h264ProfilesSupportedField;
        
        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
        public VideoResolution[] ResolutionsAvailable {
            get {
                return this.resolutionsAvailableField;
            }
            set {
                this.resolutionsAvailableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange GovLengthRange {
            get {
                return this.govLengthRangeField;
            }
            set {
                this.govLengthRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange FrameRateRange {
            get {
                return this.frameRateRangeField;
            }
            set {
                this.frameRateRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange EncodingIntervalRange {
            get {
                return this.encodingIntervalRangeField;
            }
            set {
                this.encodingIntervalRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("H264ProfilesSupported", Order=4)]
        public H264Profile[] H264ProfilesSupported {
            get {
                return this.h264ProfilesSupportedField;
            }
            set {
                this.h264ProfilesSupportedField = value;
            }
        }

        protected override string XmlTypeName { get { return "H264Options"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// The order here is resolutions, the three ranges, then profiles. H264Options2 calls this
        /// method first and appends after it.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (resolutionsAvailableField != null)
            {
                for (int i = 0; i < resolutionsAvailableField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GovLengthRange", govLengthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            // A null profile array writes nothing. A two-entry array writes two
            // H264ProfilesSupported elements.
            if (h264ProfilesSupportedField != null)
            {
                for (int j = 0; j < h264ProfilesSupportedField.Length; j++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "H264ProfilesSupported", EnumXml.ToXml(h264ProfilesSupportedField[j]));
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "GovLengthRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        govLengthRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
                case "FrameRateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        frameRateRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
                case "EncodingIntervalRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        encodingIntervalRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
                case "H264ProfilesSupported":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each occurrence is appended, so repeated elements build up the profile
                        // array one entry at a time.
                        reader.Append(ref h264ProfilesSupportedField, EnumXml.ParseH264Profile(reader.ReadElementText()));
                        return true;
                    }
                    break;
            }
            // Returning false for unknown elements lets H264Options2 fall back to its Any capture.
            // A plain H264Options instance does not store them.
            return false;
        }

        /// <summary>
        /// Trims only the two arrays this class appends to. H264Options2 calls this before trimming
        /// its own.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref resolutionsAvailableField);
            reader.Trim(ref h264ProfilesSupportedField);
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class H264Options2 : H264Options {
        
        /// <summary>
        /// Written after all base content, even though its attribute says Order 0.
        /// </summary>
        private IntRange bitrateRangeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange BitrateRange {
            get {
                return this.bitrateRangeField;
            }
            set {
                this.bitrateRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "H264Options2"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Base attributes are written first, then the captured AnyAttr entries.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Calling the base first keeps every base element ahead of BitrateRange and the
            // extension elements.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only attributes the base declines are appended to AnyAttr. Either way, the method
            // returns true.
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // BitrateRange is checked before the base switch. The base does not know this name and
            // would return false for it anyway.
            if (reader.LocalName == "BitrateRange" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                bitrateRangeField = reader.ReadElementObject(() => new IntRange());
                return true;
            }
            // When the base handles a name, its field is filled and the element is not also copied
            // into Any.
            if (base.ReadXmlElement(reader))
            {
                return true;
            }
            // Reached only when neither this class nor the base matched, so every child element
            // ends up handled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base runs first so its arrays are finished as well, then the two catch-all
            // arrays are trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
