/*
 * Maps the ONVIF schema type VideoOutput to and from XML on top of the DeviceEntity base class.
 * Writing goes through WriteXmlAttributes and WriteXmlContent. Each first lets the base write its
 * own part, then adds this type's extra attributes and the Layout, Resolution, RefreshRate,
 * AspectRatio and Extension elements in that order. On reading, ReadXmlAttribute and
 * ReadXmlElement fill the fields from the reader's current node, and EndXmlRead finishes with the
 * captured attribute array. Next to this hand-written path, a static XmlMember table describes the
 * same members with getters, setters and factories, is built once, and is merged with the base's
 * table.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutput : DeviceEntity
    {
        private Layout layoutField;
        private VideoResolution resolutionField;
        private float refreshRateField;
        /// <summary>
        /// Presence flag for refreshRateField, needed because a float can't be null.
        /// WriteXmlContent emits RefreshRate only while this is true, and reading the element sets
        /// it. Setting RefreshRate = 60 alone leaves the flag false, so nothing is written.
        /// </summary>
        private bool refreshRateFieldSpecified;
        private float aspectRatioField;
        /// <summary>
        /// Presence flag for aspectRatioField, with the same rules as refreshRateFieldSpecified: it
        /// is written only when true and set to true when the element is read.
        /// </summary>
        private bool aspectRatioFieldSpecified;
        private VideoOutputExtension extensionField;
        /// <summary>
        /// Attributes on this element that the base class did not claim while reading. They are
        /// gathered by ReadXmlAttribute and written back by WriteXmlAttributes after the base's own
        /// attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Layout Layout
        {
            get
            {
                return this.layoutField;
            }
            set
            {
                this.layoutField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VideoResolution Resolution
        {
            get
            {
                return this.resolutionField;
            }
            set
            {
                this.resolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float RefreshRate
        {
            get
            {
                return this.refreshRateField;
            }
            set
            {
                this.refreshRateField = value;
            }
        }

        /// <summary>
        /// Kept out of the XML as an element of its own under System.Xml.Serialization rules. Its
        /// only effect on output is deciding whether RefreshRate is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefreshRateSpecified
        {
            get
            {
                return this.refreshRateFieldSpecified;
            }
            set
            {
                this.refreshRateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float AspectRatio
        {
            get
            {
                return this.aspectRatioField;
            }
            set
            {
                this.aspectRatioField = value;
            }
        }
        
        /// <summary>
        /// Same role as RefreshRateSpecified, for AspectRatio: the value is written only when this
        /// is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AspectRatioSpecified
        {
            get
            {
                return this.aspectRatioFieldSpecified;
            }
            set
            {
                this.aspectRatioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VideoOutputExtension Extension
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

        /// <summary>
        /// Type name reported for this contract, matching the XmlTypeAttribute on the class;
        /// XmlTypeNamespace below gives its namespace.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "VideoOutput";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
            
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The base writes first, so inherited attributes come before the extra attributes
            // captured in anyAttrField.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Base content comes first, then this type's elements in the same sequence as the
            // Order values 0 to 4 in the attributes and the member table.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Layout", layoutField, "http://www.onvif.org/ver10/schema", "Layout");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution");
            // Optional floats are written only when their flag is set. An AspectRatio of 0 with
            // the flag false writes nothing, while the same 0 with the flag true writes the
            // element.
            if ((refreshRateFieldSpecified==true)) {
                // writer.ToXml turns the float into the text that goes into the element.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RefreshRate", writer.ToXml(refreshRateField));
            }
            if ((aspectRatioFieldSpecified==true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "AspectRatio", writer.ToXml(aspectRatioField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "VideoOutputExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The base gets the first claim on each attribute. Any attribute it rejects is stored
            // in anyAttrField, so this method always returns true.
            if (base.ReadXmlAttribute(reader)) return true;
            // The field is passed by reference so the reader can replace the array when it adds
            // the attribute it just read.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Elements are matched first by local name and then by namespace. A matching name in
            // any other namespace breaks out of the switch and is offered to the base instead.
            switch(reader.LocalName)
            {
                case "Layout":
                if(reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // Nested contracts are read by ReadElementObject, which is given a factory for the
                // new instance to fill.
                layoutField = reader.ReadElementObject<Layout>(() => new Layout());
                return true;
                case "Resolution":
                if(reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                resolutionField = reader.ReadElementObject<VideoResolution>(() => new VideoResolution());
                return true;
                case "RefreshRate":
                if(reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The element text is parsed as a float and the flag is then set, so a value
                // present in the input is written out again even when it is 0.
                refreshRateField = reader.ToSingle(reader.ReadElementText());
                refreshRateFieldSpecified = true;
                return true;
                case "AspectRatio":
                if(reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                aspectRatioField = reader.ToSingle(reader.ReadElementText());
                aspectRatioFieldSpecified = true;
                return true;
                case "Extension":
                if(reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                extensionField = reader.ReadElementObject<VideoOutputExtension>(() => new VideoOutputExtension());
                return true;
            }
            // Elements that neither this class nor the base claims make the method return false.
            // Unlike the Any-capturing contracts, this type keeps no copy of unknown child
            // elements.
            if (base.ReadXmlElement(reader)) return true;
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            // Runs after the base has finished. The captured attribute array goes to Trim by
            // reference, so the reader may replace it.
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Member table shared by every VideoOutput instance. It stays null until GetXmlMembers
        /// first runs.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ??= returns the cached table without a call once it is set. On the first use,
            // LazyInitializer.EnsureInitialized runs BuildXmlMembers and stores the result
            // atomically. Callers racing on that first use may each build a table, but all of them
            // get the single array that was stored.
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        /// <summary>
        /// Each instance returns the static table, so all VideoOutput objects share one member
        /// description.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty VideoOutput, so code that holds only an XmlContract can create
        /// another object of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new global::SharpOnvifCommon.Onvif.VideoOutput();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // One entry per member, giving its XML name, namespace, order and how to get, set and
            // create its value. The two float entries link getItemCount and resetItemCount to the
            // Specified flags, so table-driven code reads and sets presence through the same flags
            // that WriteXmlContent checks.
            var ownMembers = new XmlMember[]
            {
                new XmlMember(
                    memberName: "Layout",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(global::SharpOnvifCommon.Onvif.Layout),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.Layout),
                    valueKind: XmlValueKind.Contract,
                    isMultiple: false,
                    xmlName: "Layout",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isIgnorable: false,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Layout,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Layout = (global::SharpOnvifCommon.Onvif.Layout)v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new global::SharpOnvifCommon.Onvif.Layout(),
                    createInstance: () => new global::SharpOnvifCommon.Onvif.Layout(),
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "Resolution",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(global::SharpOnvifCommon.Onvif.VideoResolution),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.VideoResolution),
                    valueKind: XmlValueKind.Contract,
                    isMultiple: false,
                    xmlName: "Resolution",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Resolution,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Resolution = (global::SharpOnvifCommon.Onvif.VideoResolution)v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new global::SharpOnvifCommon.Onvif.VideoResolution(),
                    createInstance: () => new global::SharpOnvifCommon.Onvif.VideoResolution(),
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "RefreshRate",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(float),
                    itemType: typeof(float),
                    valueKind: XmlValueKind.Primitive,
                    isMultiple: false,
                    xmlName: "RefreshRate",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).RefreshRate,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).RefreshRate = (float)v!,
                    getItemCount: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).RefreshRateSpecified,
                    resetItemCount: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).RefreshRateSpecified = v,
                    defaultValue: () => (object)0f,
                    createInstance: () => (object)0f,
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "AspectRatio",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(float),
                    itemType: typeof(float),
                    valueKind: XmlValueKind.Primitive,
                    isMultiple: false,
                    xmlName: "AspectRatio",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AspectRatio,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AspectRatio = (float)v!,
                    getItemCount: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AspectRatioSpecified,
                    resetItemCount: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AspectRatioSpecified = v,
                    defaultValue: () => (object)0f,
                    createInstance: () => (object)0f,
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "Extension",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(global::SharpOnvifCommon.Onvif.VideoOutputExtension),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.VideoOutputExtension),
                    valueKind: XmlValueKind.Contract,
                    isMultiple: false,
                    xmlName: "Extension",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 4,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Extension,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).Extension = (global::SharpOnvifCommon.Onvif.VideoOutputExtension)v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new global::SharpOnvifCommon.Onvif.VideoOutputExtension(),
                    createInstance: () => new global::SharpOnvifCommon.Onvif.VideoOutputExtension(),
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "AnyAttr",
                    memberKind: XmlMemberKind.AnyAttribute,
                    memberType: typeof(System.Xml.XmlAttribute[]),
                    itemType: typeof(System.Xml.XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AnyAttr,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutput)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlAttribute[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlAttribute[n],
                    copyItems: null,
                    resetItems: null),
            };
            // The base DeviceEntity table is combined with this type's own entries, so the result
            // describes inherited members as well as these.
            return XmlMember.Combine(DeviceEntity.GetXmlMembers(), ownMembers);
        }
    }
}
