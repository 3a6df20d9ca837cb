/*
 * Carries an optional documentation element and any number of arbitrary attributes for a WS-Topics
 * schema type, serialized through the XmlContract hooks. Every attribute read is kept in AnyAttr
 * and written back out by WriteXmlAttributes. The documentation element is the only child element
 * it recognizes. The XmlInclude attributes list TopicNamespaceType, TopicSetType and TopicType as
 * further types for the serializer to know.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    [XmlInclude(typeof(TopicNamespaceType))]
    [XmlInclude(typeof(TopicSetType))]
    [XmlInclude(typeof(TopicType))]
    public class ExtensibleDocumented : XmlContract
    {
        private Documentation documentationField;

        /// <summary>
        /// Grows by one entry for each attribute read; null when none was read or set.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
    
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlElement(Order=0)]
        public Documentation documentation
        {
            get
            {
                return this.documentationField;
            }
            set
            {
                this.documentationField = value;
            }
        }

        /// <remarks/>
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

        protected override string XmlTypeName => "ExtensibleDocumented";
        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "documentation", this.documentationField, "http://docs.oasis-open.org/wsn/t-1", "Documentation");
        }

        /// <summary>
        /// Accepts every attribute, whatever its name or namespace, and always returns true, so
        /// none is reported as unhandled; each one is appended to anyAttrField in read order.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "documentation":
                    // A documentation element outside the t-1 namespace is not consumed, and the
                    // method returns false.
                    if (!(reader.NamespaceUri != "http://docs.oasis-open.org/wsn/t-1"))
                    {
                        // A second documentation element replaces the first instead of being added
                        // to it.
                        this.documentationField = reader.ReadElementObject(() => new Documentation());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Called once reading ends, to pass the attribute array built by Append to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Defers to the base XmlContract instead of constructing an ExtensibleDocumented itself.
        /// </summary>
        public override XmlContract CreateXmlInstance() => base.CreateXmlInstance();

        /// <summary>
        /// AnyAttr is described with the AnyAttribute kind, an empty name and a null namespace,
        /// because it matches attributes without a fixed name. Only AnyAttr gets the array-length
        /// factory used for its XmlAttribute array.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("documentation", XmlMemberKind.Element, typeof(Documentation), typeof(Documentation), XmlValueKind.Contract, false, "documentation", "http://docs.oasis-open.org/wsn/t-1", 0, true, o => ((ExtensibleDocumented)o).documentation, (o, v) => ((ExtensibleDocumented)o).documentation = (Documentation)v, null, null, () => new Documentation(), () => new Documentation(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ExtensibleDocumented)o).AnyAttr, (o, v) => ((ExtensibleDocumented)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
