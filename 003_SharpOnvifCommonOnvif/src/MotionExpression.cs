/*
 * Reads and writes the ONVIF MotionExpression type: an Expression child element holding text, an
 * unqualified Type attribute, and wildcard arrays for all other elements and attributes. While
 * reading, each attribute passes through ReadXmlAttribute and each child through ReadXmlElement. A
 * name match counts only if the namespace matches too, and anything else falls through to the
 * wildcard arrays, which EndXmlRead then trims. Writing emits Type and then the wildcard
 * attributes, followed by the Expression element and then the wildcard elements. A static member
 * table, built on first use, lists the same four members for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MotionExpression : XmlContract
    {
        /// <summary>
        /// Raw text of the Expression child, stored as read; nothing here parses or checks the
        /// expression.
        /// </summary>
        private string expressionField;
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Value of the Type attribute, read and written without a namespace.
        /// </summary>
        private string typeField;
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public string Expression
        {
            get
            {
                return this.expressionField;
            }
            set
            {
                this.expressionField = value;
            }
        }

        [XmlAnyElement(Order=1)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName { get { return "MotionExpression"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // A null namespace writes Type unqualified, the only form ReadXmlAttribute accepts
            // back into this field.
            writer.WriteAttributeString(null, "Type", this.typeField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Expression is written before the wildcard elements, matching Order 0 and 1.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Expression", this.expressionField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            string __localName = reader.LocalName;
            switch (__localName)
            {
                case "Type":
                    // IsNullOrEmpty treats both a null and an empty namespace as unqualified. A
                    // Type attribute bound to a namespace fails this test and is stored in AnyAttr
                    // instead.
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.typeField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }

            // Every attribute not taken above is kept, and the hook returns true in all cases.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            string __localName = reader.LocalName;
            switch (__localName)
            {
                case "Expression":
                    // Only an Expression element in the ONVIF schema namespace fills the field;
                    // Expression in another namespace breaks out and is appended to Any.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ReadElementText supplies the element's text, and a later Expression
                        // element replaces the earlier value.
                        this.expressionField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }

            // Every child not consumed above ends here, so the method returns true for every
            // element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both wildcard arrays are passed by reference so Trim can replace them after reading.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Built once on first call and then shared. Concurrent first calls may build more than
            // once, but all get the stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            // Returns an empty instance: no Expression, no Type and null wildcard arrays.
            return new MotionExpression();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Elements and attributes are numbered separately. Expression and Any take 0 and 1
            // from their Order values, while Type and AnyAttr both use 0. Expression and Type are
            // primitive string members, so their factory arguments are all null.
            return new XmlMember[] {
                new XmlMember("Expression", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Expression", "http://www.onvif.org/ver10/schema", 0, false, o => ((MotionExpression)o).Expression, (o, v) => ((MotionExpression)o).Expression = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((MotionExpression)o).Any, (o, v) => ((MotionExpression)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("Type", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Type", null, 0, true, o => ((MotionExpression)o).Type, (o, v) => ((MotionExpression)o).Type = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MotionExpression)o).AnyAttr, (o, v) => ((MotionExpression)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
