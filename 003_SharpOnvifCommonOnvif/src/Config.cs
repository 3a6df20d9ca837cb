/*
 * Holds a named configuration whose Name and Type are XML attributes and whose parameter list is a
 * single Parameters element of type ItemList, and maps it to and from XML in the ONVIF schema
 * namespace. Type is a qualified name: QualifiedNameToString turns it into text on write and
 * ToQualifiedName turns it back on read. This type claims only the Name and Type attributes,
 * returns false for any other attribute and keeps no extra-attribute array. A static XmlMember
 * table, built lazily, describes the same three members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Config : XmlContract
    {
        private ItemList parametersField;
        private string nameField;
        /// <summary>
        /// Stored as a qualified name rather than as raw attribute text, so it is converted on
        /// every read and every write.
        /// </summary>
        private System.Xml.XmlQualifiedName typeField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public ItemList Parameters
        {
            get { return this.parametersField; }
            set { this.parametersField = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        [XmlAttribute]
        public System.Xml.XmlQualifiedName Type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        protected override string XmlTypeName
        {
            get { return "Config"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Both attributes are written with a null namespace, which matches the empty-namespace
            // check in ReadXmlAttribute.
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Parameters", this.parametersField, "http://www.onvif.org/ver10/schema", "ItemList");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    // Only unqualified attributes are taken; a Name attribute in any namespace
                    // falls through to return false.
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Type":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // The attribute text is resolved to a qualified name while the reader is
                        // on this attribute, not later.
                        this.typeField = reader.ToQualifiedName(reader.AttributeValue);
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // An ordinal comparison matches the exact, case-sensitive local name. Any other
            // element, and a Parameters element in another namespace, returns false.
            if (string.Equals(reader.LocalName, "Parameters", StringComparison.Ordinal))
            {
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The field is assigned, so a second Parameters element overwrites the first.
                    this.parametersField = reader.ReadElementObject(() => new ItemList());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the shared table once while the field is null and returns the same array on every
        /// later call.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Config();

        private static XmlMember[] BuildXmlMembers()
        {
            // Parameters is the only Contract entry, with default and create factories for
            // ItemList. Name and Type are Primitive attribute entries with a null namespace, order
            // 0 and no factories.
            return new XmlMember[]
            {
                new XmlMember(
                    local: "Parameters",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(ItemList),
                    itemType: typeof(ItemList),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    elementName: "Parameters",
                    ns: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    includeInSchema: false,
                    getValue: o => ((Config)o).Parameters,
                    setValue: (o, v) => ((Config)o).Parameters = (ItemList)v,
                    defaultValueIfMissing: () => new ItemList(),
                    createValue: () => new ItemList()
                ),
                new XmlMember(
                    local: "Name",
                    kind: XmlMemberKind.Attribute,
                    propertyType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    elementName: "Name",
                    ns: null,
                    order: 0,
                    includeInSchema: false,
                    getValue: o => ((Config)o).Name,
                    setValue: (o, v) => ((Config)o).Name = (string)v
                ),
                new XmlMember(
                    local: "Type",
                    kind: XmlMemberKind.Attribute,
                    propertyType: typeof(System.Xml.XmlQualifiedName),
                    itemType: typeof(System.Xml.XmlQualifiedName),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    elementName: "Type",
                    ns: null,
                    order: 0,
                    includeInSchema: false,
                    getValue: o => ((Config)o).Type,
                    setValue: (o, v) => ((Config)o).Type = (System.Xml.XmlQualifiedName)v
                )
            };
        }
    }
}
