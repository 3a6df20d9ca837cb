/*
 * Maps a WS-Addressing element whose text is a URI string, along with any number of arbitrary
 * attributes. The text is written and read unchanged. Attributes are appended one at a time during
 * reading and passed to reader.Trim when the element ends. WriteXmlAttributes runs before
 * WriteXmlContent, so the attributes come out before the text.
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
    public class AttributedURIType : XmlContract
    {
        private string valueField;

        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// The anyURI data type is declared, but the value is a plain string. Nothing here checks
        /// that it is a valid URI.
        /// </summary>
        [XmlText(DataType="anyURI")]
        public string Value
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

        protected override string XmlTypeName => "AttributedURIType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Written exactly as stored, with no escaping or normalising done in this method.
            writer.WriteText(this.valueField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is kept, including ones in the WS-Addressing namespace, because this
            // type defines no named attributes.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void ReadXmlText(IXmlReader reader, string text)
        {
            // The text is stored exactly as received: no trimming, validation or conversion to a
            // Uri.
            this.valueField = text;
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

        public override XmlContract CreateXmlInstance() => new AttributedURIType();

        /// <summary>
        /// Uses named arguments, so parameters that are left out take their declared defaults. For
        /// AnyAttr, the empty-array default and createArray give the array a start value and a way
        /// to size it.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                propertyName: "Value",
                kind: XmlMemberKind.Text,
                memberType: typeof(string),
                itemType: typeof(string),
                itemValueKind: XmlValueKind.Primitive,
                isNullable: false,
                order: 0,
                useSpecified: false,
                getValue: (__o) => ((AttributedURIType)__o).Value,
                setValue: (__o, __v) => ((AttributedURIType)__o).Value = (string)__v!),
            new XmlMember(
                propertyName: "AnyAttr",
                kind: XmlMemberKind.AnyAttribute,
                memberType: typeof(XmlAttribute[]),
                itemType: typeof(XmlAttribute),
                itemValueKind: XmlValueKind.XmlAttribute,
                isNullable: true,
                useSpecified: true,
                getValue: (__o) => ((AttributedURIType)__o).AnyAttr,
                setValue: (__o, __v) => ((AttributedURIType)__o).AnyAttr = (XmlAttribute[])__v!,
                defaultValue: () => Array.Empty<XmlAttribute>(),
                createArray: (__count) => new XmlAttribute[__count])
        };
    }
}
