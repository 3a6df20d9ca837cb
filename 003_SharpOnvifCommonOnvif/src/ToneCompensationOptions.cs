/*
 * Maps the ONVIF ToneCompensationOptions schema type to and from XML by hand. Mode holds a list of
 * strings and Level holds one boolean. Any element or attribute the type does not recognize is
 * kept in the Any and AnyAttr arrays, so it can be written back out. Reading goes through
 * ReadXmlAttribute and ReadXmlElement once per node and ends with EndXmlRead. Writing emits
 * attributes first and then content in schema order. GetXmlMembers builds a per-type descriptor
 * table once and caches it in a static field shared by every instance.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensationOptions : XmlContract {
        
        /// <summary>
        /// Grows by one entry for each Mode element read. It stays null until the first Mode
        /// element is read or the property is set, and WriteXmlContent writes no Mode elements
        /// while it is null.
        /// </summary>
        private string[] modeField;
        
        /// <summary>
        /// Has no companion Specified flag, so the writer cannot tell an unset value from false. A
        /// Level element is therefore always emitted.
        /// </summary>
        private bool levelField;
        
        /// <summary>
        /// Collects child elements that are not a schema-namespace Mode or Level, in the order they
        /// are read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute on the element, because this type declares no named attributes
        /// of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Cached descriptor array. It is null until the first GetXmlMembers call and is then
        /// shared by every instance and thread.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public string[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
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
            get { return "ToneCompensationOptions"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes children in the Order given by the XmlElement attributes: every Mode string, then
        /// Level, then the unknown elements. Reordering these calls would produce elements in a
        /// sequence the schema does not declare.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if ((this.modeField != null)) {
                for (int i = 0; (i < this.modeField.Length); i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField[i]);
                }
            }
            // Written unconditionally. A default instance still produces a Level element with the
            // value false, converted through writer.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute is appended to AnyAttr and reported as handled. Append takes the
            // field by ref, so the reader can replace the array, for example when it first creates
            // it.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on the local name first and then checks the namespace. A Mode or Level
        /// element from any other namespace breaks out of the switch and ends up in Any instead of
        /// being dropped. The method always returns true, so every child element is consumed here.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.modeField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Level":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each Level element overwrites the field. If the input repeats Level, the
                        // last one wins.
                        this.levelField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children have been read. It gives the reader one call to Trim on each
        /// array that Append built up.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Reads the cache first, so the common path skips LazyInitializer. On a race,
        /// EnsureInitialized may run BuildXmlMembers more than once, but only one array is stored
        /// and every caller receives that stored array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = ToneCompensationOptions.s_xmlMembers;
            if ((members == null))
            {
                members = LazyInitializer.EnsureInitialized(ref ToneCompensationOptions.s_xmlMembers, new global::System.Func<global::SharpOnvifCommon.Xml.XmlMember[]?>(BuildXmlMembers));
            }
            return members;
        }

        /// <summary>
        /// Forwards to the static cache, so the instance view and GetXmlMembers return the same
        /// array.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a fresh ToneCompensationOptions with every field at its default: null arrays and
        /// Level false.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new ToneCompensationOptions();
        }

        /// <summary>
        /// Builds one descriptor per property, in the order Mode, Level, Any, AnyAttr. Each
        /// descriptor carries lambdas that cast the object argument to this type to get or set the
        /// property. The array members also supply a factory for an empty array and one that
        /// allocates an array of length n. Level supplies two lambdas that both return false,
        /// matching the field's default. The element order numbers 0, 1 and 2 repeat the Order
        /// values on the properties.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return
                [new global::SharpOnvifCommon.Xml.XmlMember("Mode", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string[]), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, "Mode", "http://www.onvif.org/ver10/schema", 0, false, (o) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    return t.Mode;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    t.Mode = ((string[]?)(v));
                }, null, null, () => {
                    return new string[0];
                }, null, (n) => {
                    return new string[n];
                }, null, null, null), new global::SharpOnvifCommon.Xml.XmlMember("Level", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, false, (o) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    return t.Level;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    t.Level = ((bool)(v));
                }, null, null, () => {
                    return false;
                }, () => {
                    return false;
                }, null, null, null, null), new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 2, false, (o) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    return t.Any;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    t.Any = ((System.Xml.XmlElement[]?)(v));
                }, null, null, () => {
                    return new global::System.Xml.XmlElement[0];
                }, null, (n) => {
                    return new global::System.Xml.XmlElement[n];
                }, null, null, null), new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    return t.AnyAttr;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.ToneCompensationOptions t = (global::SharpOnvifCommon.Onvif.ToneCompensationOptions)o;
                    t.AnyAttr = ((System.Xml.XmlAttribute[]?)(v));
                }, null, null, () => {
                    return new global::System.Xml.XmlAttribute[0];
                }, null, (n) => {
                    return new global::System.Xml.XmlAttribute[n];
                }, null, null, null)];
        }
    }
}
