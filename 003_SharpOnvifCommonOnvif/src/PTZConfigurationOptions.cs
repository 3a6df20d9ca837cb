/*
 * Holds PTZ configuration options: coordinate spaces, a timeout range, direction-control options,
 * ramp values and an extension. It maps them to and from XML, handling attributes and child
 * elements separately. ReadXmlAttribute parses an unqualified PTZRamps list and routes every other
 * attribute to AnyAttr. ReadXmlElement fills the four known child fields by name and namespace and
 * routes the rest to Any. EndXmlRead passes both catch-all arrays back to the reader, writing
 * mirrors the reading, and a lazily built static member table lists all seven members for code
 * working through XmlMembers.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZConfigurationOptions : XmlContract
{
    
    /// <summary>
    /// Required by the member table (isNullable false), like PTZTimeout below.
    /// </summary>
    private PTZSpaces spacesField;

    private DurationRange pTZTimeoutField;

    /// <summary>
    /// Child elements not matching a known name and namespace; they are written between PTZTimeout
    /// and PTControlDirection.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private PTControlDirectionOptions pTControlDirectionField;

    private PTZConfigurationOptions2 extensionField;

    /// <summary>
    /// Ramp values travel in a single list-valued attribute, not in child elements.
    /// </summary>
    private int[] pTZRampsField;

    /// <summary>
    /// Every attribute except an unqualified PTZRamps ends up here.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public PTZSpaces Spaces
    {
        get
        {
            return this.spacesField;
        }
        set
        {
            this.spacesField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DurationRange PTZTimeout
    {
        get
        {
            return this.pTZTimeoutField;
        }
        set
        {
            this.pTZTimeoutField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public PTControlDirectionOptions PTControlDirection
    {
        get
        {
            return this.pTControlDirectionField;
        }
        set
        {
            this.pTControlDirectionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public PTZConfigurationOptions2 Extension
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
    
    /// <summary>
    /// The whole array becomes one attribute value, not one attribute per entry.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int[] PTZRamps
    {
        get
        {
            return this.pTZRampsField;
        }
        set
        {
            this.pTZRampsField = value;
        }
    }
    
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
    
    #region IXmlSerializable Support
        protected override string XmlTypeName => "PTZConfigurationOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // A null array passes a null value to WriteAttributeString. Otherwise each int is
            // converted with ToXml and the strings are joined by JoinList, so { 1, 2, 3 } produces
            // one attribute value built from three pieces.
            writer.WriteAttributeString(null, "PTZRamps", this.pTZRampsField == null ? null : writer.JoinList(Array.ConvertAll(this.pTZRampsField, x => writer.ToXml(x))));
            // Extra attributes are written after PTZRamps, whatever order they were read in.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The write order follows the Order attributes: Spaces, PTZTimeout, Any,
            // PTControlDirection, Extension. Unknown elements therefore come out between
            // PTZTimeout and PTControlDirection, wherever they appeared in the input.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Spaces", this.spacesField, "http://www.onvif.org/ver10/schema", "PTZSpaces");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZTimeout", this.pTZTimeoutField, "http://www.onvif.org/ver10/schema", "DurationRange");
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTControlDirection", this.pTControlDirectionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionOptions");
            // The final pair equals the XmlTypeNamespace and XmlTypeName of
            // PTZConfigurationOptions2, while the element itself is named Extension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZConfigurationOptions2");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Any namespaced attribute is kept unparsed, even one whose local name is PTZRamps.
            // For example, a PTZRamps attribute in another namespace goes to anyAttrField and
            // leaves pTZRampsField unchanged.
            if (!string.IsNullOrEmpty(reader.NamespaceUri))
            {
                reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

            switch (reader.LocalName)
            {
                case "PTZRamps":
                    // The reader splits the attribute text and each piece is converted with
                    // ToInt32, so three pieces give a three-element array. A repeated PTZRamps
                    // attribute replaces the earlier array.
                    this.pTZRampsField = Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToInt32(x));
                    return true;
                default:
                    // Unqualified attributes with other names are kept as well; every branch
                    // returns true.
                    reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
                    return true;
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each known element needs the schema namespace as well as the name; for example, a
            // Spaces element from another namespace goes to Any.
            switch (reader.LocalName)
            {
                case "Spaces" when reader.NamespaceUri == XmlTypeNamespace:
                    // A fresh PTZSpaces is built for each occurrence, so a repeated Spaces element
                    // replaces the earlier value.
                    this.spacesField = reader.ReadElementObject(() => new PTZSpaces());
                    return true;
                case "PTZTimeout" when reader.NamespaceUri == XmlTypeNamespace:
                    this.pTZTimeoutField = reader.ReadElementObject(() => new DurationRange());
                    return true;
                case "PTControlDirection" when reader.NamespaceUri == XmlTypeNamespace:
                    this.pTControlDirectionField = reader.ReadElementObject(() => new PTControlDirectionOptions());
                    return true;
                case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                    this.extensionField = reader.ReadElementObject(() => new PTZConfigurationOptions2());
                    return true;
                default:
                    // All other elements are appended to anyField, and the method returns true in
                    // every case.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // After reading, both catch-all arrays are passed by ref so the reader can replace
            // either one.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    #endregion

    #region Contract Member Metadata
        /// <summary>
        /// One table for all instances; it stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            if (s_xmlMembers is not null)
            {
                // Once the table is published, it is returned without going through
                // LazyInitializer.
                return s_xmlMembers;
            }

            // If threads race, BuildXmlMembers may run more than once, but EnsureInitialized keeps
            // one array and hands that same array to every caller.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            // Gives metadata-driven code an empty instance to fill in.
            return new PTZConfigurationOptions();
        }

        /// <summary>
        /// PTZRamps is described as a Primitive attribute with isArray false, so the whole int[]
        /// counts as one value, and it has no factory delegates. AnyAttr is an AnyAttribute array
        /// with an empty explicitName, so it accepts attributes of any name.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // Seven entries. The five elements carry orders 0 to 4, matching the Order attributes
            // and the write order, and both attribute members carry order 0. Spaces, PTZTimeout
            // and Any are marked isNullable false, while PTControlDirection, Extension, PTZRamps
            // and AnyAttr are true.
            return new XmlMember[]
            {
                new XmlMember(
                    propertyName: "Spaces",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(PTZSpaces),
                    itemClrType: typeof(PTZSpaces),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "Spaces",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isNullable: false,
                    getValue: static owner => ((PTZConfigurationOptions)owner).Spaces,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).Spaces = (PTZSpaces)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new PTZSpaces(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new PTZSpaces(),
                    initializeValue: null),
                new XmlMember(
                    propertyName: "PTZTimeout",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(DurationRange),
                    itemClrType: typeof(DurationRange),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "PTZTimeout",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isNullable: false,
                    getValue: static owner => ((PTZConfigurationOptions)owner).PTZTimeout,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).PTZTimeout = (DurationRange)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new DurationRange(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new DurationRange(),
                    initializeValue: null),
                new XmlMember(
                    propertyName: "Any",
                    kind: XmlMemberKind.AnyElement,
                    clrType: typeof(System.Xml.XmlElement[]),
                    itemClrType: typeof(System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    explicitName: "",
                    explicitNamespace: null,
                    order: 2,
                    isNullable: false,
                    getValue: static owner => ((PTZConfigurationOptions)owner).Any,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).Any = (System.Xml.XmlElement[])value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => Array.Empty<System.Xml.XmlElement>(),
                    isEmpty: null,
                    createArrayWithLength: static count => new System.Xml.XmlElement[count],
                    createDefault: null,
                    initializeValue: null),
                new XmlMember(
                    propertyName: "PTControlDirection",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(PTControlDirectionOptions),
                    itemClrType: typeof(PTControlDirectionOptions),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "PTControlDirection",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationOptions)owner).PTControlDirection,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).PTControlDirection = (PTControlDirectionOptions)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new PTControlDirectionOptions(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new PTControlDirectionOptions(),
                    initializeValue: null),
                new XmlMember(
                    propertyName: "Extension",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(PTZConfigurationOptions2),
                    itemClrType: typeof(PTZConfigurationOptions2),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "Extension",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 4,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationOptions)owner).Extension,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).Extension = (PTZConfigurationOptions2)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new PTZConfigurationOptions2(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new PTZConfigurationOptions2(),
                    initializeValue: null),
                new XmlMember(
                    propertyName: "PTZRamps",
                    kind: XmlMemberKind.Attribute,
                    clrType: typeof(int[]),
                    itemClrType: typeof(int[]),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    explicitName: "PTZRamps",
                    explicitNamespace: null,
                    order: 0,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationOptions)owner).PTZRamps,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).PTZRamps = (int[])value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: null,
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: null,
                    initializeValue: null),
                new XmlMember(
                    propertyName: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    clrType: typeof(System.Xml.XmlAttribute[]),
                    itemClrType: typeof(System.Xml.XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isArray: true,
                    explicitName: "",
                    explicitNamespace: null,
                    order: 0,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationOptions)owner).AnyAttr,
                    setValue: static (owner, value) => ((PTZConfigurationOptions)owner).AnyAttr = (System.Xml.XmlAttribute[])value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => Array.Empty<System.Xml.XmlAttribute>(),
                    isEmpty: null,
                    createArrayWithLength: static count => new System.Xml.XmlAttribute[count],
                    createDefault: null,
                    initializeValue: null),
            };
        }
    #endregion
    
}
