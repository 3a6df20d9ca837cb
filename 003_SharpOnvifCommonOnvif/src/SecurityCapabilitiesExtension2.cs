/*
 * Holds an ONVIF schema security capability block and converts it to and from XML through
 * XmlContract overrides. The block has two flags, a list of integers and arbitrary extra elements.
 * WriteXmlContent emits the children in the sequence given by the properties' Order values. On
 * read, ReadXmlElement takes one child at a time and either fills a field or keeps the element.
 * EndXmlRead then passes the arrays that grew during reading to reader.Trim. A static XmlMember
 * table, built lazily and shared by all instances, describes the same four members with getters
 * and setters.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilitiesExtension2 : SharpOnvifCommon.Xml.XmlContract {
        private bool dot1XField;

        /// <summary>
        /// Holds one entry per SupportedEAPMethod element and stays null if none are read or set,
        /// in which case WriteXmlContent emits no such element.
        /// </summary>
        private int[] supportedEAPMethodField;

        private bool remoteUserHandlingField;

        /// <summary>
        /// Collects the child elements that ReadXmlElement does not recognise, so they are written
        /// back out after RemoteUserHandling.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Dot1X {
            get {
                return this.dot1XField;
            }
            set {
                this.dot1XField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupportedEAPMethod", Order=1)]
        public int[] SupportedEAPMethod {
            get {
                return this.supportedEAPMethodField;
            }
            set {
                this.supportedEAPMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool RemoteUserHandling {
            get {
                return this.remoteUserHandlingField;
            }
            set {
                this.remoteUserHandlingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName {
            get { return "SecurityCapabilitiesExtension2"; }
        }
        
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        /// <summary>
        /// Emits children in the same sequence as Order 0 to 3. Both bool values are written on
        /// every call, even when false, while the integer array yields one element per entry, so
        /// {1, 4} gives two SupportedEAPMethod elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1X", writer.ToXml(this.dot1XField));
            if ((this.supportedEAPMethodField != null)) {
                for (int i = 0; (i < this.supportedEAPMethodField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedEAPMethod", writer.ToXml(this.supportedEAPMethodField[i]));
                }
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RemoteUserHandling", writer.ToXml(this.remoteUserHandlingField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Matches on local name first, then on namespace. A known name in another namespace breaks
        /// out of the switch and, like any unknown element, is appended to anyField, so every path
        /// returns true and no child is rejected.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Dot1X":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.dot1XField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SupportedEAPMethod":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each occurrence adds one integer, so three SupportedEAPMethod elements
                        // build a three-entry array in reading order.
                        reader.Append(ref this.supportedEAPMethodField, reader.ToInt32(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "RemoteUserHandling":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.remoteUserHandlingField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Runs after all children are read and gives reader.Trim the two arrays that
        /// ReadXmlElement grew through Append; the bool fields need no such step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.supportedEAPMethodField);
            reader.Trim(ref this.anyField);
        }
        
        /// <summary>
        /// Shared by all instances and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// Reads the cached table first to skip the initializer once it is set.
        /// LazyInitializer.EnsureInitialized may run BuildXmlMembers on racing threads but stores
        /// only one result, so every caller gets the same array.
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
            return new SecurityCapabilitiesExtension2();
        }
        
        /// <summary>
        /// Each entry gives a property name, its element name, the schema namespace, its Order
        /// index, and lambdas that cast the instance to this class to get or set the value. The
        /// array entries also carry factories for an empty array and for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("Dot1X", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Dot1X", "http://www.onvif.org/ver10/schema", 0, false, ((x) => ((SecurityCapabilitiesExtension2)(x)).Dot1X), ((x, v) => { ((SecurityCapabilitiesExtension2)(x)).Dot1X = (bool)(v); }), null, null, () => false, () => false, null, null, null, null),
                    new XmlMember("SupportedEAPMethod", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "SupportedEAPMethod", "http://www.onvif.org/ver10/schema", 1, true, ((x) => ((SecurityCapabilitiesExtension2)(x)).SupportedEAPMethod), ((x, v) => { ((SecurityCapabilitiesExtension2)(x)).SupportedEAPMethod = (int[])(v); }), null, null, () => new int[0], () => 0, (n) => new int[n], null, null, null),
                    new XmlMember("RemoteUserHandling", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RemoteUserHandling", "http://www.onvif.org/ver10/schema", 2, false, ((x) => ((SecurityCapabilitiesExtension2)(x)).RemoteUserHandling), ((x, v) => { ((SecurityCapabilitiesExtension2)(x)).RemoteUserHandling = (bool)(v); }), null, null, () => false, () => false, null, null, null, null),
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, ((x) => ((SecurityCapabilitiesExtension2)(x)).Any), ((x, v) => { ((SecurityCapabilitiesExtension2)(x)).Any = (System.Xml.XmlElement[])(v); }), null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null)
                };
        }
    }
}
