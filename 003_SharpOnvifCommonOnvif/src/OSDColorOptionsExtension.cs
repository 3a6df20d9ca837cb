/*
 * Holds arbitrary extension content as raw XML. Every child element and every attribute met while
 * reading is appended to one of two arrays, nothing is rejected, and both arrays are written back
 * as they are. EndXmlRead trims both arrays once reading finishes. A lazily built XmlMember table
 * lists the same two array members for generic code.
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
    public class OSDColorOptionsExtension : XmlContract
    {
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;
        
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
                return "OSDColorOptionsExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the collected elements back out; nothing is added around them.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true, so unlike the readers of the other contracts, this one consumes
        /// every child element whatever its name or namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the element array and then the attribute array, one call for each of the two
        /// Append paths.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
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
            return new OSDColorOptionsExtension();
        }

        /// <summary>
        /// Both entries are arrays with an empty xmlName and a null namespace. Any has kind
        /// AnyElement and AnyAttr has kind AnyAttribute, and each arrayFactory allocates an array
        /// of the requested length for generic code.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    name: "Any", kind: XmlMemberKind.AnyElement, elementType: typeof(System.Xml.XmlElement[]), memberType: typeof(System.Xml.XmlElement), valueKind: XmlValueKind.XmlElement, isArray: true, xmlName: "", xmlNamespace: null, order: 0, isValueType: false, getter: (o) => ((OSDColorOptionsExtension)o).Any, setter: (o, v) => ((OSDColorOptionsExtension)o).Any = (System.Xml.XmlElement[])v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new System.Xml.XmlElement[] {}, constructFactory: null, arrayFactory: (n) => new System.Xml.XmlElement[n], attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, elementType: typeof(System.Xml.XmlAttribute[]), memberType: typeof(System.Xml.XmlAttribute), valueKind: XmlValueKind.XmlAttribute, isArray: true, xmlName: "", xmlNamespace: null, order: 0, isValueType: true, getter: (o) => ((OSDColorOptionsExtension)o).AnyAttr, setter: (o, v) => ((OSDColorOptionsExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new System.Xml.XmlAttribute[] {}, constructFactory: null, arrayFactory: (n) => new System.Xml.XmlAttribute[n], attachmentGetter: null, attachmentSetter: null
                )
            };
        }
    }
}
