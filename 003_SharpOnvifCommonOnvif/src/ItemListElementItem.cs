/*
 * Represents an ElementItem entry: one unqualified Name attribute plus arbitrary child XML kept as
 * raw XmlElement values. Every child element is accepted and collected in anyField. On writing,
 * Name goes out as an attribute and WriteAny writes the collected children back as content.
 */
namespace SharpOnvifCommon.Onvif {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Onvif;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class ItemListElementItem : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "Name", this.nameField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Only a Name attribute with null or empty namespace is taken. Every other attribute
        /// returns false, since this class has no AnyAttr list to put it in.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
        if (reader.LocalName == "Name" && string.IsNullOrEmpty(reader.NamespaceUri))
                {
                this.nameField = reader.AttributeValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always returns true. With no named children to check for, every element is read by
        /// ReadAnyElement and passed to Append with anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // anyField is the only array filled during reading, so it is the only one passed to
            // Trim.
            reader.Trim(ref this.anyField);
        }
    }
}
