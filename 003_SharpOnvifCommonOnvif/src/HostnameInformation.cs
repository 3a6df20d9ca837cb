/*
 * Maps the ONVIF hostname record to and from XML through the XmlContract hooks. The record holds
 * whether the name came from DHCP, the name itself, an optional extension and any extra
 * attributes. WriteXmlAttributes emits the wildcard attributes, and WriteXmlContent writes
 * FromDHCP, Name and Extension in schema order. ReadXmlAttribute and ReadXmlElement each take one
 * attribute or child element at a time, and EndXmlRead finishes the collected attribute array. A
 * static XmlMember table describes the same members with typed getters and setters for generic
 * code; it is built lazily and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Every child element read or written below uses this same schema namespace, repeated as
    /// string literals rather than shared through a constant.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class HostnameInformation : XmlContract
    {
        /// <summary>
        /// Plain bool, so it reads false until a FromDHCP element is read or the property is set;
        /// an absent element cannot be told apart from an explicit false.
        /// </summary>
        private bool fromDHCPField;
        /// <summary>
        /// Stays null until a Name element is read or the property is set; WriteXmlContent passes
        /// it unchanged to WriteElementString.
        /// </summary>
        private string nameField;
        /// <summary>
        /// Null when no Extension element has been read and none was assigned.
        /// </summary>
        private HostnameInformationExtension extensionField;
        /// <summary>
        /// Collects every attribute handed to ReadXmlAttribute; null until the first one is
        /// appended.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order = 0)]
        public bool FromDHCP
        {
            get { return fromDHCPField; }
            set { fromDHCPField = value; }
        }

        /// <summary>
        /// DataType token describes the schema type for attribute-driven serialization; the
        /// hand-written read and write below pass the text through without normalizing it
        /// themselves.
        /// </summary>
        [XmlElement(DataType = "token", Order = 1)]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlElement(Order = 2)]
        public HostnameInformationExtension Extension
        {
            get { return extensionField; }
            set { extensionField = value; }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set { anyAttrField = value; }
        }

        protected override string XmlTypeName => "HostnameInformation";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only wildcard attributes exist on this type, so the attributes written are exactly what
        /// anyAttrField holds.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The three calls follow the schema sequence 0, 1, 2 and must stay in step with the
            // Order values above. FromDHCP becomes text through writer.ToXml, and ReadXmlElement
            // turns it back with reader.ToBoolean.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FromDHCP", writer.ToXml(fromDHCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "HostnameInformationExtension");
        }

        /// <summary>
        /// Every attribute is accepted: each one is appended to anyAttrField and the method returns
        /// true without checking its name or namespace.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matches on local name first, then on namespace. A FromDHCP element in another
            // namespace breaks out of the switch and reaches return false, as does any unknown
            // name, and no field changes. A repeated known element overwrites the value read
            // earlier.
            switch (reader.LocalName)
            {
                case "FromDHCP":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        fromDHCPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Name":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory lambda gives ReadElementObject a fresh extension to fill
                        // from the nested element.
                        extensionField = reader.ReadElementObject(() => new HostnameInformationExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs once reading ends; anyAttrField is passed by reference so Trim can replace the
        /// array it holds.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Shared by every instance and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized calls BuildXmlMembers only while the field is null. If threads
            // race, the builder may run more than once, but a single array is stored and returned
            // to all callers.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns an empty instance: FromDHCP is false, and Name, Extension and AnyAttr are null.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new HostnameInformation();
        }

        /// <summary>
        /// Lists the four members in property order. Each getter and setter casts its XmlContract
        /// argument to HostnameInformation, so another contract type throws InvalidCastException;
        /// the FromDHCP setter also unboxes, so a null value throws. FromDHCP defaults to false,
        /// Extension to a new empty extension and AnyAttr to an empty array, while Name has no
        /// default. createArray builds an attribute array of length n; for example, n = 2 gives two
        /// null slots.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember(
                    name: "FromDHCP",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(bool),
                    itemType: typeof(bool),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    xmlElementName: "FromDHCP",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isRequired: false,
                    getter: (XmlContract o) => ((HostnameInformation)o).FromDHCP,
                    setter: (XmlContract o, object v) => ((HostnameInformation)o).FromDHCP = (bool)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => false,
                    defaultFactory: () => false,
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Name",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    xmlElementName: "Name",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isRequired: true,
                    getter: (XmlContract o) => ((HostnameInformation)o).Name,
                    setter: (XmlContract o, object v) => ((HostnameInformation)o).Name = (string)v,
                    newItem: null,
                    itemName: null,
                    getDefault: null,
                    defaultFactory: null,
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Extension",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(HostnameInformationExtension),
                    itemType: typeof(HostnameInformationExtension),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "Extension",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    isRequired: true,
                    getter: (XmlContract o) => ((HostnameInformation)o).Extension,
                    setter: (XmlContract o, object v) => ((HostnameInformation)o).Extension = (HostnameInformationExtension)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new HostnameInformationExtension(),
                    defaultFactory: () => new HostnameInformationExtension(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    memberType: typeof(XmlAttribute[]),
                    itemType: typeof(XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isArray: true,
                    xmlElementName: "",
                    elementNamespace: null,
                    order: 0,
                    isRequired: true,
                    getter: (XmlContract o) => ((HostnameInformation)o).AnyAttr,
                    setter: (XmlContract o, object v) => ((HostnameInformation)o).AnyAttr = (XmlAttribute[])v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new XmlAttribute[0],
                    defaultFactory: null,
                    createArray: (Func<int, Array>)(n => new XmlAttribute[n]),
                    resizeArray: null,
                    createItem: null
                )
            };
        }
    }
}
