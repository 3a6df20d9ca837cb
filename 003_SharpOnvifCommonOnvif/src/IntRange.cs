/*
 * Maps the IntRange schema type, an integer pair held as Min and Max child elements in the ONVIF
 * schema namespace. WriteXmlContent always writes both, Min first, and ReadXmlElement parses each
 * matching element with ToInt32; the member table gives them order 0 and 1. Values are stored as
 * read, and nothing here compares Min with Max.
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
    public class IntRange : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// An int, so a range read without a Min element keeps 0 rather than marking the value
        /// absent.
        /// </summary>
        private int minField;
        
        private int maxField;
        
        [XmlElement(Order=0)]
        public int Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public int Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        protected override string XmlTypeName {
            get { return "IntRange"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        /// <summary>
        /// Both elements are written even when zero, since an int has no null state; a range with
        /// Min 0 and Max 10 yields Min "0" then Max "10".
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", writer.ToXml(this.minField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", writer.ToXml(this.maxField));
        }
        /// <summary>
        /// Returns false for an unknown name, or for Min or Max in another namespace; a repeated
        /// element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Min":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                    this.minField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Max":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                    this.maxField = reader.ToInt32(reader.ReadElementText());
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// No EndXmlRead override appears here, as neither field is gathered with Append.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new IntRange();
        }
        private static XmlMember[] BuildXmlMembers() {
            // Both entries carry default(int) factories, the same zero a field keeps when its
            // element is absent.
            return new[] {
                new XmlMember("Min", XmlMemberKind.Element, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "Min", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((IntRange)o).Min, (o, v) => ((IntRange)o).Min = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null),
                new XmlMember("Max", XmlMemberKind.Element, typeof(System.Int32), typeof(System.Int32), XmlValueKind.Primitive, false, "Max", "http://www.onvif.org/ver10/schema", 1, false,
                    o => ((IntRange)o).Max, (o, v) => ((IntRange)o).Max = (int)v, null, null,
                    () => default(int), () => default(int), null, null, null, null)
            };
        }
    }
}
