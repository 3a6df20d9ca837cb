/*
 * Holds the open extension content that EFlipOptions writes as its Extension element, kept as raw
 * XML elements. Every child element read is appended to Any with no name or namespace check, and
 * EndXmlRead trims that array. Writing passes the array to WriteAny. It declares no named members
 * and does not override attribute handling.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EFlipOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
                return "EFlipOptionsExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so no child element is left unconsumed, whatever its name or
        /// namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() {
            return new EFlipOptionsExtension();
        }

        /// <summary>
        /// The table has one entry, Any, which is an array member with no element name or
        /// namespace; its factories give an empty or sized XmlElement array.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((EFlipOptionsExtension)o).Any, (o, v) => { ((EFlipOptionsExtension)o).Any = (System.Xml.XmlElement[]?)v; }, newItem: () => ( new System.Xml.XmlElement[0]), newArrayUntyped: (int n) => ( new System.Xml.XmlElement[n]))            };
        }
    }
}
