/*
 * Describes the color choices offered for on-screen display: a ColorOptions element, an IntRange
 * giving the allowed transparency, an optional OSDColorOptionsExtension for extra content, and any
 * attributes as raw XML. No attribute is declared, so every attribute read lands in the
 * any-attribute array and is written back unchanged. The three child elements are written in a
 * fixed sequence and matched on read by local name plus the ONVIF schema namespace. EndXmlRead is
 * called once reading is done, and a lazily built XmlMember table describes the same four members
 * for generic code.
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
    public class OSDColorOptions : XmlContract
    {
        
        private ColorOptions colorField;
        
        /// <summary>
        /// Unlike in OSDColor, where Transparent is a single int attribute, here it is an IntRange
        /// child element.
        /// </summary>
        private IntRange transparentField;
        
        /// <summary>
        /// Holds open-ended content; the OSDColorOptionsExtension reader accepts every child
        /// element and attribute it meets.
        /// </summary>
        private OSDColorOptionsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ColorOptions Color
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange Transparent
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public OSDColorOptionsExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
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
                return "OSDColorOptions";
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
        /// No attribute is declared, so only the collected extra attributes are written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The sequence matches Order 0 to 2. The last two arguments name each element's schema
        /// type, which is in the same namespace as the element.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transparent", this.transparentField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "OSDColorOptionsExtension");
        }

        /// <summary>
        /// Every attribute is appended whatever its name or namespace, and the method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Elements are matched in any order, and a repeated one overwrites the earlier value. An
        /// unknown child returns false to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "Color") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                this.colorField = reader.ReadElementObject<ColorOptions>(() => new ColorOptions());
                return true;
            }
            if (((reader.LocalName == "Transparent") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                this.transparentField = reader.ReadElementObject<IntRange>(() => new IntRange());
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                this.extensionField = reader.ReadElementObject<OSDColorOptionsExtension>(() => new OSDColorOptionsExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// A single Trim call on the attribute array after the Append calls made while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Built on the first call and shared afterwards. Concurrent first calls may build the
        /// table more than once, but every caller receives the one published array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Empty instance of this concrete type, for code that holds only an XmlContract.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new OSDColorOptions();
        }

        /// <summary>
        /// The element entries follow Order 0 to 2 and carry factories that build empty contracts.
        /// The AnyAttr entry also has order 0, an empty xmlName and a null namespace, and supplies
        /// arrayFactory to size its array.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    name: "Color", kind: XmlMemberKind.Element, elementType: typeof(ColorOptions), memberType: typeof(ColorOptions), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "Color", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 0, isValueType: true, getter: (o) => ((OSDColorOptions)o).Color, setter: (o, v) => ((OSDColorOptions)o).Color = (ColorOptions)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new ColorOptions(), constructFactory: () => new ColorOptions(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "Transparent", kind: XmlMemberKind.Element, elementType: typeof(IntRange), memberType: typeof(IntRange), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "Transparent", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 1, isValueType: true, getter: (o) => ((OSDColorOptions)o).Transparent, setter: (o, v) => ((OSDColorOptions)o).Transparent = (IntRange)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new IntRange(), constructFactory: () => new IntRange(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "Extension", kind: XmlMemberKind.Element, elementType: typeof(OSDColorOptionsExtension), memberType: typeof(OSDColorOptionsExtension), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "Extension", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 2, isValueType: true, getter: (o) => ((OSDColorOptions)o).Extension, setter: (o, v) => ((OSDColorOptions)o).Extension = (OSDColorOptionsExtension)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new OSDColorOptionsExtension(), constructFactory: () => new OSDColorOptionsExtension(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, elementType: typeof(System.Xml.XmlAttribute[]), memberType: typeof(System.Xml.XmlAttribute), valueKind: XmlValueKind.XmlAttribute, isArray: true, xmlName: "", xmlNamespace: null, order: 0, isValueType: true, getter: (o) => ((OSDColorOptions)o).AnyAttr, setter: (o, v) => ((OSDColorOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new System.Xml.XmlAttribute[] {}, constructFactory: null, arrayFactory: (n) => new System.Xml.XmlAttribute[n], attachmentGetter: null, attachmentSetter: null
                )
            };
        }
    }
}
