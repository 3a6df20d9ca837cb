/*
 * Represents a SimpleItem entry as a Name/Value pair carried entirely in two unqualified string
 * attributes, with no child content. Value is kept and written as raw text, with no typed
 * conversion in either direction.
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
    public partial class ItemListSimpleItem : XmlContract {
        
        private string nameField;

        private string valueField;
        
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
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <summary>
        /// Name is written before Value, and both are passed through as stored, with no conversion.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Value", this.valueField);
        }

        /// <summary>
        /// Takes only Name and Value with a null or empty namespace; anything else returns false.
        /// Example: Name="A" Value="1" sets both fields to those strings. A Value attribute under
        /// some prefix bound to a namespace returns false and leaves valueField as it was.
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
                case "Value":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.valueField = reader.AttributeValue;
                        return true;
                    }
                    return false;
            }

            return false;
        }
    }
}
