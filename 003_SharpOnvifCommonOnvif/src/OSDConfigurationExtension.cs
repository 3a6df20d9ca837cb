/*
 * Holds an open-ended extension point of the OSD configuration that has no named members and keeps
 * every child element and attribute it reads. Reading appends each item to one of two arrays, and
 * EndXmlRead trims both once input is done. Writing emits the attributes, then the elements. As a
 * direct XmlContract subclass it calls no base hooks, and its member table lists only the two
 * wildcards.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationExtension : XmlContract
    {
        /// <summary>
        /// Both arrays are fields so the reader can append to and trim them by reference.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
        public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }

        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

        protected override string XmlTypeName { get { return "OSDConfigurationExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.AnyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.Any);
        }

        /// <summary>
        /// Every attribute is accepted as a wildcard, so this always returns true and nothing is
        /// passed to a base handler.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element, regardless of name or namespace, is appended to Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trimming runs once after all items are read, and covers both arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Same lazy pattern as OSDConfiguration: after the first call the cached array is
            // returned without touching the initializer.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new OSDConfigurationExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Unlike OSDConfiguration, this table is not combined with a base table; it holds just
            // the two wildcard descriptors, each with an empty-array factory and a sized-array
            // factory.
            return new[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((OSDConfigurationExtension)o).Any, (i, v) => ((OSDConfigurationExtension)i).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((OSDConfigurationExtension)o).AnyAttr, (i, v) => ((OSDConfigurationExtension)i).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
