/*
 * Holds the optional extension content of a PTZ configuration in the ONVIF schema namespace and
 * converts it to and from XML through XmlContract overrides. When reading, ReadXmlElement is
 * called with the reader on a child element. It fills the PTControlDirection or Extension field
 * when both name and namespace match, and appends every other element to the Any array. EndXmlRead
 * then hands that array back to the reader. WriteXmlContent emits Any, PTControlDirection and
 * Extension in that order, and a lazily built static member table describes the same three members
 * for code that works through XmlMembers rather than the typed properties.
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
public class PTZConfigurationExtension : XmlContract
{
    
    /// <summary>
    /// Collects child elements that match no named member, so they can be written out again; it
    /// starts null.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private PTControlDirection pTControlDirectionField;

    /// <summary>
    /// Nested extension, read and written as a PTZConfigurationExtension2 contract.
    /// </summary>
    private PTZConfigurationExtension2 extensionField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public PTControlDirection PTControlDirection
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public PTZConfigurationExtension2 Extension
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
    
    #region IXmlSerializable Support
        protected override string XmlTypeName => "PTZConfigurationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Any is written first, matching Order=0, so elements collected from any position
            // during a read come out ahead of PTControlDirection.
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTControlDirection", this.pTControlDirectionField, "http://www.onvif.org/ver10/schema", "PTControlDirection");
            // The element is named Extension, but the final namespace and name pair equals the
            // XmlTypeNamespace and XmlTypeName of PTZConfigurationExtension2.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZConfigurationExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matching needs both the local name and the schema namespace. For example, an
            // Extension element from another namespace fails the when guard, drops to the default
            // branch and is kept in Any instead of being parsed.
            switch (reader.LocalName)
            {
                case "PTControlDirection" when reader.NamespaceUri == XmlTypeNamespace:
                    // ReadElementObject gets a factory, so each occurrence builds a fresh
                    // PTControlDirection; a second PTControlDirection element replaces the first
                    // rather than merging with it.
                    this.pTControlDirectionField = reader.ReadElementObject(() => new PTControlDirection());
                    return true;
                case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                    this.extensionField = reader.ReadElementObject(() => new PTZConfigurationExtension2());
                    return true;
                default:
                    // Every branch returns true. Unknown elements are appended through the ref
                    // parameter, which lets Append put a new array into anyField.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the children are read; passing the field by ref lets Trim replace the
            // collected array.
            reader.Trim(ref this.anyField);
        }
    #endregion

    #region Contract Member Metadata
        /// <summary>
        /// One table shared by all instances; it stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Once the table is published, it is returned without going through LazyInitializer.
            if (s_xmlMembers is not null)
            {
                return s_xmlMembers;
            }

            // If several threads arrive at once, BuildXmlMembers may run more than once, but
            // EnsureInitialized stores only one result and every caller receives that same array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives metadata-driven code a blank instance to fill in.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTZConfigurationExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Orders 0, 1 and 2 match the Order attributes and the write sequence. isNullable is
            // true for the two contract elements and false for Any, and Any has an empty
            // explicitName because it takes elements of any name.
            return new XmlMember[]
            {
                new XmlMember(
                    propertyName: "Any",
                    kind: XmlMemberKind.AnyElement,
                    clrType: typeof(System.Xml.XmlElement[]),
                    itemClrType: typeof(System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    explicitName: "",
                    explicitNamespace: null,
                    order: 0,
                    isNullable: false,
                    getValue: static owner => ((PTZConfigurationExtension)owner).Any,
                    setValue: static (owner, value) => ((PTZConfigurationExtension)owner).Any = (System.Xml.XmlElement[])value,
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
                    clrType: typeof(PTControlDirection),
                    itemClrType: typeof(PTControlDirection),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "PTControlDirection",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationExtension)owner).PTControlDirection,
                    setValue: static (owner, value) => ((PTZConfigurationExtension)owner).PTControlDirection = (PTControlDirection)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new PTControlDirection(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new PTControlDirection(),
                    initializeValue: null),
                new XmlMember(
                    propertyName: "Extension",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(PTZConfigurationExtension2),
                    itemClrType: typeof(PTZConfigurationExtension2),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    explicitName: "Extension",
                    explicitNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    isNullable: true,
                    getValue: static owner => ((PTZConfigurationExtension)owner).Extension,
                    setValue: static (owner, value) => ((PTZConfigurationExtension)owner).Extension = (PTZConfigurationExtension2)value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => new PTZConfigurationExtension2(),
                    isEmpty: null,
                    createArrayWithLength: null,
                    createDefault: () => new PTZConfigurationExtension2(),
                    initializeValue: null),
            };
        }
    #endregion
    
}
