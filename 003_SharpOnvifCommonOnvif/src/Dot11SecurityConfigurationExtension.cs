/*
 * Holds arbitrary child elements and arbitrary attributes and round-trips both through the
 * XmlContract override hooks. Reading accepts every attribute and every child element without
 * checking name or namespace, appends each one to AnyAttr or Any, and then applies Trim to both
 * arrays. Writing emits the attributes with WriteAnyAttributes and the elements with WriteAny. A
 * lazily built static XmlMember table lists the two members with their getters, setters and array
 * factories.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11SecurityConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Dot11SecurityConfigurationExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Returns true for every attribute, so each one is appended to anyAttrField and none is
        /// reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Never returns false, so every child element of the extension, in any namespace, ends up
        /// in anyField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays were grown one item at a time by Append while reading, so both go through
        /// Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? returns the cached table; on the first call EnsureInitialized stores one array
        /// even if several threads call at once.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Dot11SecurityConfigurationExtension();

        /// <summary>
        /// Both entries carry index 0 and an empty name. They differ in member kind and element
        /// type (AnyElement with XmlElement, AnyAttribute with XmlAttribute), and each has an
        /// empty-array default and a createArray factory for length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((Dot11SecurityConfigurationExtension)o).Any, (o, v) => ((Dot11SecurityConfigurationExtension)o).Any = (System.Xml.XmlElement[])v,
                defaultFactory: () => new System.Xml.XmlElement[0], createArray: n => new System.Xml.XmlElement[n]),
            new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((Dot11SecurityConfigurationExtension)o).AnyAttr, (o, v) => ((Dot11SecurityConfigurationExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                defaultFactory: () => new System.Xml.XmlAttribute[0], createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
