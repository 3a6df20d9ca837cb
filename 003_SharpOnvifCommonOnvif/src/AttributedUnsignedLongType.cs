/*
 * Maps a WS-Addressing element whose text is an unsigned 64-bit number, along with any number of
 * arbitrary attributes. The number is converted to XML text by the writer and parsed back by the
 * reader. Attributes are gathered into an array during reading and passed to reader.Trim at the
 * end. The member table gives the value a default of 0UL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
    public class AttributedUnsignedLongType : XmlContract
    {
        /// <summary>
        /// Holds 0 until ReadXmlText assigns it, which matches the 0UL defaults in the member
        /// table.
        /// </summary>
        private ulong valueField;

        private XmlAttribute[] anyAttrField;

        [XmlText]
        public ulong Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "AttributedUnsignedLongType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The writer turns the number into its XML text form, for example 42 becomes the text
            // 42, before writing it as element content.
            writer.WriteText(writer.ToXml(this.valueField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void ReadXmlText(IXmlReader reader, string text)
        {
            // How badly formed or out-of-range text is handled depends on reader.ToUInt64; this
            // method just assigns whatever it returns.
            this.valueField = reader.ToUInt64(text);
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
            return;
        }

        private static XmlMember[]? s_xmlMembers;

        public static new IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new AttributedUnsignedLongType();

        /// <summary>
        /// The Value setter unboxes with a ulong cast, so passing null throws a
        /// NullReferenceException instead of storing zero. Both default factories return 0UL for
        /// that reason.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                propertyName: "Value",
                kind: XmlMemberKind.Text,
                memberType: typeof(ulong),
                itemType: typeof(ulong),
                itemValueKind: XmlValueKind.Primitive,
                isNullable: false,
                order: 0,
                useSpecified: false,
                getValue: (__o) => ((AttributedUnsignedLongType)__o).Value,
                setValue: (__o, __v) => ((AttributedUnsignedLongType)__o).Value = (ulong)__v!,
                defaultValue: static () => 0UL,
                singleElementDefaultValue: static () => 0UL),
            new XmlMember(
                propertyName: "AnyAttr",
                kind: XmlMemberKind.AnyAttribute,
                memberType: typeof(XmlAttribute[]),
                itemType: typeof(XmlAttribute),
                itemValueKind: XmlValueKind.XmlAttribute,
                isNullable: true,
                useSpecified: true,
                getValue: (__o) => ((AttributedUnsignedLongType)__o).AnyAttr,
                setValue: (__o, __v) => ((AttributedUnsignedLongType)__o).AnyAttr = (XmlAttribute[])__v!,
                defaultValue: () => Array.Empty<XmlAttribute>(),
                createArray: (__count) => new XmlAttribute[__count])
        };
    }
}
