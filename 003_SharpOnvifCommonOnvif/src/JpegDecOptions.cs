/*
 * Maps JpegDecOptions from the ONVIF schema namespace: a list of available resolutions and
 * IntRange values for input bitrate and frame rate. It also has open slots for foreign child
 * elements and attributes. Reading never rejects a child. The three known names are taken only in
 * the schema namespace, and anything else falls through to anyField, including a known name in
 * another namespace. Writing emits the known children first and the collected foreign elements
 * last. After a read-then-write pass, foreign elements that sat between known ones therefore move
 * after them.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Onvif;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class JpegDecOptions : XmlContract {
        
        /// <summary>
        /// One entry per ResolutionsAvailable child, each read as a VideoResolution and passed to
        /// Append.
        /// </summary>
        private VideoResolution[] resolutionsAvailableField;

        private IntRange supportedInputBitrateField;

        private IntRange supportedFrameRateField;
        
        /// <summary>
        /// Catch-all for child elements that ReadXmlElement does not match, wherever they appeared
        /// in the input.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute, since this type recognises no attribute names.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
        public VideoResolution[] ResolutionsAvailable {
            get {
                return this.resolutionsAvailableField;
            }
            set {
                this.resolutionsAvailableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange SupportedInputBitrate {
            get {
                return this.supportedInputBitrateField;
            }
            set {
                this.supportedInputBitrateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange SupportedFrameRate {
            get {
                return this.supportedFrameRateField;
            }
            set {
                this.supportedFrameRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
                return "JpegDecOptions";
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
        /// ResolutionsAvailable entries are written first, with the loop skipped when the array is
        /// null. The two ranges are then passed to WriteElement unconditionally, with IntRange as
        /// their schema type. WriteAny comes last, matching Order=3.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.resolutionsAvailableField != null)
            {
                for (int i = 0; i < this.resolutionsAvailableField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", this.supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", this.supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true: every attribute is read by ReadAnyAttribute and passed to Append
        /// with anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The switch uses break rather than return false, so a failed namespace check joins the
        /// unknown-name path below. Example: SupportedFrameRate in the schema namespace is read as
        /// an IntRange into supportedFrameRateField. The same local name under another namespace is
        /// stored raw in anyField, and the range field keeps its earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.resolutionsAvailableField, reader.ReadElementObject<VideoResolution>(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "SupportedInputBitrate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.supportedInputBitrateField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
                case "SupportedFrameRate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.supportedFrameRateField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
            }

            // Reached for every element not claimed above, which is why this method always returns
            // true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the two element arrays and the attribute array; the IntRange fields are single
        /// values and are not passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.resolutionsAvailableField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
