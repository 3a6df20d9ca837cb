/*
 * Wraps one MotionExpression in the ONVIF MotionExpressionConfiguration type, along with wildcard
 * arrays for other child elements and attributes. ReadXmlElement hands a MotionExpression child in
 * the ONVIF schema namespace to ReadElementObject with a factory for the nested contract. Every
 * other child element and every attribute is appended to the wildcard arrays, which EndXmlRead
 * trims. Writing emits the wildcard attributes, then the MotionExpression element, then the
 * wildcard elements. A static member table, built on first use and shared by all instances,
 * describes the same three members.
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
    public class MotionExpressionConfiguration : XmlContract
    {
        /// <summary>
        /// Nested expression object; stays null unless a matching child is read or the property is
        /// set.
        /// </summary>
        private MotionExpression motionExpressionField;
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public MotionExpression MotionExpression
        {
            get
            {
                return this.motionExpressionField;
            }
            set
            {
                this.motionExpressionField = value;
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

        protected override string XmlTypeName { get { return "MotionExpressionConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // With no named attributes, output holds only what AnyAttr captured.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Passes the element name and namespace, then the schema type name MotionExpression in
            // the same ONVIF namespace. Writing this element before the wildcard elements matches
            // Order 0 and 1.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MotionExpression", this.motionExpressionField, "http://www.onvif.org/ver10/schema", "MotionExpression");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is appended to AnyAttr; no attribute name is singled out.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matches on local name, then namespace; MotionExpression in a different namespace
            // breaks out of the switch and goes to Any.
            string __localName = reader.LocalName;
            switch (__localName)
            {
                case "MotionExpression":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory gives ReadElementObject a fresh MotionExpression to fill; a
                        // second matching element replaces the first.
                        this.motionExpressionField = reader.ReadElementObject<MotionExpression>(() => new MotionExpression());
                        return true;
                    }
                    break;
            }

            // All remaining children land here, so the method returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are trimmed through their references after reading completes.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Shared across instances. A race may build the array more than once, but only the
            // stored one is returned.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            // Returns an empty configuration with no MotionExpression and null arrays.
            return new MotionExpressionConfiguration();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Lists MotionExpression (order 0), Any (order 1) and AnyAttr (attribute order 0). The
            // MotionExpression entry supplies two factories that each create an empty
            // MotionExpression, and the wildcard entries supply empty-array and sized-array
            // factories.
            return new XmlMember[] {
                new XmlMember("MotionExpression", XmlMemberKind.Element, typeof(MotionExpression), typeof(MotionExpression), XmlValueKind.Contract, false, "MotionExpression", "http://www.onvif.org/ver10/schema", 0, false, o => ((MotionExpressionConfiguration)o).MotionExpression, (o, v) => ((MotionExpressionConfiguration)o).MotionExpression = (MotionExpression)v, null, null, () => new MotionExpression(), () => new MotionExpression(), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((MotionExpressionConfiguration)o).Any, (o, v) => ((MotionExpressionConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MotionExpressionConfiguration)o).AnyAttr, (o, v) => ((MotionExpressionConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
