/*
 * Represents one candidate classification of an object for ONVIF XML: a class type, the likelihood
 * that the object belongs to it, and any extension elements. EnumXml converts the enum to and from
 * its XML text, and the reader and writer helpers convert the float. Unrecognised child elements
 * are kept as raw XML in Any and trimmed when reading finishes. The static member table describes
 * the same three members in the same order for metadata-based processing.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ClassCandidate : XmlContract {
        private ClassType typeField;
        /// <summary>
        /// Zero when the element is absent, matching the member table's missing value.
        /// </summary>
        private float likelihoodField;
        private System.Xml.XmlElement[] anyField;
        
        [XmlElement(Order=0)]
        public ClassType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public float Likelihood {
            get {
                return this.likelihoodField;
            }
            set {
                this.likelihoodField = value;
            }
        }
        
        [XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "ClassCandidate";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Type and Likelihood are written on every call, even when left at their defaults, and any
        /// extension elements follow, matching Order 0, 1 and 2.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(this.likelihoodField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Type and Likelihood are recognised only in the ONVIF schema namespace. Any other
        /// element, including those names in another namespace, is appended to Any, so every
        /// element is consumed and the method returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The element text is parsed into a ClassType by EnumXml.ParseClassType,
                        // the counterpart of the EnumXml.ToXml call used when writing.
                        this.typeField = EnumXml.ParseClassType(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Likelihood":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.likelihoodField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Cached on first request and shared across all instances.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ??= BuildXmlMembers();
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ClassCandidate();

        private static XmlMember[] BuildXmlMembers() {
            // Type falls back to ClassType.Animal when missing or defaulted, and Likelihood falls
            // back to 0. The values callback gives EnumXml's list of ClassType values for metadata
            // users.
            return new[] {
                new XmlMember("Type", XmlMemberKind.Element, typeof(ClassType), typeof(ClassType), XmlValueKind.Enum, isArray: false, elementName: "Type", @namespace: "http://www.onvif.org/ver10/schema", order: 0, isRequired: false, getValue: static o => ((ClassCandidate)o).Type, setValue: static (o, v) => ((ClassCandidate)o).Type = (ClassType)v, createMissingValue: static () => ClassType.Animal, createDefaultValue: static () => ClassType.Animal, createArray: null, itemType: null, emptyArray: null, values: static () => EnumXml.ValuesOfClassType()),
                new XmlMember("Likelihood", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, isArray: false, elementName: "Likelihood", @namespace: "http://www.onvif.org/ver10/schema", order: 1, isRequired: false, getValue: static o => ((ClassCandidate)o).Likelihood, setValue: static (o, v) => ((ClassCandidate)o).Likelihood = (float)v, createMissingValue: static () => 0F, createDefaultValue: static () => 0F, createArray: null, itemType: null, emptyArray: null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, elementName: "", @namespace: null, order: 2, isRequired: false, getValue: static o => ((ClassCandidate)o).Any, setValue: static (o, v) => ((ClassCandidate)o).Any = (System.Xml.XmlElement[])v, createMissingValue: static () => new System.Xml.XmlElement[0], createDefaultValue: null, createArray: static n => new System.Xml.XmlElement[n], itemType: null, emptyArray: null),
            };
        }

    }
}
