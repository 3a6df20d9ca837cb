/*
 * Holds a boundary type string, an optional float offset with a separate Specified flag, a
 * duration string, an optional extension object and any extra attributes, all mapped to XML in the
 * ONVIF schema namespace. On writing, the extra attributes go out first, then the child elements
 * in the sequence 0 to 3. On reading, every attribute is kept in AnyAttr, each known child element
 * fills its field, and EndXmlRead trims the attribute array when input ends. The member table
 * describes the same five members and links the offset to its Specified flag.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class IrCutFilterAutoAdjustment : XmlContract
{
        /// <summary>
        /// Written every time, even when null, so IXmlWriter decides what a null string produces.
        /// It has no default factory in the member table.
        /// </summary>
        private string boundaryTypeField;

        /// <summary>
        /// Defaults to 0. It is written only when boundaryOffsetFieldSpecified is true.
        /// </summary>
        private float boundaryOffsetField;

        /// <summary>
        /// Marks whether the offset is present, because a float cannot be null. Setting
        /// BoundaryOffset does not set this flag. For example, BoundaryOffset = 0.5f with the flag
        /// still false writes no BoundaryOffset element. Reading a BoundaryOffset element sets the
        /// flag to true.
        /// </summary>
        private bool boundaryOffsetFieldSpecified;

        /// <summary>
        /// Holds the duration text exactly as read (DataType="duration"). This class never parses
        /// it or checks its format.
        /// </summary>
        private string responseTimeField;

        /// <summary>
        /// Null unless it is set or an Extension element is read. It is written with WriteElement
        /// without a null test.
        /// </summary>
        private IrCutFilterAutoAdjustmentExtension extensionField;

        /// <summary>
        /// Receives every attribute passed to ReadXmlAttribute, in the order they arrive.
        /// WriteXmlAttributes writes it back out.
        /// </summary>
        private XmlAttribute[] anyAttrField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BoundaryType {
            get {
                return this.boundaryTypeField;
            }
            set {
                this.boundaryTypeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float BoundaryOffset {
            get {
                return this.boundaryOffsetField;
            }
            set {
                this.boundaryOffsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BoundaryOffsetSpecified {
            get {
                return this.boundaryOffsetFieldSpecified;
            }
            set {
                this.boundaryOffsetFieldSpecified = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=2)]
        public string ResponseTime {
            get {
                return this.responseTimeField;
            }
            set {
                this.responseTimeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IrCutFilterAutoAdjustmentExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "IrCutFilterAutoAdjustment";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// The attributes in anyAttrField are the only attributes this type writes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Write XmlAnyAttribute
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Write members in order
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryType", this.boundaryTypeField);
            // When the flag is false the element is left out. Because reading sets the flag, a
            // value that was read is written back.
            if (this.boundaryOffsetFieldSpecified)
            {
                // The writer converts the float to text with ToXml.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryOffset", writer.ToXml(this.boundaryOffsetField));
            }
            // Written unconditionally, like BoundaryType, even though the member table marks
            // ResponseTime optional.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ResponseTime", this.responseTimeField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Accepts every attribute, so it always returns true and never reports an attribute as
            // unhandled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BoundaryType" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The element text is stored as is, without trimming or any check.
                    this.boundaryTypeField = reader.ReadElementText();
                    return true;
                case "BoundaryOffset" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The reader parses the text with ToSingle, and any failure on bad text is the
                    // reader's behaviour.
                    this.boundaryOffsetField = reader.ToSingle(reader.ReadElementText());
                    // Setting the flag marks the value as present, so a later write includes it
                    // again.
                    this.boundaryOffsetFieldSpecified = true;
                    return true;
                case "ResponseTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.responseTimeField = reader.ReadElementText();
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Reads the nested element into a new extension object, replacing any earlier
                    // one.
                    this.extensionField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentExtension());
                    return true;
                // Unknown elements return false. There is no base call here, because this type
                // derives directly from XmlContract.
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once reading ends, pairing with the Append calls in ReadXmlAttribute.
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// Builds the table once and shares it, with the same rules as the other types' caches.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new IrCutFilterAutoAdjustment();

        /// <summary>
        /// Lists five entries. BoundaryOffset links ShouldSerialize to BoundaryOffsetSpecified and
        /// ResetValue sets that flag, so metadata-driven code follows the same presence rule as
        /// WriteXmlContent. AnyAttr is an AnyAttribute collection with an empty XmlName and a null
        /// namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return [
                new XmlMember(
                    "BoundaryType",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    XmlName: "BoundaryType",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 0,
                    IsOptional: false,
                    GetValue: o => ((IrCutFilterAutoAdjustment)o).BoundaryType,
                    SetValue: (o,v) => ((IrCutFilterAutoAdjustment)o).BoundaryType=(string)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: null,
                    CreateInstance: null,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "BoundaryOffset",
                    XmlMemberKind.Element,
                    typeof(float),
                    typeof(float),
                    XmlValueKind.Primitive,
                    false,
                    XmlName: "BoundaryOffset",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 1,
                    IsOptional: true,
                    GetValue: o => ((IrCutFilterAutoAdjustment)o).BoundaryOffset,
                    SetValue: (o, v) => ((IrCutFilterAutoAdjustment)o).BoundaryOffset = (float)v!,
                    ShouldSerialize: o => ((IrCutFilterAutoAdjustment)o).BoundaryOffsetSpecified,
                    ResetValue: (o, v) => ((IrCutFilterAutoAdjustment)o).BoundaryOffsetSpecified = v,
                    CreateDefaultValue: () => (float)0,
                    CreateInstance: () => (float)0,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "ResponseTime",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    XmlName: "ResponseTime",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 2,
                    IsOptional: true,
                    GetValue: o => ((IrCutFilterAutoAdjustment)o).ResponseTime,
                    SetValue: (o,v) => ((IrCutFilterAutoAdjustment)o).ResponseTime=(string)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: null,
                    CreateInstance: null,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "Extension",
                    XmlMemberKind.Element,
                    typeof(IrCutFilterAutoAdjustmentExtension),
                    typeof(IrCutFilterAutoAdjustmentExtension),
                    XmlValueKind.Contract,
                    false,
                    XmlName: "Extension",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 3,
                    IsOptional: true,
                    GetValue: o => ((IrCutFilterAutoAdjustment)o).Extension,
                    SetValue: (o,v) => ((IrCutFilterAutoAdjustment)o).Extension=(IrCutFilterAutoAdjustmentExtension)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new IrCutFilterAutoAdjustmentExtension(),
                    CreateInstance: () => new IrCutFilterAutoAdjustmentExtension(),
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    XmlName: "",
                    XmlNamespace: null,
                    Order: 0,
                    IsOptional: true,
                    GetValue: o => ((IrCutFilterAutoAdjustment)o).AnyAttr,
                    SetValue: (o,v) => ((IrCutFilterAutoAdjustment)o).AnyAttr=(XmlAttribute[])v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new XmlAttribute[0],
                    CreateInstance: null,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: (n) => new XmlAttribute[n],
                    CreateList: null),

            ];
        }
}
