/*
 * Wraps the open Extension content of ItemList. No child names are recognised; every child element
 * is kept raw in anyField. WriteXmlContent writes them back through WriteAny, and the type
 * declares no attributes of its own.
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
    public partial class ItemListExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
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

        protected override string XmlTypeName
        {
            get
            {
                return "ItemListExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Never returns false: any child, whatever its name or namespace, is read by
        /// ReadAnyElement and passed to Append with anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField is the one array built by Append here and so the only one trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
