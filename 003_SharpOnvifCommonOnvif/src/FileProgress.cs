/*
 * Maps the ONVIF FileProgress type: a FileName element and a float Progress element, plus open
 * content that keeps other child elements and all attributes as raw System.Xml nodes. Writing
 * emits the attributes first, then FileName, Progress and the kept elements, in that order.
 * Reading stores known elements in their fields and appends everything else to Any or AnyAttr.
 * EndXmlRead then passes both arrays through reader.Trim. The static member table lists all four
 * members, including the open-content ones.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FileProgress : XmlContract {
        private string fileNameField;
        private float progressField;
        /// <summary>
        /// Holds child elements other than FileName or Progress in the schema namespace, in the
        /// order they were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Holds every attribute read on the element, since ReadXmlAttribute claims all of them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "FileProgress";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FileName", this.fileNameField);
            // Progress is always written, as 0 when unset, using the writer's float-to-text
            // conversion.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Progress", writer.ToXml(this.progressField));
            // Kept unknown elements are written after Progress, so an element that was read before
            // FileName moves behind the known elements on a round trip.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Returns true for every attribute, so no attribute is ever reported as unhandled;
            // each one is read as a raw node and appended to AnyAttr.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FileName":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.fileNameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Progress":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The text goes through reader.ToSingle; a repeated Progress element
                        // overwrites the earlier value.
                        this.progressField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Reached for unknown names and for FileName or Progress in another namespace. Such
            // elements are kept in Any rather than rejected, so this method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Both arrays are finished here, after all attributes and children have been appended.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new FileProgress();

        /// <summary>
        /// Any uses order 2, after the two known elements, while AnyAttr, like the attribute
        /// members elsewhere, uses 0. The open-content entries have an empty name and no namespace,
        /// and supply array factories but no item factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("FileName", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "FileName", "http://www.onvif.org/ver10/schema", 0, false, o => ((FileProgress)o).FileName, (o, v) => ((FileProgress)o).FileName = (string)v),
                new XmlMember("Progress", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Progress", "http://www.onvif.org/ver10/schema", 1, false, o => ((FileProgress)o).Progress, (o, v) => ((FileProgress)o).Progress = (float)v, null, null, () => 0f, () => 0f),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((FileProgress)o).Any, (o, v) => ((FileProgress)o).Any = (System.Xml.XmlElement[])v, null, null, () => System.Array.Empty<System.Xml.XmlElement>(), null, (n) => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((FileProgress)o).AnyAttr, (o, v) => ((FileProgress)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => System.Array.Empty<System.Xml.XmlAttribute>(), null, (n) => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
