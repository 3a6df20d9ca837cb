/*
 * Maps the ONVIF ImagingStatus20 schema type to and from XML by hand. WriteXmlAttributes and
 * WriteXmlContent emit the element, while ReadXmlAttribute, ReadXmlElement and EndXmlRead fill the
 * fields as a reader walks it. FocusStatus20 and Extension are child contracts, each built through
 * a factory passed to ReadElementObject, and every attribute on the element is collected into
 * AnyAttr. The static table from BuildXmlMembers describes the same three members for code that
 * works from metadata, so a change to one path must be matched in the other.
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
    public class ImagingStatus20 : global::SharpOnvifCommon.Xml.XmlContract {
        
        private FocusStatus20 focusStatus20Field;
        
        private ImagingStatus20Extension extensionField;

        /// <summary>
        /// Gathers every attribute of the element with no name filter, because ReadXmlAttribute
        /// accepts each one.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order = 0)]
        public FocusStatus20 FocusStatus20 {
            get {
                return this.focusStatus20Field;
            }
            set {
                this.focusStatus20Field = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public ImagingStatus20Extension Extension {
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
            get { return "ImagingStatus20"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Children are written in schema order, FocusStatus20 then Extension, matching the Order
        /// values 0 and 1 on the properties and in BuildXmlMembers.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FocusStatus20", this.focusStatus20Field, "http://www.onvif.org/ver10/schema", "FocusStatus20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingStatus20Extension");
        }
        /// <summary>
        /// Returns true for every attribute, so none is rejected; each one is appended to
        /// anyAttrField, which EndXmlRead later passes to Trim.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// An element is taken only when both its local name and the ONVIF schema namespace match;
        /// a known name in another namespace, or any other name, returns false, so this class does
        /// not consume it.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FocusStatus20":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                    // The lambda supplies the fresh FocusStatus20 that ReadElementObject fills; a
                    // repeated element replaces the earlier value.
                    this.focusStatus20Field = reader.ReadElementObject(() => new FocusStatus20());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                    this.extensionField = reader.ReadElementObject(() => new ImagingStatus20Extension());
                    return true;
                default:
                    return false;
            }
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Built on first request and then shared by every ImagingStatus20 instance through
        /// XmlMembers.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // The ?? skips EnsureInitialized once the array is set; under a race EnsureInitialized
            // may run BuildXmlMembers more than once but stores only one result.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new ImagingStatus20();
        }
        /// <summary>
        /// Names, namespaces and order numbers here repeat those in WriteXmlContent and
        /// ReadXmlElement, so a rename has to be made in both places.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("FocusStatus20", XmlMemberKind.Element, typeof(FocusStatus20), typeof(FocusStatus20), XmlValueKind.Contract, false, "FocusStatus20", "http://www.onvif.org/ver10/schema", 0, true,
                    o => ((ImagingStatus20)o).FocusStatus20, (o, v) => ((ImagingStatus20)o).FocusStatus20 = (FocusStatus20)v, null, null,
                    () => new FocusStatus20(), () => new FocusStatus20(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(ImagingStatus20Extension), typeof(ImagingStatus20Extension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
                    o => ((ImagingStatus20)o).Extension, (o, v) => ((ImagingStatus20)o).Extension = (ImagingStatus20Extension)v, null, null,
                    () => new ImagingStatus20Extension(), () => new ImagingStatus20Extension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((ImagingStatus20)o).AnyAttr, (o, v) => ((ImagingStatus20)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null,
                    () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
