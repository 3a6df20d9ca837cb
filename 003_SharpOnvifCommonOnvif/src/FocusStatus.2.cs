/*
 * Maps a focus status report to and from XML: a float position, a MoveStatus enum value and an
 * error string. Unknown child elements and all attributes are kept. Attributes go through
 * WriteXmlAttributes and ReadXmlAttribute. Child elements go through WriteXmlContent and
 * ReadXmlElement. EndXmlRead then finalises the two arrays built up during reading. Nothing is
 * ever rejected here, because each read override returns true for every node it is given.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusStatus : XmlContract {
        
        /// <summary>
        /// This is a value type, so a document without a Position element leaves it at 0. It is
        /// then written back as a Position element with that value.
        /// </summary>
        private float positionField;
        
        private MoveStatus moveStatusField;
        
        private string errorField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute on the element, because this type declares no named attributes.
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
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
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
                return "FocusStatus";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Only captured attributes are written out; there is nothing else at attribute level.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Position and MoveStatus are value types, so an element is written for each of them
            // even if they were never set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(this.positionField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MoveStatus", EnumXml.ToXml(this.moveStatusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
            // Captured unknown elements are written after the three named ones, matching their
            // Order of 3.
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Each attribute, whatever its name or namespace, is appended to AnyAttr, and the method
        /// always reports success.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Position, MoveStatus and Error are recognised only in the schema namespace. Each is a
        /// plain assignment, so a repeated element replaces the earlier value.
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
                }
            }
            // Anything the tests above did not take is kept in Any and reported as handled. This
            // includes a Position element in a foreign namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Both arrays built through Append are finalised here once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
