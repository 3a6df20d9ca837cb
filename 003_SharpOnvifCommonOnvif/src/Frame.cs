/*
 * Maps the ONVIF schema Frame element to and from XML through the XmlContract hooks. Reading
 * dispatches each attribute or child element by local name and namespace into a backing field.
 * Anything unrecognised goes into the AnyAttr or Any arrays, and EndXmlRead then handles the four
 * arrays that reading appends to. Writing emits the three named attributes plus any captured
 * extras, then child elements in the fixed sequence that the member table's order values give. A
 * lazily built static member table, shared by every instance, describes each property through
 * getter, setter and factory delegates rather than through the typed read and write methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The namespace matches XmlTypeNamespace below, and the System.Xml.Serialization attributes on
    /// the class and properties describe the same shape as the hand-written read and write methods,
    /// so both must stay in step when a member changes.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Frame : XmlContract
    {
        #region Generated XML data members

        /// <summary>
        /// Shared by every Frame instance; it stays null until GetXmlMembers first runs and
        /// afterwards always refers to the same array.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The null-coalescing check skips LazyInitializer once the field is set. On first use
        /// EnsureInitialized calls BuildXmlMembers, and if two threads race, both may build a table
        /// but only one is stored and both callers receive that stored one.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers
                ?? System.Threading.LazyInitializer.EnsureInitialized(
                    ref s_xmlMembers,
                    BuildXmlMembers);
        }

        /// <summary>
        /// Instance view of the static table, so code holding any XmlContract reaches the Frame
        /// members without knowing the concrete type.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new Frame with every field at its default, so generic code can create the
        /// right concrete type from an existing instance.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Frame();

        /// <summary>
        /// Private and reached only through GetXmlMembers; each call allocates a new array and new
        /// delegates, which is why the result is cached.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // Thirteen entries: nine elements whose order values run 0 through 8 in the same
            // sequence WriteXmlContent writes, then four attributes that all carry order 0.
            // Contract entries get factories that build a new instance. Array entries default to
            // an empty array and size one with createArray, so createArray(3) on Object yields an
            // OnvifObject[3] holding three nulls. The string and byte[] entries have no factories,
            // the wildcards use an empty local name and a null namespace, and only UtcTime and Any
            // are marked not nillable.
            return new XmlMember[]
            {
                new XmlMember(
                    name: "PTZStatus",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.PTZStatus),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.PTZStatus),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "PTZStatus",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).PTZStatus,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).PTZStatus = (global::SharpOnvifCommon.Onvif.PTZStatus)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.PTZStatus(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.PTZStatus(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Transformation",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.Transformation),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.Transformation),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "Transformation",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Transformation,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Transformation = (global::SharpOnvifCommon.Onvif.Transformation)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.Transformation(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.Transformation(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Object",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.OnvifObject[]),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.OnvifObject),
                    valueKind: XmlValueKind.Contract,
                    isArray: true,
                    localName: "Object",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Object,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Object = (global::SharpOnvifCommon.Onvif.OnvifObject[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.OnvifObject[0],
                    createItem: () => new global::SharpOnvifCommon.Onvif.OnvifObject(),
                    createArray: n => new global::SharpOnvifCommon.Onvif.OnvifObject[n],
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "ObjectTree",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.ObjectTree),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.ObjectTree),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "ObjectTree",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).ObjectTree,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).ObjectTree = (global::SharpOnvifCommon.Onvif.ObjectTree)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.ObjectTree(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.ObjectTree(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Extension",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.FrameExtension),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.FrameExtension),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "Extension",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 4,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Extension,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Extension = (global::SharpOnvifCommon.Onvif.FrameExtension)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.FrameExtension(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.FrameExtension(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "SceneImageRef",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    localName: "SceneImageRef",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 5,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).SceneImageRef,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).SceneImageRef = (string)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: null,
                    createItem: null,
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "SceneImage",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(byte[]),
                    itemType: typeof(byte[]),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    localName: "SceneImage",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 6,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).SceneImage,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).SceneImage = (byte[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: null,
                    createItem: null,
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "AspectRatioTransformation",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.AspectRatioTransformation[]),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.AspectRatioTransformation),
                    valueKind: XmlValueKind.Contract,
                    isArray: true,
                    localName: "AspectRatioTransformation",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 7,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).AspectRatioTransformation,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).AspectRatioTransformation = (global::SharpOnvifCommon.Onvif.AspectRatioTransformation[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.AspectRatioTransformation[0],
                    createItem: () => new global::SharpOnvifCommon.Onvif.AspectRatioTransformation(),
                    createArray: n => new global::SharpOnvifCommon.Onvif.AspectRatioTransformation[n],
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Any",
                    kind: XmlMemberKind.AnyElement,
                    propertyType: typeof(global::System.Xml.XmlElement[]),
                    itemType: typeof(global::System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    localName: "",
                    @namespace: null,
                    order: 8,
                    nillable: false,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Any,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Any = (global::System.Xml.XmlElement[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::System.Xml.XmlElement[0],
                    createItem: null,
                    createArray: n => new global::System.Xml.XmlElement[n],
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "UtcTime",
                    kind: XmlMemberKind.Attribute,
                    propertyType: typeof(global::System.DateTime),
                    itemType: typeof(global::System.DateTime),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    localName: "UtcTime",
                    @namespace: null,
                    order: 0,
                    nillable: false,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).UtcTime,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).UtcTime = (global::System.DateTime)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => default(global::System.DateTime),
                    createItem: () => default(global::System.DateTime),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Colorspace",
                    kind: XmlMemberKind.Attribute,
                    propertyType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    localName: "Colorspace",
                    @namespace: null,
                    order: 0,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Colorspace,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Colorspace = (string)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: null,
                    createItem: null,
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Source",
                    kind: XmlMemberKind.Attribute,
                    propertyType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isArray: false,
                    localName: "Source",
                    @namespace: null,
                    order: 0,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).Source,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).Source = (string)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: null,
                    createItem: null,
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    propertyType: typeof(global::System.Xml.XmlAttribute[]),
                    itemType: typeof(global::System.Xml.XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isArray: true,
                    localName: "",
                    @namespace: null,
                    order: 0,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.Frame)o).AnyAttr,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.Frame)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::System.Xml.XmlAttribute[0],
                    createItem: null,
                    createArray: n => new global::System.Xml.XmlAttribute[n],
                    setValues: null,
                    find: null,
                    null),
            };
        }

        #endregion

        /// <summary>
        /// Backing fields that the read and write methods use directly, bypassing the properties;
        /// on a new instance all are null except utcTimeField, which starts at DateTime.MinValue.
        /// </summary>
        private PTZStatus pTZStatusField;

        private Transformation transformationField;

        /// <summary>
        /// Starts null on a new instance; each Object element read is passed to reader.Append
        /// together with this field by reference.
        /// </summary>
        private OnvifObject [] objectField;

        private ObjectTree objectTreeField;

        private FrameExtension extensionField;

        private string sceneImageRefField;

        /// <summary>
        /// Raw bytes, converted to element text by writer.ToXml when writing and back by
        /// reader.ToByteArray when reading.
        /// </summary>
        private byte [] sceneImageField;

        private AspectRatioTransformation [] aspectRatioTransformationField;

        /// <summary>
        /// Receives every child element that ReadXmlElement does not match by name and namespace,
        /// and is written after all named elements.
        /// </summary>
        private System.Xml.XmlElement [] anyField;

        /// <summary>
        /// A value type, so it is never null and is always passed to WriteAttributeString, even
        /// when it was never set.
        /// </summary>
        private System.DateTime utcTimeField;

        private string colorspaceField;

        private string sourceField;

        /// <summary>
        /// Receives every attribute that ReadXmlAttribute does not claim, including UtcTime,
        /// Colorspace or Source when they carry a namespace.
        /// </summary>
        private System.Xml.XmlAttribute [] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public PTZStatus PTZStatus
        {
            get
            {
                return this.pTZStatusField;
            }
            set
            {
                this.pTZStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Transformation Transformation
        {
            get
            {
                return this.transformationField;
            }
            set
            {
                this.transformationField = value;
            }
        }

        /// <summary>
        /// Naming the element on an array property makes each item its own repeated Object element
        /// with no wrapper, matching the per-item loop in WriteXmlContent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Object", Order = 2)]
        public OnvifObject [] Object
        {
            get
            {
                return this.objectField;
            }
            set
            {
                this.objectField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public ObjectTree ObjectTree
        {
            get
            {
                return this.objectTreeField;
            }
            set
            {
                this.objectTreeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public FrameExtension Extension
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
        /// The anyURI data type is a schema hint; ReadXmlElement stores the element text as is and
        /// WriteXmlContent writes the string unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5, DataType = "anyURI")]
        public string SceneImageRef
        {
            get
            {
                return this.sceneImageRefField;
            }
            set
            {
                this.sceneImageRefField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public byte [] SceneImage
        {
            get
            {
                return this.sceneImageField;
            }
            set
            {
                this.sceneImageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AspectRatioTransformation", Order = 7)]
        public AspectRatioTransformation [] AspectRatioTransformation
        {
            get
            {
                return this.aspectRatioTransformationField;
            }
            set
            {
                this.aspectRatioTransformationField = value;
            }
        }

        /// <summary>
        /// Wildcard for extension elements; Order 8 places them after every named element.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 8)]
        public System.Xml.XmlElement [] Any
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

        /// <summary>
        /// An attribute rather than an element, so it has no place in the element Order sequence.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime UtcTime
        {
            get
            {
                return this.utcTimeField;
            }
            set
            {
                this.utcTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Colorspace
        {
            get
            {
                return this.colorspaceField;
            }
            set
            {
                this.colorspaceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Source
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

        /// <summary>
        /// Collects the attributes that match no named attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute [] AnyAttr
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

        /// <summary>
        /// Reported to the XmlContract base as this contract's schema type name; WriteElement calls
        /// in this document pass the matching name for a contract type, as Extension does with
        /// FrameExtension.
        /// </summary>
        protected override string XmlTypeName => "Frame";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the three named attributes without a namespace in a fixed order. UtcTime is
        /// converted with writer.ToXml, while Colorspace and Source are passed through unchanged
        /// and may be null.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
            writer.WriteAttributeString(null, "Colorspace", this.colorspaceField);
            writer.WriteAttributeString(null, "Source", this.sourceField);
            // Extra attributes follow the named ones, so their original position among the
            // attributes is not kept.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes child elements in schema sequence: PTZStatus, Transformation, each Object,
        /// ObjectTree, Extension, SceneImageRef, SceneImage, each AspectRatioTransformation, then
        /// the wildcard elements. Moving a line changes the element order in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatus", this.pTZStatusField, "http://www.onvif.org/ver10/schema", "PTZStatus");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transformation", this.transformationField, "http://www.onvif.org/ver10/schema", "Transformation");
            // A null array writes nothing, while an array of two items writes two sibling Object
            // elements, one per loop pass.
            if (this.objectField != null)
            {
                for (int i = 0; i < this.objectField.Length; ++i)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Object", this.objectField[i], "http://www.onvif.org/ver10/schema", "Object");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "ObjectTree", this.objectTreeField, "http://www.onvif.org/ver10/schema", "ObjectTree");
            // The element name is Extension but the trailing type arguments name FrameExtension,
            // matching that class's XmlTypeName; every other element here uses its element name as
            // its type name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FrameExtension");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SceneImageRef", this.sceneImageRefField);
            // The byte array becomes element text through writer.ToXml, the counterpart of
            // reader.ToByteArray on the read side.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SceneImage", writer.ToXml(this.sceneImageField));
            if (this.aspectRatioTransformationField != null)
            {
                for (int i = 0; i < this.aspectRatioTransformationField.Length; ++i)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AspectRatioTransformation", this.aspectRatioTransformationField[i], "http://www.onvif.org/ver10/schema", "AspectRatioTransformation");
                }
            }

            // Wildcard elements go last, so elements captured from any position during reading are
            // all written after the named ones.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Handles the attribute the reader is positioned on and always returns true, so every
        /// attribute is taken: the three named ones only when they have no namespace, and
        /// everything else into anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "UtcTime":
                    // A UtcTime attribute with a namespace breaks out of the switch and lands in
                    // anyAttrField instead of the typed field.
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // Parsed through reader.ToDateTime, the read-side counterpart of
                        // writer.ToXml.
                        this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "Colorspace":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.colorspaceField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Source":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.sourceField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }

            // Reached for any unmatched name and for a matched name in another namespace; each
            // such attribute is appended to anyAttrField.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Handles the child element the reader is positioned on and always returns true. Named
        /// elements count only in the ONVIF schema namespace. A single-valued element seen twice
        /// overwrites the earlier value, while Object and AspectRatioTransformation append one item
        /// for each occurrence.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "PTZStatus":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // valueFactory gives ReadElementObject a new PTZStatus instance; each case
                        // passes its own concrete type.
                        this.pTZStatusField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.PTZStatus());
                        return true;
                    }
                    break;
                case "Transformation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.transformationField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.Transformation());
                        return true;
                    }
                    break;
                case "Object":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Three Object siblings lead to three Append calls on objectField, one per
                        // element.
                        reader.Append(ref this.objectField, reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.OnvifObject()));
                        return true;
                    }
                    break;
                case "ObjectTree":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.objectTreeField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.ObjectTree());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.FrameExtension());
                        return true;
                    }
                    break;
                case "SceneImageRef":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Stored as raw element text without any check of the anyURI data type.
                        this.sceneImageRefField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "SceneImage":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Element text is converted to bytes by reader.ToByteArray, the read-side
                        // counterpart of writer.ToXml.
                        this.sceneImageField = reader.ToByteArray(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "AspectRatioTransformation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.aspectRatioTransformationField, reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.AspectRatioTransformation()));
                        return true;
                    }
                    break;
            }

            // Any element not matched above, including a known name in another namespace, is
            // appended to anyField as a raw element and is written back later by WriteAny.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes each of the four arrays that Append builds during reading to Trim; a new array
        /// member would need its own Trim call alongside these.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.objectField);
            reader.Trim(ref this.aspectRatioTransformationField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
