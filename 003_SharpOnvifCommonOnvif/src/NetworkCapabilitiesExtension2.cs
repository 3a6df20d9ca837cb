/*
 * Converts the ONVIF NetworkCapabilitiesExtension2 type, whose only content is an open list of
 * child elements. ReadXmlElement appends each child to anyField, and EndXmlRead passes that array
 * to reader.Trim. WriteXmlContent writes the array back unchanged, and a member table with the
 * single Any entry is built once and shared.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension2 : XmlContract {
        /// <summary>
        /// Starts null and gains one element for each child that is read.
        /// </summary>
        private XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// ReadXmlElement does not check this Namespace. Every child is appended, whatever its
        /// namespace.
        /// </summary>
        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order = 0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "NetworkCapabilitiesExtension2";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Null handling of the array is left to writer.WriteAny.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // There is no named branch, so every child lands here and the method always returns
            // true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Runs once reading is finished and passes the array built up by Append to
            // reader.Trim.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // LazyInitializer calls BuildXmlMembers only while s_xmlMembers is null, and all
            // callers share the one stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override XmlContract CreateXmlInstance() {
            return new NetworkCapabilitiesExtension2();
        }

        /// <summary>
        /// The single entry has an empty name, a null namespace and an array factory n =&gt; new
        /// XmlElement[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, owner => ((NetworkCapabilitiesExtension2)owner).Any, (owner, value) => ((NetworkCapabilitiesExtension2)owner).Any = (System.Xml.XmlElement[])value, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                };
        }
    }
}
