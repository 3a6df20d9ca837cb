/*
 * Models an ONVIF schema filter that lists sensor IDs and sensor types, each as a repeatable
 * element, plus arbitrary extra elements and attributes. WriteXmlAttributes and WriteXmlContent
 * emit the arrays. ReadXmlAttribute and ReadXmlElement grow them one item at a time with
 * reader.Append, and EndXmlRead passes all four arrays to reader.Trim once reading ends. A static
 * XmlMember table built on first use describes the same four members.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SensorDataFilter : SharpOnvifCommon.Xml.XmlContract {
        /// <summary>
        /// Null until a SensorID element is read or the property is set; while null,
        /// WriteXmlContent writes no SensorID elements.
        /// </summary>
        private string[] sensorIDField;

        private string[] typeField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("SensorID", Order=0)]
        public string[] SensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Type", Order=1)]
        public string[] Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName {
            get { return "SensorDataFilter"; }
        }
        
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        /// <summary>
        /// The type has no named attributes, so only the captured extra attributes are written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes every SensorID first, then every Type, then the extra elements, so input read as
        /// SensorID, Type, SensorID is written back as SensorID, SensorID, Type.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.sensorIDField != null)) {
                for (int i = 0; (i < this.sensorIDField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SensorID", this.sensorIDField[i]);
                }
            }
            if ((this.typeField != null)) {
                for (int i = 0; (i < this.typeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField[i]);
                }
            }
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Captures every attribute, whatever its name or namespace; none is rejected.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Each SensorID or Type element in the schema namespace appends its text, so three
        /// SensorID elements build a three-entry array in reading order. A matching name in another
        /// namespace falls through to anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SensorID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.sensorIDField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Type":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.typeField, reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Runs once after all attributes and children are read, since every one of the four arrays
        /// here was grown by Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.sensorIDField);
            reader.Trim(ref this.typeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        private static XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// Returns the cached table when it is set. On first use, LazyInitializer.EnsureInitialized
        /// stores a single BuildXmlMembers result even if several threads build one at once.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var members = s_xmlMembers;
            if ((members == null)) {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return members;
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        
        public override XmlContract CreateXmlInstance() {
            return new SensorDataFilter();
        }
        
        /// <summary>
        /// The SensorID and Type entries use Order indices 0 and 1 and string-array factories,
        /// while AnyAttr uses index 0 and a null namespace. Every entry's lambdas cast the instance
        /// to SensorDataFilter before reading or assigning the property.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("SensorID", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "SensorID", "http://www.onvif.org/ver10/schema", 0, true, ((x) => ((SensorDataFilter)(x)).SensorID), ((x, v) => { ((SensorDataFilter)(x)).SensorID = (string[])(v); }), null, null, () => new string[0], null, (n) => new string[n], null, null, null),
                    new XmlMember("Type", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "Type", "http://www.onvif.org/ver10/schema", 1, true, ((x) => ((SensorDataFilter)(x)).Type), ((x, v) => { ((SensorDataFilter)(x)).Type = (string[])(v); }), null, null, () => new string[0], null, (n) => new string[n], null, null, null),
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, ((x) => ((SensorDataFilter)(x)).Any), ((x, v) => { ((SensorDataFilter)(x)).Any = (System.Xml.XmlElement[])(v); }), null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, ((x) => ((SensorDataFilter)(x)).AnyAttr), ((x, v) => { ((SensorDataFilter)(x)).AnyAttr = (System.Xml.XmlAttribute[])(v); }), null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
                };
        }
    }
}
