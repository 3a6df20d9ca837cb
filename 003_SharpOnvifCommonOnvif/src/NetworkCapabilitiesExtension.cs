/*
 * Converts the ONVIF NetworkCapabilitiesExtension type, which holds arbitrary extra elements, an
 * optional Dot11Configuration boolean and a nested NetworkCapabilitiesExtension2. Writing emits
 * the Any elements first, then Dot11Configuration only when its Specified flag is set, then
 * Extension. Reading matches Dot11Configuration and Extension by name and namespace and appends
 * every other child element to anyField. As a result, ReadXmlElement never returns false.
 * EndXmlRead hands the collected array to reader.Trim, and the XmlMember table is built once and
 * shared.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension : XmlContract {
        /// <summary>
        /// Starts null and gains one element for each child that matches neither named branch in
        /// ReadXmlElement.
        /// </summary>
        private XmlElement[] anyField;
        private bool dot11ConfigurationField;
        /// <summary>
        /// Must be true for Dot11Configuration to be written. Reading the element sets it.
        /// </summary>
        private bool dot11ConfigurationFieldSpecified;
        private NetworkCapabilitiesExtension2 extensionField;
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public bool Dot11Configuration {
            get {
                return this.dot11ConfigurationField;
            }
            set {
                this.dot11ConfigurationField = value;
            }
        }
        
        [XmlIgnore()]
        public bool Dot11ConfigurationSpecified {
            get {
                return this.dot11ConfigurationFieldSpecified;
            }
            set {
                this.dot11ConfigurationFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public NetworkCapabilitiesExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "NetworkCapabilitiesExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // The Any elements always go out first, whatever their position when read. For
            // example, if Dot11Configuration was read before an unknown element, it is written
            // after that element.
            writer.WriteAny(this.anyField);
            if ((this.dot11ConfigurationFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot11Configuration", writer.ToXml(this.dot11ConfigurationField));
            }
            // Written with no presence check. Any null handling is left to writer.WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NetworkCapabilitiesExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((((reader.LocalName == "Dot11Configuration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                this.dot11ConfigurationField = reader.ToBoolean(reader.ReadElementText());
                this.dot11ConfigurationFieldSpecified = true;
                return true;
            }
            if ((((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                // Replaces any Extension read earlier with the newly read object.
                this.extensionField = reader.ReadElementObject(() => new NetworkCapabilitiesExtension2());
                return true;
            }
            // Catch-all: every other child is kept, in any namespace. This includes a
            // Dot11Configuration element from a different namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Runs once reading is finished and passes the array built up by Append to
            // reader.Trim.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Built once through LazyInitializer. Racing threads all end up with the same stored
            // array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override XmlContract CreateXmlInstance() {
            return new NetworkCapabilitiesExtension();
        }

        /// <summary>
        /// The Any entry has an empty name, a null namespace and an array factory n =&gt; new
        /// XmlElement[n]. The two named entries carry the same order numbers as their XmlElement
        /// attributes.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, owner => ((NetworkCapabilitiesExtension)owner).Any, (owner, value) => ((NetworkCapabilitiesExtension)owner).Any = (System.Xml.XmlElement[])value, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember("Dot11Configuration", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Dot11Configuration", "http://www.onvif.org/ver10/schema", 1, true, owner => ((NetworkCapabilitiesExtension)owner).Dot11Configuration, (owner, value) => ((NetworkCapabilitiesExtension)owner).Dot11Configuration = (bool)value, owner => ((NetworkCapabilitiesExtension)owner).Dot11ConfigurationSpecified, (owner, value) => ((NetworkCapabilitiesExtension)owner).Dot11ConfigurationSpecified = value, () => false, () => false, null, null, null, null),
                    new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkCapabilitiesExtension2), typeof(NetworkCapabilitiesExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, owner => ((NetworkCapabilitiesExtension)owner).Extension, (owner, value) => ((NetworkCapabilitiesExtension)owner).Extension = (NetworkCapabilitiesExtension2)value, null, null, () => new NetworkCapabilitiesExtension2(), () => new NetworkCapabilitiesExtension2(), null, null, null, null),
                };
        }
    }
}
