/*
 * Holds an open list of arbitrary XML elements, used as the type of the Extension of
 * IrCutFilterAutoAdjustmentOptions. It keeps whatever child elements it reads and writes them back
 * through WriteAny. It has no named members and no attribute hooks, and its metadata table has a
 * single AnyElement entry.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class IrCutFilterAutoAdjustmentOptionsExtension : XmlContract
    {
        /// <summary>
        /// Holds every child element that ReadXmlElement reads.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;
        private static XmlMember[]? s_xmlMembers;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public global::System.Xml.XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        protected override string XmlTypeName => "IrCutFilterAutoAdjustmentOptionsExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so every child element is consumed and appended to anyField,
        /// whatever its name or namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Pairs with the Append in ReadXmlElement, the only place this array is filled during
            // reading.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The static table is built on the first call, and the null check skips
            // EnsureInitialized after that.
            return (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers))!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new IrCutFilterAutoAdjustmentOptionsExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // The single entry has an empty name and a null namespace, and supplies an empty-array
            // factory and a sized-array factory for the Any array.
            return new XmlMember[]
            {
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(global::System.Xml.XmlElement[]),
                    typeof(global::System.Xml.XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    0,
                    false,
                    (o) => ((IrCutFilterAutoAdjustmentOptionsExtension)o).Any,
                    (o, v) => ((IrCutFilterAutoAdjustmentOptionsExtension)o).Any = (global::System.Xml.XmlElement[])v!,
                    null,
                    null,
                    () => Array.Empty<global::System.Xml.XmlElement>(),
                    null,
                    (n) => new global::System.Xml.XmlElement[n],
                    null,
                    null,
                    null
                )
            };
        }
    }
}
