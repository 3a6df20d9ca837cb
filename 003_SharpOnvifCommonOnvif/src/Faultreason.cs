/*
 * Maps the SOAP 1.2 faultreason type: a list of Text elements, each a Reasontext contract, written
 * directly as children with no wrapper. Reading appends every matching Text child to the array,
 * and EndXmlRead passes the array through reader.Trim once all children are in. The static member
 * table describes the single repeated member.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Faultreason : XmlContract {
        /// <summary>
        /// Stays null if no Text child was read; a null array writes nothing.
        /// </summary>
        private Reasontext[] textField;
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("Text", Order=0)]
        public Reasontext[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        protected override string XmlTypeName => "faultreason";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.textField is not null) {
                for (int i = 0; i < this.textField.Length; i++) {
                    writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Text", this.textField[i], "http://www.w3.org/2003/05/soap-envelope", "reasontext");
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Only Text in the envelope namespace is taken; any other child is reported as not
            // handled.
            if (reader.LocalName == "Text" && reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                reader.Append(ref this.textField, reader.ReadElementObject(() => new Reasontext()));
                return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.textField);
        }

        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Faultreason();

        /// <summary>
        /// Text is the only member, at order 0. It has an empty-array default and a factory for
        /// Reasontext arrays of a given size.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Text", XmlMemberKind.Element, typeof(Reasontext[]), typeof(Reasontext), XmlValueKind.Contract, true, "Text", "http://www.w3.org/2003/05/soap-envelope", 0, false, o => ((Faultreason)o).Text, (o, v) => ((Faultreason)o).Text = (Reasontext[])v, null, null, () => System.Array.Empty<Reasontext>(), () => new Reasontext(), (n) => new Reasontext[n])
            };
        }
    }
}
