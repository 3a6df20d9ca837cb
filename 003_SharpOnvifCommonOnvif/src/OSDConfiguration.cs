/*
 * Maps an ONVIF on-screen display configuration to and from XML. It adds six schema elements and a
 * catch-all attribute array on top of whatever DeviceEntity reads and writes. Writing emits the
 * base attributes, then the wildcard attributes, then the base content, then the elements in
 * schema order 0 to 5. Reading goes through per-attribute and per-element hooks. Elements with
 * known names in the ONVIF schema namespace are captured here, everything else goes to the base,
 * and EndXmlRead trims the collected attributes. A lazily built, shared XmlMember table describes
 * the same members for metadata-driven code.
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
    public class OSDConfiguration : DeviceEntity
    {
        /// <summary>
        /// Backing store for AnyAttr, kept as a field because the reader appends to it and trims it
        /// by reference during parsing.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// The Order values 0 to 5 fix the element sequence; WriteXmlContent writes in the same
        /// order by hand and BuildXmlMembers repeats the numbers, so the three must change
        /// together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public OSDReference VideoSourceConfigurationToken { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public OSDType Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public OSDPosConfiguration Position { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public OSDTextConfiguration TextString { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public OSDImgConfiguration Image { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public OSDConfigurationExtension Extension { get; set; }

        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

        protected override string XmlTypeName { get { return "OSDConfiguration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Attributes owned by DeviceEntity are written before the wildcard ones, so recognised
        /// attributes come ahead of any carried-over unknown attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);

            writer.WriteAnyAttributes(this.AnyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);

            // Base content comes first, so inherited elements precede these six in the output.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoSourceConfigurationToken", this.VideoSourceConfigurationToken, "http://www.onvif.org/ver10/schema", "OSDReference");
            // Type is a value type, so on every call it is converted to text through EnumXml and
            // written as a plain string element, unlike the object-valued elements around it.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.Type));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.Position, "http://www.onvif.org/ver10/schema", "OSDPosConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TextString", this.TextString, "http://www.onvif.org/ver10/schema", "OSDTextConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Image", this.Image, "http://www.onvif.org/ver10/schema", "OSDImgConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.Extension, "http://www.onvif.org/ver10/schema", "OSDConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // An attribute the base recognises is consumed there; any other attribute, whatever
            // its name or namespace, is kept in AnyAttr, so this method always reports the
            // attribute as handled.
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }

            // Append works on the field by reference, which is why AnyAttr is backed by an
            // explicit field instead of an auto-property.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case accepts the element only when it is in the ONVIF schema namespace; a
            // matching local name in another namespace breaks out to base.ReadXmlElement, as does
            // any unknown name.
            switch (reader.LocalName)
            {
            case "VideoSourceConfigurationToken":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The factory gives a fresh nested contract for each element read; if the
                    // element appears twice, the later value replaces the earlier one rather than
                    // merging with it.
                    this.VideoSourceConfigurationToken = reader.ReadElementObject(() => new OSDReference());
                    return true;
                }
                break;
            case "Type":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The element text is converted by EnumXml.ParseOSDType, and how unrecognised
                    // text is treated is left to that method.
                    this.Type = EnumXml.ParseOSDType(reader.ReadElementText());
                    return true;
                }
                break;
            case "Position":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Position = reader.ReadElementObject(() => new OSDPosConfiguration());
                    return true;
                }
                break;
            case "TextString":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.TextString = reader.ReadElementObject(() => new OSDTextConfiguration());
                    return true;
                }
                break;
            case "Image":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Image = reader.ReadElementObject(() => new OSDImgConfiguration());
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Extension = reader.ReadElementObject(() => new OSDConfigurationExtension());
                    return true;
                }
                break;
            }

            return base.ReadXmlElement(reader);
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Base cleanup runs first, then the wildcard attribute array collected by
            // ReadXmlAttribute is trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Cached member table, built on first use and shared by all instances.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The null check skips the initializer once the cache is set; under a race
            // EnsureInitialized may run BuildXmlMembers more than once but publishes a single
            // array.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a new empty instance so generic code can create this type without naming it.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new OSDConfiguration();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // One descriptor per member, with lambdas that cast the untyped instance to
            // OSDConfiguration; the contract members supply new instances from their factories,
            // while Type supplies OSDType.Text and gets its value list from
            // EnumXml.ValuesOfOSDType.
            var local = new[]
            {
                new XmlMember("VideoSourceConfigurationToken", XmlMemberKind.Element, typeof(OSDReference), typeof(OSDReference), XmlValueKind.Contract, false, "VideoSourceConfigurationToken", "http://www.onvif.org/ver10/schema", 0, false, o => ((OSDConfiguration)o).VideoSourceConfigurationToken, (i, v) => ((OSDConfiguration)i).VideoSourceConfigurationToken = (OSDReference)v, null, null, () => new OSDReference(), () => new OSDReference(), null, null, null, null),
                new XmlMember("Type", XmlMemberKind.Element, typeof(OSDType), typeof(OSDType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 1, false, o => ((OSDConfiguration)o).Type, (i, v) => ((OSDConfiguration)i).Type = (OSDType)v, null, null, () => OSDType.Text, () => OSDType.Text, null, () => EnumXml.ValuesOfOSDType(), null, null),
                new XmlMember("Position", XmlMemberKind.Element, typeof(OSDPosConfiguration), typeof(OSDPosConfiguration), XmlValueKind.Contract, false, "Position", "http://www.onvif.org/ver10/schema", 2, false, o => ((OSDConfiguration)o).Position, (i, v) => ((OSDConfiguration)i).Position = (OSDPosConfiguration)v, null, null, () => new OSDPosConfiguration(), () => new OSDPosConfiguration(), null, null, null, null),
                new XmlMember("TextString", XmlMemberKind.Element, typeof(OSDTextConfiguration), typeof(OSDTextConfiguration), XmlValueKind.Contract, false, "TextString", "http://www.onvif.org/ver10/schema", 3, true, o => ((OSDConfiguration)o).TextString, (i, v) => ((OSDConfiguration)i).TextString = (OSDTextConfiguration)v, null, null, () => new OSDTextConfiguration(), () => new OSDTextConfiguration(), null, null, null, null),
                new XmlMember("Image", XmlMemberKind.Element, typeof(OSDImgConfiguration), typeof(OSDImgConfiguration), XmlValueKind.Contract, false, "Image", "http://www.onvif.org/ver10/schema", 4, true, o => ((OSDConfiguration)o).Image, (i, v) => ((OSDConfiguration)i).Image = (OSDImgConfiguration)v, null, null, () => new OSDImgConfiguration(), () => new OSDImgConfiguration(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(OSDConfigurationExtension), typeof(OSDConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, o => ((OSDConfiguration)o).Extension, (i, v) => ((OSDConfiguration)i).Extension = (OSDConfigurationExtension)v, null, null, () => new OSDConfigurationExtension(), () => new OSDConfigurationExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((OSDConfiguration)o).AnyAttr, (i, v) => ((OSDConfiguration)i).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };

            // The local descriptors are combined with DeviceEntity's table, so the result also
            // covers the inherited members.
            return XmlMember.Combine(DeviceEntity.GetXmlMembers(), local);
        }
    }
}
