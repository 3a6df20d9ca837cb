/*
 * Maps the FieldOfView type from the ONVIF schema namespace, which carries two float values, hfov
 * and vfov, as attributes with no child content. Values are converted to and from text by
 * writer.ToXml and reader.ToSingle. The static member table describes both as attribute members.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FieldOfView : XmlContract {
        /// <summary>
        /// Both floats default to 0 and are always written, since a float has no unset state. An
        /// attribute missing on read leaves its field as it was.
        /// </summary>
        private float hfovField;
        private float vfovField;
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float hfov {
            get {
                return this.hfovField;
            }
            set {
                this.hfovField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float vfov {
            get {
                return this.vfovField;
            }
            set {
                this.vfovField = value;
            }
        }

        protected override string XmlTypeName => "FieldOfView";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // The null namespace writes the attribute unqualified. This matches the read side,
            // which accepts hfov and vfov only with an empty namespace.
            writer.WriteAttributeString(null, "hfov", writer.ToXml(this.hfovField));
            writer.WriteAttributeString(null, "vfov", writer.ToXml(this.vfovField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "hfov":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.hfovField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "vfov":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.vfovField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // A qualified hfov or vfov, or any other attribute, falls through to false and is not
            // stored.
            return false;
        }

        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new FieldOfView();

        /// <summary>
        /// Both attribute members use order 0, since attribute order has no meaning in XML, and
        /// both factories yield 0f.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("hfov", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "hfov", null, 0, false, o => ((FieldOfView)o).hfov, (o, v) => ((FieldOfView)o).hfov = (float)v, null, null, () => 0f, () => 0f),
                new XmlMember("vfov", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "vfov", null, 0, false, o => ((FieldOfView)o).vfov, (o, v) => ((FieldOfView)o).vfov = (float)v, null, null, () => 0f, () => 0f)
            };
        }
    }
}
