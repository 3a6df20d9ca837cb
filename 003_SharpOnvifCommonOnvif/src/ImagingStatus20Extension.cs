/*
 * Carries the ImagingStatus20Extension schema type, whose content is only open extension elements.
 * Every child element read is appended to Any whatever its name or namespace, EndXmlRead passes
 * the array to Trim, and WriteXmlContent writes the stored elements back out. The member table
 * describes the same single open member.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20Extension : global::SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [XmlAnyElement(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        protected override string XmlTypeName {
            get { return "ImagingStatus20Extension"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Always returns true, so no child element is left unconsumed; unlike ImagingStatus20 it
        /// checks neither the local name nor the namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Same lazy pattern as in ImagingStatus20: the table is built once and then reused by
            // all instances.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new ImagingStatus20Extension();
        }
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    o => ((ImagingStatus20Extension)o).Any, (o, v) => ((ImagingStatus20Extension)o).Any = (System.Xml.XmlElement[])v, null, null,
                    () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null)
            };
        }
    }
}
