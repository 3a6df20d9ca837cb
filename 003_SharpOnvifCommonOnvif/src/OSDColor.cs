/*
 * Represents an on-screen-display color: a Color child element, an optional integer Transparent
 * attribute guarded by a Specified flag, and any other attributes kept as raw XmlAttribute
 * objects. WriteXmlAttributes writes the attributes and WriteXmlContent writes the Color element.
 * On read, each attribute goes to ReadXmlAttribute and each child element to ReadXmlElement, and
 * EndXmlRead then runs once on the collected attribute array. A lazily built XmlMember table
 * describes the same three members for generic code.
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
    public class OSDColor : XmlContract
    {
        
        private Color colorField;
        
        /// <summary>
        /// Only written when transparentFieldSpecified is true. Setting Transparent to 0 or 50 on
        /// its own emits nothing until TransparentSpecified is also set.
        /// </summary>
        private int transparentField;
        
        private bool transparentFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Color Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Transparent
        {
            get
            {
                return this.transparentField;
            }
            set
            {
                this.transparentField = value;
            }
        }
        
        /// <summary>
        /// Not serialized itself. Reading a Transparent attribute sets it to true, and
        /// WriteXmlAttributes checks it before writing the value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransparentSpecified
        {
            get
            {
                return this.transparentFieldSpecified;
            }
            set
            {
                this.transparentFieldSpecified = value;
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
                return "OSDColor";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Transparent is written with a null namespace, that is, unqualified, and every collected
        /// extra attribute follows it.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (this.transparentFieldSpecified)
            {
                // ToXml turns the int into attribute text. With Transparent at 50 and the flag
                // set, the element carries Transparent="50".
                writer.WriteAttributeString(null, "Transparent", writer.ToXml(this.transparentField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "Color");
        }

        /// <summary>
        /// Transparent matches only when it is unqualified, mirroring the null namespace used on
        /// write. A Transparent attribute in any namespace goes to anyAttrField like every other
        /// unknown attribute. The method returns true in every case, so no attribute is reported as
        /// unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (((reader.LocalName == "Transparent") 
                        && String.IsNullOrEmpty(reader.NamespaceUri)))
            {
                this.transparentField = reader.ToInt32(reader.AttributeValue);
                this.transparentFieldSpecified = true;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only Color in the ONVIF schema namespace is consumed; any other child returns false to
        /// the caller. A second Color element replaces the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "Color") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                this.colorField = reader.ReadElementObject<Color>(() => new Color());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after reading and makes a single Trim call on the attribute array that the Append
        /// calls above built up.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new OSDColor();
        }

        /// <summary>
        /// The Transparent entry links specifiedGetter and specifiedSetter to TransparentSpecified,
        /// so generic code follows the same flag rule as WriteXmlAttributes. AnyAttr is an array
        /// entry whose arrayFactory allocates an XmlAttribute array of the requested length.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    name: "Color", kind: XmlMemberKind.Element, elementType: typeof(Color), memberType: typeof(Color), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "Color", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 0, isValueType: false, getter: (o) => ((OSDColor)o).Color, setter: (o, v) => ((OSDColor)o).Color = (Color)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new Color(), constructFactory: () => new Color(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "Transparent", kind: XmlMemberKind.Attribute, elementType: typeof(int), memberType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, xmlName: "Transparent", xmlNamespace: null, order: 0, isValueType: true, getter: (o) => ((OSDColor)o).Transparent, setter: (o, v) => ((OSDColor)o).Transparent = (int)v, specifiedGetter: (o) => ((OSDColor)o).TransparentSpecified, specifiedSetter: (o, v) => ((OSDColor)o).TransparentSpecified = (bool)v, defaultFactory: () => default(int), constructFactory: () => default(int), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, elementType: typeof(System.Xml.XmlAttribute[]), memberType: typeof(System.Xml.XmlAttribute), valueKind: XmlValueKind.XmlAttribute, isArray: true, xmlName: "", xmlNamespace: null, order: 0, isValueType: true, getter: (o) => ((OSDColor)o).AnyAttr, setter: (o, v) => ((OSDColor)o).AnyAttr = (System.Xml.XmlAttribute[])v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new System.Xml.XmlAttribute[] {}, constructFactory: null, arrayFactory: (n) => new System.Xml.XmlAttribute[n], attachmentGetter: null, attachmentSetter: null
                )
            };
        }
    }
}
