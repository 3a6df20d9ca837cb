/*
 * Models an ONVIF pacs Attribute: a Name and a Value carried as unqualified XML attributes, plus
 * extra child elements and extra attributes kept as raw XmlElement and XmlAttribute arrays.
 * Writing emits Name, then Value, then the extra attributes, and the element content is only the
 * extra elements. Reading sends each attribute and child element through the override hooks, and
 * anything that is not an unqualified Name or Value is appended to a catch-all array. EndXmlRead
 * then passes both arrays to reader.Trim.
 */
#nullable disable

using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/pacs")]
    public class OnvifAttribute : XmlContract
    {
        /// <summary>
        /// Holds every child element read, in arrival order; WriteXmlContent writes it out as the
        /// element's whole content.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private string nameField;

        private string valueField;

        /// <summary>
        /// Holds all other attributes, including a Name or Value that carries a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        protected override string XmlTypeName
        {
            get
            {
                return "Attribute";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/pacs";
            }
        }

        /// <summary>
        /// Both named attributes use a null namespace, which matches the empty-namespace test in
        /// ReadXmlAttribute.
        /// </summary>
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Value", this.valueField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every attribute, so none is refused. For example, Name="door" sets
        /// nameField, while a namespaced x:Name breaks out of the switch and lands in anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Value":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.valueField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            // Reached for unknown attributes and for a qualified Name or Value; the array is
            // passed by ref so Append can replace it.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every child element, whatever its name or namespace, is appended to anyField, and the
        /// method returns true for each.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays were built through ref by Append and are handed to reader.Trim in the same
        /// way.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? returns the cached table without calling LazyInitializer; concurrent first calls
        /// may each run BuildXmlMembers, but only one array is stored and returned.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() =>
            s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new OnvifAttribute();

        /// <summary>
        /// Four descriptors in property order (Any, Name, Value, AnyAttr). Each getter and setter
        /// lambda casts its target to OnvifAttribute, and the two array members also get an
        /// empty-array factory and a sized one such as n =&gt; new XmlElement[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember(@"Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, @"", null, 0, false, o => ((OnvifAttribute)o).Any, (o, v) => ((OnvifAttribute)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), new XmlMember(@"Name", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, @"Name", null, 0, false, o => ((OnvifAttribute)o).Name, (o, v) => ((OnvifAttribute)o).Name = (string)v, null, null, null, null, null, null, null, null), new XmlMember(@"Value", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, @"Value", null, 0, true, o => ((OnvifAttribute)o).Value, (o, v) => ((OnvifAttribute)o).Value = (string)v, null, null, null, null, null, null, null, null), new XmlMember(@"AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, @"", null, 0, true, o => ((OnvifAttribute)o).AnyAttr, (o, v) => ((OnvifAttribute)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
}
