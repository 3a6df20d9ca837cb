/*
 * Describes a configuration's parameters, zero or more Messages entries and an optional Extension
 * as ONVIF schema elements. Name, fixed and maxInstances are unqualified attributes, and any other
 * attributes are kept in AnyAttr. On write, the attributes come first, with fixed written only
 * when its Specified flag is set, then Parameters, each Messages item and Extension in Order 0 to
 * 2. On read, each Messages element is appended to the array, any attribute not claimed by name
 * goes into AnyAttr, and EndXmlRead trims both arrays. A static XmlMember table, built lazily,
 * describes the same seven members.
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
    public class ConfigDescription : XmlContract
    {
        private ItemListDescription parametersField;
        /// <summary>
        /// Starts as null; each Messages element read is passed to Append together with this field.
        /// </summary>
        private ConfigDescriptionMessages[] messagesField;
        private ConfigDescriptionExtension extensionField;
        private System.Xml.XmlQualifiedName nameField;
        /// <summary>
        /// Only meaningful together with fixedFieldSpecified: a false here can be an explicit false
        /// or an attribute that was never present.
        /// </summary>
        private bool fixedField;
        private bool fixedFieldSpecified;
        /// <summary>
        /// Kept as text although the attribute is typed integer, so values pass through with no
        /// numeric parsing or range limit here.
        /// </summary>
        private string maxInstancesField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public ItemListDescription Parameters
        {
            get { return this.parametersField; }
            set { this.parametersField = value; }
        }

        [XmlElement("Messages", Order = 1)]
        public ConfigDescriptionMessages[] Messages
        {
            get { return this.messagesField; }
            set { this.messagesField = value; }
        }

        [XmlElement(Order = 2)]
        public ConfigDescriptionExtension Extension
        {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        [XmlAttribute]
        public System.Xml.XmlQualifiedName Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// The @ prefix lets the C# keyword fixed serve as the property name, so it matches the XML
        /// attribute name.
        /// </summary>
        [XmlAttribute]
        public bool @fixed
        {
            get { return this.fixedField; }
            set { this.fixedField = value; }
        }

        [XmlIgnore]
        public bool fixedSpecified
        {
            get { return this.fixedFieldSpecified; }
            set { this.fixedFieldSpecified = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string maxInstances
        {
            get { return this.maxInstancesField; }
            set { this.maxInstancesField = value; }
        }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName
        {
            get { return "ConfigDescription"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Name and maxInstances are passed to the writer even when they are null, whereas
            // fixed is guarded by its Specified flag.
            writer.WriteAttributeString(null, "Name", writer.QualifiedNameToString(this.nameField));
            if (this.fixedFieldSpecified)
            {
                writer.WriteAttributeString(null, "fixed", writer.ToXml(this.fixedField));
            }

            writer.WriteAttributeString(null, "maxInstances", this.maxInstancesField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Parameters", this.parametersField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            // A null array writes no Messages elements. Otherwise each item becomes its own
            // Messages element; for example, three items give three sibling elements in array
            // order.
            if (this.messagesField != null)
            {
                for (int i = 0; i < this.messagesField.Length; i++)
                {
                    // Messages items are written with a null type name and a null type namespace,
                    // unlike the other WriteElement calls in this class.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Messages", this.messagesField[i], null, null);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ConfigDescriptionExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.nameField = reader.ToQualifiedName(reader.AttributeValue);
                        return true;
                    }
                    break;
                // Reading fixed also marks it as specified, so a fixed value that was read in is
                // written back out.
                case "fixed":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.fixedField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "maxInstances":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // Taken as raw text, so a value such as 10 or 007 is stored exactly as it
                        // appears.
                        this.maxInstancesField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }

            // Any attribute not claimed above ends up here, including Name, fixed or maxInstances
            // in a non-empty namespace, so this method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Parameters":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.parametersField = reader.ReadElementObject(() => new ItemListDescription());
                        return true;
                    }
                    break;
                case "Messages":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each element is handed to Append instead of being assigned, so earlier
                        // Messages items are kept.
                        reader.Append(ref this.messagesField, reader.ReadElementObject(() => new ConfigDescriptionMessages()));
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The field is assigned, so a repeated Extension element replaces the one
                        // read before it.
                        this.extensionField = reader.ReadElementObject(() => new ConfigDescriptionExtension());
                        return true;
                    }
                    break;
            }
            // Unknown elements, and known names in another namespace, return false.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays that grew through Append during reading have Trim applied here; the
            // other fields hold single values and need no final step.
            reader.Trim(ref this.messagesField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Builds the shared table only while the field is null, then returns the same array to
            // every caller.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new ConfigDescription();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The arguments are positional. The two slots after the setter are null except for
            // fixed, where they read and write fixedSpecified, and the later slots hold the
            // default, create and array factories. Messages is the only element entry with isArray
            // true and a createArray factory sized by n, and here AnyAttr has includeInSchema set
            // to false.
            return new XmlMember[]
            {
                new XmlMember("Parameters", XmlMemberKind.Element, typeof(ItemListDescription), typeof(ItemListDescription), XmlValueKind.Contract, false, "Parameters", "http://www.onvif.org/ver10/schema", 0, false, o => ((ConfigDescription)o).Parameters, (o, v) => ((ConfigDescription)o).Parameters = (ItemListDescription)v, null, null, () => new ItemListDescription(), () => new ItemListDescription()),
                new XmlMember("Messages", XmlMemberKind.Element, typeof(ConfigDescriptionMessages[]), typeof(ConfigDescriptionMessages), XmlValueKind.Contract, true, "Messages", "http://www.onvif.org/ver10/schema", 1, false, o => ((ConfigDescription)o).Messages, (o, v) => ((ConfigDescription)o).Messages = (ConfigDescriptionMessages[])v, null, null, () => new ConfigDescriptionMessages[] {}, () => new ConfigDescriptionMessages(), static n => new ConfigDescriptionMessages[n]),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(ConfigDescriptionExtension), typeof(ConfigDescriptionExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, false, o => ((ConfigDescription)o).Extension, (o, v) => ((ConfigDescription)o).Extension = (ConfigDescriptionExtension)v, null, null, () => new ConfigDescriptionExtension(), () => new ConfigDescriptionExtension()),
                new XmlMember("Name", XmlMemberKind.Attribute, typeof(System.Xml.XmlQualifiedName), typeof(System.Xml.XmlQualifiedName), XmlValueKind.Primitive, false, "Name", null, 0, false, o => ((ConfigDescription)o).Name, (o, v) => ((ConfigDescription)o).Name = (System.Xml.XmlQualifiedName)v),
                new XmlMember("fixed", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "fixed", null, 0, false, o => ((ConfigDescription)o).@fixed, (o, v) => ((ConfigDescription)o).@fixed = (bool)v, o => ((ConfigDescription)o).fixedSpecified, (o, v) => ((ConfigDescription)o).fixedSpecified = v, () => false, () => false),
                new XmlMember("maxInstances", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "maxInstances", null, 0, false, o => ((ConfigDescription)o).maxInstances, (o, v) => ((ConfigDescription)o).maxInstances = (string)v),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((ConfigDescription)o).AnyAttr, (o, v) => ((ConfigDescription)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[] {}, null, static n => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
