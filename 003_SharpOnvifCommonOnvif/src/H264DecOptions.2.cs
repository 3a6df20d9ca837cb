/*
 * H264DecOptions maps the ver10 schema H264DecOptions element: a list of resolutions, a list of
 * H.264 profiles, two IntRange limits, and any extension content. On write, each list entry
 * becomes its own element with the list's name, followed by the two ranges and the captured extra
 * elements. On read, each repeated element is appended to its array one at a time, single elements
 * overwrite their field, and anything else is kept in Any. EndXmlRead trims all four arrays after
 * reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class H264DecOptions : XmlContract {
        
        /// <summary>
        /// Serialized as repeated ResolutionsAvailable elements with no wrapper, one per array
        /// entry.
        /// </summary>
        private VideoResolution[] resolutionsAvailableField;
        
        /// <summary>
        /// Repeated SupportedH264Profiles elements, each holding one profile as EnumXml text.
        /// </summary>
        private H264Profile[] supportedH264ProfilesField;
        
        private IntRange supportedInputBitrateField;
        
        private IntRange supportedFrameRateField;
        
        private System.Xml.XmlElement[] anyField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
        public VideoResolution[] ResolutionsAvailable {
            get {
                return this.resolutionsAvailableField;
            }
            set {
                this.resolutionsAvailableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupportedH264Profiles", Order=1)]
        public H264Profile[] SupportedH264Profiles {
            get {
                return this.supportedH264ProfilesField;
            }
            set {
                this.supportedH264ProfilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange SupportedInputBitrate {
            get {
                return this.supportedInputBitrateField;
            }
            set {
                this.supportedInputBitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange SupportedFrameRate {
            get {
                return this.supportedFrameRateField;
            }
            set {
                this.supportedFrameRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

        protected override string XmlTypeName { get { return "H264DecOptions"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes nothing. An array of three resolutions writes three
            // ResolutionsAvailable elements in index order.
            if (resolutionsAvailableField != null)
            {
                for (int i = 0; i < resolutionsAvailableField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            if (supportedH264ProfilesField != null)
            {
                // A separate index name is used here, and each profile goes through EnumXml.ToXml
                // into a plain text element.
                for (int j = 0; j < supportedH264ProfilesField.Length; j++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedH264Profiles", EnumXml.ToXml(supportedH264ProfilesField[j]));
                }
            }
            // The two ranges are passed straight to WriteElement, which decides what happens when
            // a range is null.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // All attributes are kept in AnyAttr, and the method always returns true.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each ResolutionsAvailable occurrence adds one entry, so three elements
                        // in the input lead to three Append calls on this array.
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "SupportedH264Profiles":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref supportedH264ProfilesField, EnumXml.ParseH264Profile(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "SupportedInputBitrate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Single-valued, so if SupportedInputBitrate appears twice, the later
                        // element replaces the earlier one.
                        supportedInputBitrateField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
                case "SupportedFrameRate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        supportedFrameRateField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
            }
            // Unknown names, and known names from another namespace, are appended to Any. The
            // method always reports the element as handled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after reading ends, with one Trim call for each array that Append may have grown.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref resolutionsAvailableField);
            reader.Trim(ref supportedH264ProfilesField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
