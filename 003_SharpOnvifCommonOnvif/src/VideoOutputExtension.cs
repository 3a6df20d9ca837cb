/*
 * Maps the ONVIF type VideoOutputExtension, which VideoOutput reads and writes as its Extension
 * element, and whose content is only a list of arbitrary child elements. Reading stores every
 * child in Any, writing emits that array, and EndXmlRead hands the array to Trim. Unlike the
 * sibling contracts, it does not override attribute reading or writing.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutputExtension : XmlContract
    {
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// The namespace named here appears only in the serialization attribute. ReadXmlElement
        /// below does not check it and captures children from any namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName
        {
            get
            {
                return "VideoOutputExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
            
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is appended to anyField, so the method always returns true.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The captured array goes to Trim by reference once reading ends, so the reader may
            // replace it.
            reader.Trim(ref anyField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Lazily built, shared member table. A race on first use may run BuildXmlMembers
            // twice, but only one stored array is ever returned.
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new, empty extension, for example for code that creates contracts through
            // an XmlContract reference.
            return new global::SharpOnvifCommon.Onvif.VideoOutputExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // This type has a single entry, Any, and no base table to merge with.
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
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputExtension)o).Any,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputExtension)o).Any = (System.Xml.XmlElement[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlElement[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlElement[n],
                    copyItems: null,
                    resetItems: null),
            };
        }
    }
}
