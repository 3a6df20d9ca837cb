/*
 * Describes a message layout as three item lists (Source, Key, Data), an optional extension, an
 * optional IsProperty flag and any foreign attributes, and reads and writes it as XML. Attributes
 * are written before content: IsProperty only when its Specified flag is set, then every collected
 * foreign attribute. On read, an IsProperty attribute with no namespace sets both the value and
 * the flag, every other attribute is kept in AnyAttr, and the four known child elements are
 * matched by name and namespace. After the read, Trim is called on the foreign attribute array,
 * and the static member table lists the same six members for metadata-driven processing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigDescriptionMessages))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MessageDescription : XmlContract
    {
        
        private ItemListDescription sourceField;
        
        private ItemListDescription keyField;
        
        private ItemListDescription dataField;
        
        private MessageDescriptionExtension extensionField;
        
        /// <summary>
        /// A bool cannot be null, so this value alone cannot tell a missing attribute from a false
        /// one; isPropertyFieldSpecified records that difference.
        /// </summary>
        private bool isPropertyField;
        
        /// <summary>
        /// Set to true when reading finds the attribute; code that sets IsProperty directly must
        /// also set IsPropertySpecified, or the attribute is not written.
        /// </summary>
        private bool isPropertyFieldSpecified;
        
        /// <summary>
        /// Collects every attribute not taken as IsProperty, grown through reader.Append during the
        /// read.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ItemListDescription Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ItemListDescription Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ItemListDescription Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MessageDescriptionExtension Extension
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsProperty
        {
            get
            {
                return this.isPropertyField;
            }
            set
            {
                this.isPropertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPropertySpecified
        {
            get
            {
                return this.isPropertyFieldSpecified;
            }
            set
            {
                this.isPropertyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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
        protected override string XmlTypeName { get { return "MessageDescription"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // With the flag false, no IsProperty attribute is written even when isPropertyField is
            // true.
            if ((this.isPropertyFieldSpecified == true))
            {
                // The attribute is written with a null namespace, which matches the reader's check
                // for an empty namespace URI.
                writer.WriteAttributeString(null, "IsProperty", writer.ToXml(this.isPropertyField));
            }
            // Written after IsProperty, so any foreign attributes follow it in the output.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The four elements are written in their Order values 0 to 3, and each member is
            // passed to WriteElement without a null check.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Key", this.keyField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MessageDescriptionExtension");
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only an IsProperty attribute with no namespace counts here; an IsProperty in any
            // other namespace is stored in AnyAttr like any other unknown attribute.
            if (((reader.LocalName == "IsProperty") 
                        && string.IsNullOrEmpty(reader.NamespaceUri)))
            {
                // Setting the flag along with the value means a read followed by a write emits the
                // attribute again, even when its value is false.
                this.isPropertyField = reader.ToBoolean(reader.AttributeValue);
                this.isPropertyFieldSpecified = true;
                return true;
            }
            // Every remaining attribute is kept, so this method never returns false and no
            // attribute is reported as unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Source":
                // Each known element is accepted only in the ONVIF schema namespace; a name match
                // in any other namespace breaks out of the switch and returns false.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.sourceField = reader.ReadElementObject<ItemListDescription>(() => new ItemListDescription());
                    return true;
                }
                break;
                case "Key":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    this.keyField = reader.ReadElementObject<ItemListDescription>(() => new ItemListDescription());
                    return true;
                }
                break;
                case "Data":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    this.dataField = reader.ReadElementObject<ItemListDescription>(() => new ItemListDescription());
                    return true;
                }
                break;
                case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // As with the other elements, a repeated Extension overwrites the earlier one,
                    // so the last one read is kept.
                    this.extensionField = reader.ReadElementObject<MessageDescriptionExtension>(() => new MessageDescriptionExtension());
                    return true;
                }
                break;
            }
            // Reached by any element name other than the four listed, and by a known name in the
            // wrong namespace.
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is built with Append in this class, so it is the only array
            // passed to Trim; the element fields are single values.
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// Uses the same pattern as the other contracts: the array is built once and shared, and
        /// after that the ?? returns it without calling LazyInitializer.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new MessageDescription(); }
        private static XmlMember[] BuildXmlMembers()
        {
            // Entries use positional arguments: the four elements carry orders 0 to 3, the
            // IsProperty entry also carries accessors for IsPropertySpecified, and the AnyAttr
            // entry has an empty local name, no namespace, and factories for an empty array and an
            // array of a given size.
            return new[] {
                new XmlMember("Source", XmlMemberKind.Element, typeof(ItemListDescription), typeof(ItemListDescription), XmlValueKind.Contract, false, "Source", "http://www.onvif.org/ver10/schema", 0, true, o => ((MessageDescription)o).Source, (o, v) => ((MessageDescription)o).Source = ((ItemListDescription)v), null, null, null, () => (new ItemListDescription())),
                new XmlMember("Key", XmlMemberKind.Element, typeof(ItemListDescription), typeof(ItemListDescription), XmlValueKind.Contract, false, "Key", "http://www.onvif.org/ver10/schema", 1, true, o => ((MessageDescription)o).Key, (o, v) => ((MessageDescription)o).Key = ((ItemListDescription)v), null, null, null, () => (new ItemListDescription())),
                new XmlMember("Data", XmlMemberKind.Element, typeof(ItemListDescription), typeof(ItemListDescription), XmlValueKind.Contract, false, "Data", "http://www.onvif.org/ver10/schema", 2, true, o => ((MessageDescription)o).Data, (o, v) => ((MessageDescription)o).Data = ((ItemListDescription)v), null, null, null, () => (new ItemListDescription())),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(MessageDescriptionExtension), typeof(MessageDescriptionExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((MessageDescription)o).Extension, (o, v) => ((MessageDescription)o).Extension = ((MessageDescriptionExtension)v), null, null, null, () => (new MessageDescriptionExtension())),
                new XmlMember("IsProperty", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "IsProperty", null, 0, true, o => ((MessageDescription)o).IsProperty, (o, v) => ((MessageDescription)o).IsProperty = ((bool)v), o => ((MessageDescription)o).IsPropertySpecified, (o, v) => ((MessageDescription)o).IsPropertySpecified = ((bool)v), null, () => (false)),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MessageDescription)o).AnyAttr, (o, v) => ((MessageDescription)o).AnyAttr = ((System.Xml.XmlAttribute[])v), null, null, null, () => (new System.Xml.XmlAttribute[0]), n => (new System.Xml.XmlAttribute[(int)n]))
            };
        }
    }
}
