/*
 * Describes an aspect-ratio transform made of optional Translate and Scale vectors, a float ratio
 * attribute, and open-ended extra elements and attributes. When reading, ratio is recognized only
 * when it has no namespace, and every other attribute goes to the any-attribute array. Translate
 * and Scale are recognized by name plus the ONVIF namespace, and every other element falls through
 * to the any-element array, so no element is ever refused. Writing emits ratio before the extra
 * attributes, then Translate, Scale and the extra elements, matching the Order values 0, 1 and 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AspectRatioTransformation : XmlContract
    {
        private Vector translateField;

        private Vector scaleField;

        private XmlElement[] anyField;

        /// <summary>
        /// A value type, so a ratio that was never read or set stays 0 rather than null.
        /// </summary>
        private float ratioField;

        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public Vector Translate
        {
            get
            {
                return this.translateField;
            }
            set
            {
                this.translateField = value;
            }
        }

        [XmlElement(Order=1)]
        public Vector Scale
        {
            get
            {
                return this.scaleField;
            }
            set
            {
                this.scaleField = value;
            }
        }

        [XmlAnyElement(Order=2)]
        public XmlElement[] Any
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
        public float ratio
        {
            get
            {
                return this.ratioField;
            }
            set
            {
                this.ratioField = value;
            }
        }

        [XmlAnyAttribute()]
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

        protected override string XmlTypeName { get { return "AspectRatioTransformation"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// ratio is always written, even when it was never set; a fresh instance writes the ToXml
        /// form of 0.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "ratio", writer.ToXml(this.ratioField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Translate", this.translateField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Scale", this.scaleField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The empty-namespace check keeps a namespaced attribute such as x:ratio from being
            // taken as the ratio; that attribute lands in the any-attribute array instead.
            if (((reader.LocalName == "ratio") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.ratioField = reader.ToSingle(reader.AttributeValue);
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Breaking out of the switch, rather than returning false, routes unknown names to the
            // any-element array, along with Translate or Scale in a foreign namespace. For
            // example, a Translate element in another namespace is kept as raw XML, and the
            // Translate property stays null.
            switch (reader.LocalName)
            {
                case "Translate":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // A second Translate element replaces the first, so only the last one read
                        // is kept.
                        this.translateField = reader.ReadElementObject(static () => new Vector());
                        return true;
                    }
                    break;
                case "Scale":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.scaleField = reader.ReadElementObject(static () => new Vector());
                        return true;
                    }
                    break;
            }
            // Reached for every element not matched above, so this method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Only the array fields are trimmed; Translate, Scale and ratio hold single values.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Built once and shared by every instance through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new AspectRatioTransformation(); }

        /// <summary>
        /// Entries follow declaration order. The ratio getter boxes the float to object and its
        /// setter unboxes it with a (float) cast, so passing anything other than a boxed float,
        /// such as a boxed double, throws InvalidCastException. Both default factories for ratio
        /// return a boxed 0f.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Translate", XmlMemberKind.Element, typeof(Vector), typeof(Vector), XmlValueKind.Contract, false, "Translate", "http://www.onvif.org/ver10/schema", 0, true, o => ((AspectRatioTransformation)o).Translate, (o, v) => ((AspectRatioTransformation)o).Translate = (Vector)v, null, null, static () => new SharpOnvifCommon.Onvif.Vector(), static () => new SharpOnvifCommon.Onvif.Vector(), null, null, null, null),
                new XmlMember("Scale", XmlMemberKind.Element, typeof(Vector), typeof(Vector), XmlValueKind.Contract, false, "Scale", "http://www.onvif.org/ver10/schema", 1, true, o => ((AspectRatioTransformation)o).Scale, (o, v) => ((AspectRatioTransformation)o).Scale = (Vector)v, null, null, static () => new SharpOnvifCommon.Onvif.Vector(), static () => new SharpOnvifCommon.Onvif.Vector(), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((AspectRatioTransformation)o).Any, (o, v) => ((AspectRatioTransformation)o).Any = (XmlElement[])v, null, null, static () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("ratio", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "ratio", null, 0, false, o => (object)((AspectRatioTransformation)o).ratio, (o, v) => ((AspectRatioTransformation)o).ratio = (float)v, null, null, static () => (object)0f, static () => (object)0f, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AspectRatioTransformation)o).AnyAttr, (o, v) => ((AspectRatioTransformation)o).AnyAttr = (XmlAttribute[])v, null, null, static () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
