/*
 * Maps the ONVIF Space1DDescription element, a URI string plus an XRange FloatRange, to and from
 * XML. Writing emits URI then XRange in schema order. Reading fills one field per matching child
 * element and rejects anything else by returning false. A lazily built XmlMember table describes
 * the same two members with typed getters and setters for generic use.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Space1DDescription : XmlContract {
        private string uRIField;
        private FloatRange xRangeField;
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange XRange {
            get {
                return this.xRangeField;
            }
            set {
                this.xRangeField = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "Space1DDescription";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Both elements are written in Order sequence whether or not the fields are set; handling
        /// of a null value is left to the writer.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "URI", this.uRIField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", this.xRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// A URI or XRange in another namespace returns false immediately, as does any other
        /// element; with no catch-all array, unknown content is never stored.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "URI")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                this.uRIField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "XRange")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                // Replaces any XRange read earlier, so if the element repeats only the last one is
                // kept.
                this.xRangeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                return true;
            }

            return false;
        }
        /// <summary>
        /// Built once on first use through LazyInitializer and shared by all instances.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Space1DDescription();
        private static XmlMember[] BuildXmlMembers() => [new XmlMember("URI", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "URI", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((Space1DDescription)o).URI, (XmlContract o, object? v) => ((Space1DDescription)o).URI = (string)v!, null, null, null, null, null, null, null, null), new XmlMember("XRange", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "XRange", "http://www.onvif.org/ver10/schema", 1, false, (XmlContract o) => ((Space1DDescription)o).XRange, (XmlContract o, object? v) => ((Space1DDescription)o).XRange = (FloatRange)v!, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null) ];

    }
}
