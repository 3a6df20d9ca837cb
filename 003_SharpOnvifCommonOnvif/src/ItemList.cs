/*
 * Models an ONVIF item list: any number of SimpleItem and ElementItem children, an optional
 * Extension, and arbitrary attributes, converted to and from XML through XmlContract hooks.
 * Writing emits AnyAttr as attributes, then every SimpleItem, every ElementItem and finally
 * Extension, matching the Order values 0 to 2. Reading sends each element by local name and schema
 * namespace, appending to the two item arrays and replacing Extension. EndXmlRead trims the three
 * arrays that the read hooks fill by Append. A static XmlMember table built on first use describes
 * the same four members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The property order and the Order values must stay in step with WriteXmlContent, which writes
    /// every SimpleItem before any ElementItem.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ItemList : XmlContract
    {
        /// <summary>
        /// One entry for each SimpleItem element read or to be written.
        /// </summary>
        private ItemListSimpleItem[] simpleItemField;
        private ItemListElementItem[] elementItemField;
        private ItemListExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[]? s_xmlMembers;

        [XmlElement("SimpleItem", Order=0)]
        public ItemListSimpleItem[] SimpleItem
        {
            get { return this.simpleItemField; }
            set { this.simpleItemField = value; }
        }

        [XmlElement("ElementItem", Order=1)]
        public ItemListElementItem[] ElementItem
        {
            get { return this.elementItemField; }
            set { this.elementItemField = value; }
        }

        [XmlElement(Order=2)]
        public ItemListExtension Extension
        {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        [XmlAnyAttribute]
        public global::System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName => "ItemList";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Null arrays are skipped. Items are written with a null type name and namespace,
            // unlike Extension, which passes ItemListExtension. Example: two SimpleItem entries
            // and one ElementItem entry produce SimpleItem, SimpleItem and ElementItem, then the
            // Extension call.
            if ((this.simpleItemField != null))
            {
                for (int i = 0; (i < this.simpleItemField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "SimpleItem", this.simpleItemField[i], null, null);
                }
            }
            if ((this.elementItemField != null))
            {
                for (int i = 0; (i < this.elementItemField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ElementItem", this.elementItemField[i], null, null);
                }
            }
            // Called whether or not extensionField is null.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ItemListExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted because the method returns true, and each one is
            // appended to anyAttrField.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Returns true once it has consumed an element. A known local name in another namespace
        /// breaks out of the switch and returns false, the same as an unknown name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SimpleItem":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each SimpleItem is built as a new ItemListSimpleItem, filled by
                    // ReadElementObject and then appended, so repeated elements add up.
                    reader.Append(ref this.simpleItemField, reader.ReadElementObject(() => new ItemListSimpleItem()));
                    return true;
                case "ElementItem":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    reader.Append(ref this.elementItemField, reader.ReadElementObject(() => new ItemListElementItem()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Extension holds a single value, so a later Extension element overwrites an
                    // earlier one.
                    this.extensionField = reader.ReadElementObject(() => new ItemListExtension());
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Each array filled by Append in the read hooks is passed to Trim, so a new repeated
            // member needs the same pairing.
            reader.Trim(ref this.simpleItemField);
            reader.Trim(ref this.elementItemField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The null check skips EnsureInitialized after the first build. If threads race,
            // BuildXmlMembers may run more than once, but one result is kept and shared by all
            // instances.
            return (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers))!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh default ItemList.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ItemList();

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow the property order and carry the Order values 0 to 2, with AnyAttr at
            // 0. The two item arrays supply an empty-array factory, a factory that creates one new
            // item, and a sized-array factory. AnyAttr supplies the first and last of these but
            // has no single-item factory.
            return new XmlMember[]
            {
                new XmlMember(
                    "SimpleItem",
                    XmlMemberKind.Element,
                    typeof(ItemListSimpleItem[]),
                    typeof(ItemListSimpleItem),
                    XmlValueKind.Contract,
                    true,
                    "SimpleItem",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    true,
                    (o) => ((ItemList)o).SimpleItem,
                    (o, v) => ((ItemList)o).SimpleItem = (ItemListSimpleItem[])v!,
                    null,
                    null,
                    () => Array.Empty<ItemListSimpleItem>(),
                    () => new ItemListSimpleItem(),
                    (n) => new ItemListSimpleItem[n],
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "ElementItem",
                    XmlMemberKind.Element,
                    typeof(ItemListElementItem[]),
                    typeof(ItemListElementItem),
                    XmlValueKind.Contract,
                    true,
                    "ElementItem",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    (o) => ((ItemList)o).ElementItem,
                    (o, v) => ((ItemList)o).ElementItem = (ItemListElementItem[])v!,
                    null,
                    null,
                    () => Array.Empty<ItemListElementItem>(),
                    () => new ItemListElementItem(),
                    (n) => new ItemListElementItem[n],
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "Extension",
                    XmlMemberKind.Element,
                    typeof(ItemListExtension),
                    typeof(ItemListExtension),
                    XmlValueKind.Contract,
                    false,
                    "Extension",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    true,
                    (o) => ((ItemList)o).Extension,
                    (o, v) => ((ItemList)o).Extension = (ItemListExtension?)v!,
                    null,
                    null,
                    () => new ItemListExtension(),
                    () => new ItemListExtension(),
                    null,
                    null,
                    null,
                    null
                ),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(global::System.Xml.XmlAttribute[]),
                    typeof(global::System.Xml.XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    (o) => ((ItemList)o).AnyAttr,
                    (o, v) => ((ItemList)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    null,
                    null,
                    () => Array.Empty<global::System.Xml.XmlAttribute>(),
                    null,
                    (n) => new global::System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null
                )
            };
        }
    }
}
