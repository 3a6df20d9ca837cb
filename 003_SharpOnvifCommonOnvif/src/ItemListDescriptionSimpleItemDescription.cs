/*
 * Represents one SimpleItemDescription entry as two unqualified attributes, Name and Type, with no
 * child content. Type is held as an XmlQualifiedName and goes through QualifiedNameToString when
 * written and ToQualifiedName when read. Name is copied as plain text in both directions.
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
    public partial class ItemListDescriptionSimpleItemDescription : XmlContract {
        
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
            writer.WriteAttributeString(null, "Name", this.nameField);
            // The qualified name is turned into attribute text by the writer, so the text depends
            // on that call rather than on this class.
            writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
        }

        /// <summary>
        /// Only Name and Type with a null or empty namespace are taken, and other names or
        /// namespaced copies return false. Example: Type="tt:int" is passed to
        /// reader.ToQualifiedName, and the resulting XmlQualifiedName replaces typeField.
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
