/*
 * Gloves maps the humanbody analytics Gloves element to and from XML through the XmlContract read
 * and write hooks. The write side emits Color, then Wear (only when its flag is set), then any
 * captured extra elements, with captured attributes written separately. The read side routes each
 * child element by local name and namespace. Unmatched elements are collected into the Any array,
 * every attribute goes into AnyAttr, and EndXmlRead trims both arrays once reading ends. The Wear
 * value and its Specified flag travel together, so a Wear element that was read is written back.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Gloves : XmlContract {
        
        /// <summary>
        /// Written as a humanbody Color element whose declared type is ColorDescriptor in the ver10
        /// schema namespace.
        /// </summary>
        private ColorDescriptor colorField;
        
        private bool wearField;
        
        /// <summary>
        /// Tells whether Wear holds a real value. A bool cannot be null, so this flag stands in for
        /// a missing element.
        /// </summary>
        private bool wearFieldSpecified;
        
        /// <summary>
        /// Holds child elements that ReadXmlElement did not recognise, so they are written back
        /// unchanged.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Wear {
            get {
                return this.wearField;
            }
            set {
                this.wearField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WearSpecified {
            get {
                return this.wearFieldSpecified;
            }
            set {
                this.wearFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

        protected override string XmlTypeName { get { return "Gloves"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanbody"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // With WearSpecified false, no Wear element is written, even if Wear is true.
            if (wearFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Wear", writer.ToXml(wearField));
            }
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is captured here and the method always returns true, so no attribute
            // is left unhandled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Color":
                    // A Color element from another namespace falls through the break and is kept
                    // as a raw element at the end of the method.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        colorField = reader.ReadElementObject(() => new ColorDescriptor());
                        return true;
                    }
                    break;
                case "Wear":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        wearField = reader.ToBoolean(reader.ReadElementText());
                        // Setting the flag on read makes WriteXmlContent emit Wear again on a
                        // round trip.
                        wearFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names in the wrong namespace. The method
            // still returns true, so no child element is refused.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all elements and attributes have been read, once per array that Append grew.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
