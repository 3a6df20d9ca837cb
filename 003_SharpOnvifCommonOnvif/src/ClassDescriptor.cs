/*
 * Describes how an object is classified for ONVIF XML: a list of class candidates, an extension, a
 * list of type-likelihood entries, and any extension elements. Each repeated ClassCandidate or
 * Type element is parsed into its own object and appended to the matching array as it arrives, so
 * reading fills the arrays in document order. EndXmlRead then trims all three arrays. Writing
 * emits the arrays item by item around the Extension element, and the static member table
 * describes the same layout with array factories for metadata-based processing.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ClassDescriptor : XmlContract {
        /// <summary>
        /// One item per ClassCandidate element read, kept in document order.
        /// </summary>
        private ClassCandidate[] classCandidateField;
        private ClassDescriptorExtension extensionField;
        /// <summary>
        /// Holds the Type elements as StringLikelihood objects, one per element.
        /// </summary>
        private StringLikelihood[] typeField;
        private System.Xml.XmlElement[] anyField;
        
        [XmlElement("ClassCandidate", Order=0)]
        public ClassCandidate[] ClassCandidate {
            get {
                return this.classCandidateField;
            }
            set {
                this.classCandidateField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public ClassDescriptorExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [XmlElement("Type", Order=2)]
        public StringLikelihood[] Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAnyElement(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "ClassDescriptor";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// A null or empty array writes no elements. Output order is every ClassCandidate, then
        /// Extension, then every Type, then Any, matching Order 0 to 3.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.classCandidateField != null) {
                for (int pIndex = 0; pIndex < this.classCandidateField.Length; pIndex++) {
                    // Each item is written as its own ClassCandidate element with the
                    // ClassCandidate schema type, so items come back one by one through
                    // ReadXmlElement.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ClassCandidate", this.classCandidateField[pIndex], "http://www.onvif.org/ver10/schema", "ClassCandidate");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ClassDescriptorExtension");
            if (this.typeField != null) {
                for (int pIndex = 0; pIndex < this.typeField.Length; pIndex++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.typeField[pIndex], "http://www.onvif.org/ver10/schema", "StringLikelihood");
                }
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Each recognised name is matched only in the ONVIF schema namespace. For example, reading
        /// two ClassCandidate elements, one Extension and one Type leaves two items in
        /// ClassCandidate, the Extension object set, and one item in Type. An element with any
        /// other name or namespace is appended to Any instead, so every child is consumed and true
        /// is returned.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "ClassCandidate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        reader.Append(ref this.classCandidateField, reader.ReadElementObject(() => new ClassCandidate()));
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Unlike the two arrays, a repeated Extension element replaces the earlier
                        // one.
                        this.extensionField = reader.ReadElementObject(() => new ClassDescriptorExtension());
                        return true;
                    }
                    break;
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        reader.Append(ref this.typeField, reader.ReadElementObject(() => new StringLikelihood()));
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims each of the three arrays that Append fills during reading; Extension is a single
        /// object and needs no trimming.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.classCandidateField);
            reader.Trim(ref this.typeField);
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Created on first request and reused by every ClassDescriptor.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ??= BuildXmlMembers();
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ClassDescriptor();

        private static XmlMember[] BuildXmlMembers() {
            // For the array members, createMissingValue gives an empty array, createDefaultValue
            // gives a single new item, and createArray builds an array of length n. Extension
            // falls back to a new ClassDescriptorExtension in both the missing and default cases.
            return new[] {
                new XmlMember("ClassCandidate", XmlMemberKind.Element, typeof(ClassCandidate[]), typeof(ClassCandidate), XmlValueKind.Contract, isArray: true, elementName: "ClassCandidate", @namespace: "http://www.onvif.org/ver10/schema", order: 0, isRequired: true, getValue: static o => ((ClassDescriptor)o).ClassCandidate, setValue: static (o, v) => ((ClassDescriptor)o).ClassCandidate = (ClassCandidate[])v, createMissingValue: static () => new ClassCandidate[0], createDefaultValue: static () => new ClassCandidate(), createArray: static n => new ClassCandidate[n], itemType: null, emptyArray: null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(ClassDescriptorExtension), typeof(ClassDescriptorExtension), XmlValueKind.Contract, isArray: false, elementName: "Extension", @namespace: "http://www.onvif.org/ver10/schema", order: 1, isRequired: true, getValue: static o => ((ClassDescriptor)o).Extension, setValue: static (o, v) => ((ClassDescriptor)o).Extension = (ClassDescriptorExtension)v, createMissingValue: static () => new ClassDescriptorExtension(), createDefaultValue: static () => new ClassDescriptorExtension(), createArray: null, itemType: null, emptyArray: null),
                new XmlMember("Type", XmlMemberKind.Element, typeof(StringLikelihood[]), typeof(StringLikelihood), XmlValueKind.Contract, isArray: true, elementName: "Type", @namespace: "http://www.onvif.org/ver10/schema", order: 2, isRequired: true, getValue: static o => ((ClassDescriptor)o).Type, setValue: static (o, v) => ((ClassDescriptor)o).Type = (StringLikelihood[])v, createMissingValue: static () => new StringLikelihood[0], createDefaultValue: static () => new StringLikelihood(), createArray: static n => new StringLikelihood[n], itemType: null, emptyArray: null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, elementName: "", @namespace: null, order: 3, isRequired: false, getValue: static o => ((ClassDescriptor)o).Any, setValue: static (o, v) => ((ClassDescriptor)o).Any = (System.Xml.XmlElement[])v, createMissingValue: static () => new System.Xml.XmlElement[0], createDefaultValue: null, createArray: static n => new System.Xml.XmlElement[n], itemType: null, emptyArray: null),
            };
        }

    }
}
