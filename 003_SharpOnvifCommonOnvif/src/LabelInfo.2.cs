/*
 * Maps LabelInfo from the ONVIF schema namespace: Authority and ID text elements, an optional
 * float Likelihood attribute, and open slots for foreign child elements and attributes. Likelihood
 * needs a separate Specified flag because a float cannot be null. The value is written only while
 * LikelihoodSpecified is true, and reading the attribute sets that flag. Reading accepts every
 * attribute and every child, and routes anything unrecognised into AnyAttr or Any.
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class LabelInfo : XmlContract {
        
        private string authorityField;
        
        private string iDField;
        
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Only meaningful while likelihoodFieldSpecified is true; otherwise its value, including
        /// the default 0, is never written.
        /// </summary>
        private float likelihoodField;

        /// <summary>
        /// Set to true by ReadXmlAttribute when Likelihood is read. Code that assigns Likelihood
        /// must also set LikelihoodSpecified for the value to be written.
        /// </summary>
        private bool likelihoodFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Authority {
            get {
                return this.authorityField;
            }
            set {
                this.authorityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        public float Likelihood {
            get {
                return this.likelihoodField;
            }
            set {
                this.likelihoodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LikelihoodSpecified {
            get {
                return this.likelihoodFieldSpecified;
            }
            set {
                this.likelihoodFieldSpecified = value;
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
                return "LabelInfo";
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
        /// Example: Likelihood = 0.75 with LikelihoodSpecified false writes no Likelihood
        /// attribute. With the flag true, the value is turned into text by writer.ToXml and written
        /// before the foreign attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (this.likelihoodFieldSpecified)
            {
                writer.WriteAttributeString(null, "Likelihood", writer.ToXml(this.likelihoodField));
            }

            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Authority and ID are written as text elements in Order sequence, ahead of all foreign
        /// elements, regardless of where those sat when read.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Authority", this.authorityField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ID", this.iDField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// A Likelihood attribute with no namespace is parsed with reader.ToSingle and marks the
        /// flag. Any other attribute, including Likelihood in another namespace, goes to
        /// anyAttrField, so the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
        if (reader.LocalName == "Likelihood" && string.IsNullOrEmpty(reader.NamespaceUri))
                {
                this.likelihoodField = reader.ToSingle(reader.AttributeValue);
                this.likelihoodFieldSpecified = true;
                return true;
            }

            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// break sends a known name in the wrong namespace to the catch-all below instead of
        /// rejecting it. A repeated Authority or ID overwrites the earlier text.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Authority":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.authorityField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "ID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.iDField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }

            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the two raw-XML arrays are built by Append here; Authority, ID and Likelihood
            // are single values.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
