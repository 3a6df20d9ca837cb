/*
 * Converts the ONVIF NetworkCapabilities schema type to and from XML by hand, through the
 * XmlContract overrides. On write, the four boolean elements go out in schema order, each only
 * when its Specified flag is set, followed by the Extension child; any extra attributes held in
 * AnyAttr are written by WriteXmlAttributes. On read, ReadXmlElement is handed one child element
 * at a time, matches it by local name and namespace, and stores the value; for a boolean it also
 * raises the matching Specified flag. Every attribute is appended to AnyAttr, and EndXmlRead
 * passes that array to reader.Trim. A static XmlMember table, built on first use, describes the
 * same members through getter and setter delegates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilities : XmlContract {
        private bool iPFilterField;
        /// <summary>
        /// A bool can never be null, so each of these paired flags records whether its element is
        /// present. WriteXmlContent skips any element whose flag is false.
        /// </summary>
        private bool iPFilterFieldSpecified;
        private bool zeroConfigurationField;
        private bool zeroConfigurationFieldSpecified;
        private bool iPVersion6Field;
        private bool iPVersion6FieldSpecified;
        private bool dynDNSField;
        private bool dynDNSFieldSpecified;
        /// <summary>
        /// Has no Specified flag, so WriteXmlContent passes it to the writer whether or not it is
        /// null.
        /// </summary>
        private NetworkCapabilitiesExtension extensionField;
        /// <summary>
        /// Starts null and grows through reader.Append, once for each attribute that
        /// ReadXmlAttribute sees.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by all instances. It stays null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The Order values 0 to 4 match both the order WriteXmlContent emits and the order numbers
        /// in BuildXmlMembers.
        /// </summary>
        [XmlElement(Order = 0)]
        public bool IPFilter {
            get {
                return this.iPFilterField;
            }
            set {
                this.iPFilterField = value;
            }
        }
        
        /// <summary>
        /// Setting IPFilter does not change this flag. For example, with IPFilter = true and
        /// IPFilterSpecified still false, no IPFilter element is written.
        /// </summary>
        [XmlIgnore()]
        public bool IPFilterSpecified {
            get {
                return this.iPFilterFieldSpecified;
            }
            set {
                this.iPFilterFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public bool ZeroConfiguration {
            get {
                return this.zeroConfigurationField;
            }
            set {
                this.zeroConfigurationField = value;
            }
        }
        
        [XmlIgnore()]
        public bool ZeroConfigurationSpecified {
            get {
                return this.zeroConfigurationFieldSpecified;
            }
            set {
                this.zeroConfigurationFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public bool IPVersion6 {
            get {
                return this.iPVersion6Field;
            }
            set {
                this.iPVersion6Field = value;
            }
        }
        
        [XmlIgnore()]
        public bool IPVersion6Specified {
            get {
                return this.iPVersion6FieldSpecified;
            }
            set {
                this.iPVersion6FieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public bool DynDNS {
            get {
                return this.dynDNSField;
            }
            set {
                this.dynDNSField = value;
            }
        }
        
        [XmlIgnore()]
        public bool DynDNSSpecified {
            get {
                return this.dynDNSFieldSpecified;
            }
            set {
                this.dynDNSFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 4)]
        public NetworkCapabilitiesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "NetworkCapabilities";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes whatever AnyAttr holds. How a null array is handled is left to
        /// writer.WriteAnyAttributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The element order here is the schema sequence: IPFilter, ZeroConfiguration, IPVersion6,
        /// DynDNS, then Extension. Moving a line would change the output order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.iPFilterFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPFilter", writer.ToXml(this.iPFilterField));
            }
            if ((this.zeroConfigurationFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ZeroConfiguration", writer.ToXml(this.zeroConfigurationField));
            }
            if ((this.iPVersion6FieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPVersion6", writer.ToXml(this.iPVersion6Field));
            }
            if ((this.dynDNSFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynDNS", writer.ToXml(this.dynDNSField));
            }
            // Written with no presence check, unlike the booleans. The type name and namespace are
            // passed along with the value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NetworkCapabilitiesExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Every attribute is kept, whatever its name or namespace, so this method returns true
            // for each one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Each branch checks both local name and namespace. An IPFilter element in another
            // namespace therefore falls through every branch and returns false.
            if ((((reader.LocalName == "IPFilter") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                this.iPFilterField = reader.ToBoolean(reader.ReadElementText());
                // Raising the flag here means a value read in will be written back out, even when
                // that value is false.
                this.iPFilterFieldSpecified = true;
                return true;
            }
            if ((((reader.LocalName == "ZeroConfiguration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                this.zeroConfigurationField = reader.ToBoolean(reader.ReadElementText());
                this.zeroConfigurationFieldSpecified = true;
                return true;
            }
            if ((((reader.LocalName == "IPVersion6") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                this.iPVersion6Field = reader.ToBoolean(reader.ReadElementText());
                this.iPVersion6FieldSpecified = true;
                return true;
            }
            if ((((reader.LocalName == "DynDNS") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                this.dynDNSField = reader.ToBoolean(reader.ReadElementText());
                this.dynDNSFieldSpecified = true;
                return true;
            }
            if ((((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                // The nested object comes from the factory and is filled by
                // reader.ReadElementObject. It replaces any Extension read earlier.
                this.extensionField = reader.ReadElementObject(() => new NetworkCapabilitiesExtension());
                return true;
            }
            // Unrecognised elements are not stored on this class. Only attributes have a catch-all
            // here.
            return false;
        }

        /// <summary>
        /// Runs once reading is finished and hands the attribute array built up by Append to
        /// reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // LazyInitializer runs BuildXmlMembers only while the field is null. If threads race,
            // only one resulting array is stored and returned to all of them.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same shared table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Gives a new, empty NetworkCapabilities through the XmlContract base type.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new NetworkCapabilities();
        }

        /// <summary>
        /// Holds one entry per serialised member, in Order sequence. Each boolean entry carries
        /// delegates for both the value and its Specified flag. Extension has null in place of
        /// those flag delegates. The AnyAttr entry has an empty name, a null namespace and an array
        /// factory n =&gt; new XmlAttribute[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("IPFilter", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "IPFilter", "http://www.onvif.org/ver10/schema", 0, true, owner => ((NetworkCapabilities)owner).IPFilter, (owner, value) => ((NetworkCapabilities)owner).IPFilter = (bool)value, owner => ((NetworkCapabilities)owner).IPFilterSpecified, (owner, value) => ((NetworkCapabilities)owner).IPFilterSpecified = value, () => false, () => false, null, null, null, null),
                    new XmlMember("ZeroConfiguration", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "ZeroConfiguration", "http://www.onvif.org/ver10/schema", 1, true, owner => ((NetworkCapabilities)owner).ZeroConfiguration, (owner, value) => ((NetworkCapabilities)owner).ZeroConfiguration = (bool)value, owner => ((NetworkCapabilities)owner).ZeroConfigurationSpecified, (owner, value) => ((NetworkCapabilities)owner).ZeroConfigurationSpecified = value, () => false, () => false, null, null, null, null),
                    new XmlMember("IPVersion6", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "IPVersion6", "http://www.onvif.org/ver10/schema", 2, true, owner => ((NetworkCapabilities)owner).IPVersion6, (owner, value) => ((NetworkCapabilities)owner).IPVersion6 = (bool)value, owner => ((NetworkCapabilities)owner).IPVersion6Specified, (owner, value) => ((NetworkCapabilities)owner).IPVersion6Specified = value, () => false, () => false, null, null, null, null),
                    new XmlMember("DynDNS", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "DynDNS", "http://www.onvif.org/ver10/schema", 3, true, owner => ((NetworkCapabilities)owner).DynDNS, (owner, value) => ((NetworkCapabilities)owner).DynDNS = (bool)value, owner => ((NetworkCapabilities)owner).DynDNSSpecified, (owner, value) => ((NetworkCapabilities)owner).DynDNSSpecified = value, () => false, () => false, null, null, null, null),
                    new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkCapabilitiesExtension), typeof(NetworkCapabilitiesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true, owner => ((NetworkCapabilities)owner).Extension, (owner, value) => ((NetworkCapabilities)owner).Extension = (NetworkCapabilitiesExtension)value, null, null, () => new NetworkCapabilitiesExtension(), () => new NetworkCapabilitiesExtension(), null, null, null, null),
                    new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, owner => ((NetworkCapabilities)owner).AnyAttr, (owner, value) => ((NetworkCapabilities)owner).AnyAttr = (System.Xml.XmlAttribute[])value, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
                };
        }
    }
}
