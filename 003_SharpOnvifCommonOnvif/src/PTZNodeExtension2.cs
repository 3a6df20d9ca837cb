/*
 * Serializes PTZNodeExtension2, an extension point whose whole content is kept as raw XmlElement
 * objects. Every child element is read into anyField regardless of its name or namespace. The
 * array is trimmed when reading ends and written back in stored order.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension2 : XmlContract {
        
        /// <summary>
        /// Receives each child element in the order it is read.
        /// </summary>
        private XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName {
            get { return "PTZNodeExtension2"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so every child element is claimed. The namespace named on the
        /// XmlAnyElement attribute is not checked here.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the array that Append grew during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return new PTZNodeExtension2();
        }

        /// <summary>
        /// Holds a single Any member; no base members are combined in.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, array: true, elementName: "", elementNamespace: default!, elementOrder: 0, obj: false, getter: obj => ((PTZNodeExtension2)obj).Any, setter: (obj, value) => ((PTZNodeExtension2)obj).Any = (XmlElement[])value, defaultIfEmpty: () => Array.Empty<XmlElement>(), createEmptyArray: static len => new XmlElement[len]),
            };
        }
    }
}
