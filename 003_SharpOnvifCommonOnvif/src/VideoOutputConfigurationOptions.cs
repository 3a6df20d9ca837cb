/*
 * Maps the ONVIF type VideoOutputConfigurationOptions, whose content is made up entirely of
 * arbitrary child elements and attributes, with XmlContract as its direct base. Every element read
 * is stored in Any and every attribute in AnyAttr, and both are written back unchanged in type.
 * None of the methods calls a base implementation. Its static XmlMember table is therefore built
 * from its own two entries with no Combine step.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfigurationOptions : XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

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

        protected override string XmlTypeName
        {
            get
            {
                return "VideoOutputConfigurationOptions";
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
            // No base call here: this class derives straight from XmlContract and writes only the
            // attributes it captured.
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The whole content is the captured element array, written as it stands.
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is captured, so the method always returns true and never rejects
            // one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element, whatever its name or namespace, is appended to anyField, so
            // none are reported as unhandled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both captured arrays go to Trim by reference at the end of reading, so the reader
            // may replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Built once on first use with LazyInitializer; after that, the ??= returns the cached
            // array directly.
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new, empty instance of this type for code that only holds an XmlContract.
            return new global::SharpOnvifCommon.Onvif.VideoOutputConfigurationOptions();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Only this type's entries are returned, since it has no base member table to combine
            // with.
            return new XmlMember[]
            {
                new XmlMember(
                    memberName: "Any",
                    memberKind: XmlMemberKind.AnyElement,
                    memberType: typeof(System.Xml.XmlElement[]),
                    itemType: typeof(System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    isIgnorable: false,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputConfigurationOptions)o).Any,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputConfigurationOptions)o).Any = (System.Xml.XmlElement[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlElement[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlElement[n],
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
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputConfigurationOptions)o).AnyAttr,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlAttribute[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlAttribute[n],
                    copyItems: null,
                    resetItems: null),
            };
        }
    }
}
