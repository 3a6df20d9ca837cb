/*
 * Maps the extension of the focus options, an AFModes string list plus any unrecognised child
 * elements, to and from XML. AFModes is the only named element. Every other child element is
 * collected into Any during reading and written back before AFModes.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusOptions20Extension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private string[] aFModesField;
        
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
        public string[] AFModes
        {
            get
            {
                return this.aFModesField;
            }
            set
            {
                this.aFModesField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "FocusOptions20Extension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Captured extra elements are written first and AFModes last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
            // The whole string array is joined into the text of a single AFModes element, unlike
            // AutoFocusModes in FocusOptions20, which writes one element per entry.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AFModes", writer.JoinList(this.aFModesField));
        }
        
        /// <summary>
        /// Every call reports the element as handled. A non-matching element, including an AFModes
        /// element in another namespace, goes into Any.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "AFModes") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // The list text is split into a fresh array and assigned. A second AFModes element
                // replaces the first instead of extending it.
                this.aFModesField = reader.SplitList(reader.ReadElementText());
                return true;
            }
            else {
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
            }
        }
        
        /// <summary>
        /// Only Any is built up through Append, so only Any needs finalising. AFModes is already a
        /// complete array when it is assigned.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
