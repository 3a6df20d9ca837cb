/*
 * Represents one ElementItemDescription entry as two unqualified attributes, Name and Type, with
 * no child content. Type is held as an XmlQualifiedName and converted to text by the writer's
 * QualifiedNameToString and back by the reader's ToQualifiedName. The prefix that appears in the
 * XML is therefore left to those two calls.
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
    public partial class ItemListDescriptionElementItemDescription : XmlContract {
        
        private string nameField;

        private System.Xml.XmlQualifiedName typeField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Both attributes are handed to the writer in no namespace, Name before Type, with
            // whatever values the fields hold at that moment.
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
        }

        /// <summary>
        /// Takes only Name and Type whose namespace is null or empty. The same names in any other
        /// namespace return false, as does every other attribute, since this class has no AnyAttr
        /// list to hold them.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    return false;
                case "Type":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.typeField = reader.ToQualifiedName(reader.AttributeValue);
                        return true;
                    }
                    return false;
            }

            return false;
        }
    }
}
