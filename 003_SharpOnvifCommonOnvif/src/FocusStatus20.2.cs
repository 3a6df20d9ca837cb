/*
 * Maps a focus status report to and from XML: position, MoveStatus and error, plus an Extension
 * element. Wildcard attributes are kept in AnyAttr. Unlike FocusStatus, it has no element
 * wildcard. Extra content goes in the typed FocusStatus20Extension, and a child element that
 * matches nothing is reported as not handled. Attributes are read and written separately from
 * child elements, and EndXmlRead finalises the attribute array once reading ends.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusStatus20 : XmlContract {
        
        /// <summary>
        /// Defaults to 0 when the document has no Position element, and is still written back as 0.
        /// </summary>
        private float positionField;
        
        private MoveStatus moveStatusField;
        
        private string errorField;
        
        /// <summary>
        /// Stays null unless an Extension element is read or a value is assigned.
        /// </summary>
        private FocusStatus20Extension extensionField;
        
        /// <summary>
        /// Receives every attribute, because no named attributes are declared for this type.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MoveStatus MoveStatus
        {
            get
            {
                return this.moveStatusField;
            }
            set
            {
                this.moveStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FocusStatus20Extension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "FocusStatus20";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Only wildcard attributes exist, so this writes nothing beyond what AnyAttr holds.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The Extension element goes last, after Position, MoveStatus and Error, in line with the
        /// Order values 0 to 3.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(this.positionField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MoveStatus", EnumXml.ToXml(this.moveStatusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FocusStatus20Extension");
        }
        
        /// <summary>
        /// Every attribute is appended to AnyAttr regardless of name or namespace, and true is
        /// always returned.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// The local name and the schema namespace must both match. Repeated single-valued elements
        /// overwrite earlier ones, because each branch assigns.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "Position") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.positionField = reader.ToSingle(reader.ReadElementText());
                return true;
            }
            else {
                if (((reader.LocalName == "MoveStatus") 
                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                    this.moveStatusField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                    return true;
                }
                else {
                    if (((reader.LocalName == "Error") 
                                && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                        this.errorField = reader.ReadElementText();
                        return true;
                    }
                    else {
                        // The nested extension is parsed into a new FocusStatus20Extension object,
                        // which reads its own children.
                        if (((reader.LocalName == "Extension") 
                                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                            this.extensionField = reader.ReadElementObject<FocusStatus20Extension>(() => new FocusStatus20Extension());
                            return true;
                        }
                    }
                }
            }
            // There is no Any field for elements here, so an unmatched child is reported as not
            // handled.
            return false;
        }
        
        /// <summary>
        /// Only AnyAttr is built through Append in this type, so it is the only array passed to
        /// Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
