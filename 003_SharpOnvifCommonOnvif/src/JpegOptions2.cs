/*
 * Extends JpegOptions with a BitrateRange and with open slots for foreign child elements and
 * attributes. Each override runs the JpegOptions version and adds to it. Writing puts BitrateRange
 * and then the foreign elements after the inherited children. Reading tries BitrateRange, then the
 * inherited names, and stores anything left as raw XML.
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
    public partial class JpegOptions2 : JpegOptions {
        
        private IntRange bitrateRangeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange BitrateRange {
            get {
                return this.bitrateRangeField;
            }
            set {
                this.bitrateRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

        /// <summary>
        /// Overrides the base type name, so an instance reports JpegOptions2 rather than
        /// JpegOptions.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "JpegOptions2";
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
        /// Calls the base first, then writes the foreign attributes collected in anyAttrField.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", this.bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Tries the base first and keeps the attribute in anyAttrField only when the base returns
        /// false; either way this method returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }

            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The test !(NamespaceUri != ...) holds exactly when the namespace equals the schema
        /// namespace. Example: BitrateRange in that namespace sets bitrateRangeField without
        /// reaching the base. FrameRateRange fails this test, is claimed by JpegOptions and returns
        /// true. An element the base also rejects is stored in anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (reader.LocalName == "BitrateRange" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
            {
                this.bitrateRangeField = reader.ReadElementObject(() => new IntRange());
                return true;
            }

            if (base.ReadXmlElement(reader))
            {
                return true;
            }

            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// The base runs first so resolutionsAvailableField is trimmed, then the two arrays owned
        /// by this class.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
