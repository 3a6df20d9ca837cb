/*
 * Maps the first extension level of Frame to and from XML. It holds an optional MotionInCells
 * element, a nested FrameExtension2, and any other child elements. Reading recognises
 * MotionInCells and Extension by name and schema namespace, and puts every other child into Any.
 * Writing emits Any first, then the two named elements.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FrameExtension : XmlContract {
        
        /// <summary>
        /// The wildcard comes first in Order, so captured elements are written before MotionInCells
        /// and Extension.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private MotionInCells motionInCellsField;
        
        private FrameExtension2 extensionField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MotionInCells MotionInCells
        {
            get
            {
                return this.motionInCellsField;
            }
            set
            {
                this.motionInCellsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FrameExtension2 Extension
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
        
        protected override string XmlTypeName {
            get {
                return "FrameExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// The write order is Any, then MotionInCells, then Extension. A round trip can therefore
        /// move unknown elements in front of the named ones, whatever their original position.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MotionInCells", this.motionInCellsField, "http://www.onvif.org/ver10/schema", "MotionInCells");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FrameExtension2");
        }
        
        /// <summary>
        /// MotionInCells and Extension are recognised wherever they appear among the children. Each
        /// is assigned, so a repeated element replaces the earlier one.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "MotionInCells") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.motionInCellsField = reader.ReadElementObject<MotionInCells>(() => new MotionInCells());
                return true;
            }
            else {
                if (((reader.LocalName == "Extension") 
                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                    this.extensionField = reader.ReadElementObject<FrameExtension2>(() => new FrameExtension2());
                    return true;
                }
            }
            // Every other child is appended to Any, and the method always reports the element as
            // handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Only the wildcard array is built through Append, so it alone is finalised after reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
