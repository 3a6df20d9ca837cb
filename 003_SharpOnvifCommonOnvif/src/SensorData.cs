/*
 * Models an ONVIF schema sensor reading with three parts: a type string and a float value as child
 * elements, a UTC time and sensor ID as attributes, and open-ended extra elements and attributes.
 * WriteXmlAttributes writes the attributes and ReadXmlAttribute reads them one by one.
 * WriteXmlContent and ReadXmlElement handle the children the same way. EndXmlRead finishes a read
 * by passing the two collection arrays to reader.Trim. A static XmlMember table, built once on
 * first use, lists the same six members for code that works on members generically.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SensorData : SharpOnvifCommon.Xml.XmlContract {
        private string typeField;

        /// <summary>
        /// A value type, so WriteXmlContent writes it on every call, with its default 0 when it was
        /// never set.
        /// </summary>
        private float valueField;

        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Keeps its default DateTime when the input has no UtcTime attribute, yet
        /// WriteXmlAttributes still writes it on every call.
        /// </summary>
        private System.DateTime utcTimeField;

        private string sensorIDField;

        /// <summary>
        /// Gathers every attribute other than unqualified UtcTime and SensorID.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime UtcTime {
            get {
                return this.utcTimeField;
            }
            set {
                this.utcTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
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
            get { return "SensorData"; }
        }
        
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        /// <summary>
        /// Attributes are written with a null namespace to match ReadXmlAttribute, which accepts
        /// UtcTime and SensorID only when their namespace is empty or missing; captured extra
        /// attributes follow them.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
            writer.WriteAttributeString(null, "SensorID", this.sensorIDField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Value", writer.ToXml(this.valueField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// A qualified attribute such as a prefixed UtcTime fails the namespace test, breaks out of
        /// the switch and lands in anyAttrField instead of utcTimeField. Every path returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "UtcTime":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "SensorID":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.sensorIDField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Uses the same dispatch as attributes but requires the schema namespace. A Value element
        /// with text 21.5 in that namespace sets valueField through reader.ToSingle, while the same
        /// element in another namespace is kept whole in anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Type":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.typeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Value":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.valueField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Each unmatched element adds one entry, so repeated unknown children accumulate in
            // reading order.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Called once reading finishes; only the two arrays grown by Append need this pass, since
        /// the scalar fields were assigned directly.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        private static XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// Returns the cached table when it is set. On first use, LazyInitializer.EnsureInitialized
        /// publishes a single BuildXmlMembers result even if several threads race to build it.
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
            return new SensorData();
        }
        
        /// <summary>
        /// The element entries carry the schema namespace and Order indices 0 to 2. The three
        /// attribute entries carry a null namespace and index 0. AnyAttr, like Any, includes
        /// factories for an empty array and for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("Type", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Type", "http://www.onvif.org/ver10/schema", 0, false, ((x) => ((SensorData)(x)).Type), ((x, v) => { ((SensorData)(x)).Type = (string)(v); }), null, null, null, null, null, null, null, null),
                    new XmlMember("Value", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Value", "http://www.onvif.org/ver10/schema", 1, false, ((x) => ((SensorData)(x)).Value), ((x, v) => { ((SensorData)(x)).Value = (float)(v); }), null, null, () => (float)0, () => (float)0, null, null, null, null),
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, ((x) => ((SensorData)(x)).Any), ((x, v) => { ((SensorData)(x)).Any = (System.Xml.XmlElement[])(v); }), null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember("UtcTime", XmlMemberKind.Attribute, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "UtcTime", null, 0, false, ((x) => ((SensorData)(x)).UtcTime), ((x, v) => { ((SensorData)(x)).UtcTime = (System.DateTime)(v); }), null, null, () => default(System.DateTime), () => default(System.DateTime), null, null, null, null),
                    new XmlMember("SensorID", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SensorID", null, 0, false, ((x) => ((SensorData)(x)).SensorID), ((x, v) => { ((SensorData)(x)).SensorID = (string)(v); }), null, null, null, null, null, null, null, null),
                    new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, ((x) => ((SensorData)(x)).AnyAttr), ((x, v) => { ((SensorData)(x)).AnyAttr = (System.Xml.XmlAttribute[])(v); }), null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
                };
        }
    }
}
