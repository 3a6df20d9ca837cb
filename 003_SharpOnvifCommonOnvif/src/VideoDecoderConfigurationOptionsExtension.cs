/*
 * Serves as the Extension child of VideoDecoderConfigurationOptions and holds only an open list of
 * arbitrary child elements. Every child it reads is kept in Any whatever its name or namespace,
 * and Any is written back as the whole content. No attribute hooks are overridden, so this type
 * keeps no extra attributes.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoDecoderConfigurationOptionsExtension : XmlContract
    {
        
        /// <summary>
        /// Receives every child element, because ReadXmlElement checks neither name nor namespace.
        /// </summary>
        private XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlAnyElement(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "VideoDecoderConfigurationOptionsExtension";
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
        /// The Any elements make up the whole content of this element, with no fixed child before
        /// them.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Returns true for every element, so none is reported as unhandled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes reader.Trim the array that Append grew by ref above.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }

        /// <summary>
        /// Uses the same lazy caching as the other contracts: a Volatile.Read fast path, then
        /// LazyInitializer publishing a single array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return Volatile.Read(ref s_xmlMembers) ??
                   LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => BuildXmlMembers());
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new VideoDecoderConfigurationOptionsExtension();
        }

        /// <summary>
        /// The single Any member has an empty xmlName and a null namespace, in line with the
        /// XmlAnyElement attribute, which names no namespace. Its arrayFactory allocates an array
        /// of n elements.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return
            [
                new XmlMember(
                    memberName: "Any",
                    kind: XmlMemberKind.AnyElement,
                    clrType: typeof(XmlElement[]),
                    valueType: typeof(XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    allowMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    getter: o => ((VideoDecoderConfigurationOptionsExtension)o).Any,
                    setter: (o, v) => ((VideoDecoderConfigurationOptionsExtension)o).Any = (XmlElement[])v,
                    defaultFactory: () => new XmlElement[0],
                    arrayFactory: n => new XmlElement[n])
            ];
        }
    }
}
