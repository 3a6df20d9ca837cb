/*
 * Maps the ONVIF Space2DDescription element, a URI plus XRange and YRange FloatRange values, to
 * and from XML. It has the same shape as the one-dimensional description plus a second range.
 * Writing emits URI, XRange and YRange in schema order, and reading stores each matching child and
 * returns false for anything else. A lazily built XmlMember table describes the three members.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Space2DDescription : XmlContract {
        private string uRIField;
        private FloatRange xRangeField;
        /// <summary>
        /// Second axis range, written and read exactly like XRange but under the YRange element
        /// name.
        /// </summary>
        private FloatRange yRangeField;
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange YRange {
            get {
                return this.yRangeField;
            }
            set {
                this.yRangeField = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "Space2DDescription";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// The order URI, XRange, YRange matches the Order values 0, 1 and 2 on the properties;
        /// both ranges are written with the FloatRange schema type name.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "URI", this.uRIField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", this.xRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YRange", this.yRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// Checks local name before namespace, so a known name in a foreign namespace is rejected
        /// instead of being matched against the next name; each range element gets its own new
        /// FloatRange, and a repeat overwrites the earlier value.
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
                this.xRangeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                return true;
            }
            if ((reader.LocalName == "YRange")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                this.yRangeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                return true;
            }

            return false;
        }
        /// <summary>
        /// Cached once per type; EnsureInitialized publishes a single array even when several
        /// threads make the first call at the same time.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Space2DDescription();
        /// <summary>
        /// Each entry pairs the XML name, schema namespace and order with casting getter and setter
        /// delegates; the two FloatRange entries also carry factories that create an empty
        /// FloatRange.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [new XmlMember("URI", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "URI", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((Space2DDescription)o).URI, (XmlContract o, object? v) => ((Space2DDescription)o).URI = (string)v!, null, null, null, null, null, null, null, null), new XmlMember("XRange", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "XRange", "http://www.onvif.org/ver10/schema", 1, false, (XmlContract o) => ((Space2DDescription)o).XRange, (XmlContract o, object? v) => ((Space2DDescription)o).XRange = (FloatRange)v!, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("YRange", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "YRange", "http://www.onvif.org/ver10/schema", 2, false, (XmlContract o) => ((Space2DDescription)o).YRange, (XmlContract o, object? v) => ((Space2DDescription)o).YRange = (FloatRange)v!, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null) ];
    }
}
