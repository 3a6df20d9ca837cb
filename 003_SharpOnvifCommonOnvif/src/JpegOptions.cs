/*
 * Maps JpegOptions from the ONVIF schema namespace: available resolutions plus frame-rate and
 * encoding-interval ranges, all as child elements. It is the base of JpegOptions2, as the
 * XmlInclude attribute and that class's overrides show. Its write, read and end-of-read methods
 * therefore run as the first step of the derived ones. It keeps no foreign content of its own. It
 * overrides no attribute methods, and ReadXmlElement returns false for anything unrecognised,
 * which lets a subclass claim those elements.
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JpegOptions2))]
    public partial class JpegOptions : XmlContract {
        
        /// <summary>
        /// Built through reader.Append, one VideoResolution per ResolutionsAvailable child.
        /// </summary>
        private VideoResolution[] resolutionsAvailableField;

        private IntRange frameRateRangeField;

        private IntRange encodingIntervalRangeField;
        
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
        public IntRange FrameRateRange {
            get {
                return this.frameRateRangeField;
            }
            set {
                this.frameRateRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange EncodingIntervalRange {
            get {
                return this.encodingIntervalRangeField;
            }
            set {
                this.encodingIntervalRangeField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "JpegOptions";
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
        /// Writes every ResolutionsAvailable entry, skipping the loop when the array is null, then
        /// FrameRateRange and EncodingIntervalRange in Order sequence. JpegOptions2 calls this
        /// before writing its own children, so this order fixes what precedes BitrateRange.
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

            writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", this.frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", this.encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        }

        /// <summary>
        /// Returns false for unknown names and for known names outside the schema namespace;
        /// JpegOptions2 depends on that false to keep the element as foreign content. A repeated
        /// FrameRateRange or EncodingIntervalRange overwrites the earlier value, while
        /// ResolutionsAvailable entries go through Append.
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
                    return false;
                case "FrameRateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.frameRateRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    return false;
                case "EncodingIntervalRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.encodingIntervalRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// resolutionsAvailableField is the only array built with Append in this class, so it is
        /// the only one trimmed. JpegOptions2 calls this first from its own EndXmlRead.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.resolutionsAvailableField);
        }
    }
}
