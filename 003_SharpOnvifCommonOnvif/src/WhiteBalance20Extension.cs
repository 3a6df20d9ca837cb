/*
 * Wraps a list of arbitrary XML elements, used as the Extension child of WhiteBalance20, and
 * passes every child element through unchanged on read and on write.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalance20Extension : XmlContract
    {

        /// <summary>
        /// Starts null, receives each child element as it is read, and is trimmed when reading
        /// ends.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [XmlAnyElement(Order=0)]
        public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }

        protected override string XmlTypeName => "WhiteBalance20Extension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// There is no name or namespace test: every child element is appended, so this always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim takes the array by reference, so the field may be replaced with a new array.
            reader.Trim(ref this.anyField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new WhiteBalance20Extension();

        /// <summary>
        /// A single AnyElement entry with an empty name and a null namespace, plus a factory that
        /// makes arrays of n elements.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    0,
                    false,
                    static o => ((WhiteBalance20Extension)o).Any,
                    static (o,v) => ((WhiteBalance20Extension)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    static () => new System.Xml.XmlElement[0],
                    null,
                    static n => new System.Xml.XmlElement[n],
                    null,
                    null,
                    null)
            };
        }
    }
}

#pragma warning restore CS1591
