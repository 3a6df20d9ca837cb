/*
 * Holds whatever child elements appear inside the Extension element of Dot11AvailableNetworks,
 * kept as raw XmlElement objects. ReadXmlElement accepts each child regardless of its name or
 * namespace and appends it to one array. EndXmlRead then trims that array, and WriteXmlContent
 * writes the stored elements back with WriteAny. A lazily built static member table exposes the
 * single Any member.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Extension of Dot11AvailableNetworks
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11AvailableNetworksExtension : SharpOnvifCommon.Xml.XmlContract {
        /// <summary>
        /// Filled only through Append in ReadXmlElement or through the Any setter.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "Dot11AvailableNetworksExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so every child is consumed and stored whatever its name or
        /// namespace. This class does not override ReadXmlText, so only elements reach anyField
        /// through this path.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the one field that Append fills during reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Uses the same one-time lazy setup as Dot11AvailableNetworks: a race may build the table
        /// twice, but one stored array is returned to all callers.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            var members = s_xmlMembers;
            return (members != null) ? members : global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Dot11AvailableNetworksExtension();

        /// <summary>
        /// A single AnyElement entry with an empty name and a null namespace, since it stands for
        /// any child element.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new global::SharpOnvifCommon.Xml.XmlMember[]
        {
            new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((Dot11AvailableNetworksExtension)o).Any,
                (o, v) => ((Dot11AvailableNetworksExtension)o).Any = (global::System.Xml.XmlElement[])v,
                emptySequence: () => (object)Array.Empty<global::System.Xml.XmlElement>(),
                arrayFactory: n => new global::System.Xml.XmlElement[n]),
        };
    }
}
