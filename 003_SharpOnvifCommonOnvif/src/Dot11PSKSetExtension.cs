/*
 * Holds a list of arbitrary XML elements and round-trips them through the XmlContract override
 * hooks. Reading accepts every child element, appends each one to Any, and then applies Trim to
 * the collected array; writing emits the whole array with WriteAny. No override here handles
 * attributes, and a lazily built static XmlMember table describes the single Any member.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11PSKSetExtension : SharpOnvifCommon.Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "Dot11PSKSetExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }


        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Returns true for every child, checking neither name nor namespace, so no element is left
        /// unhandled at this level.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? skips the initializer once the table exists; EnsureInitialized stores one array
        /// even under concurrent first calls.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Dot11PSKSetExtension();

        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((Dot11PSKSetExtension)o).Any, (o, v) => ((Dot11PSKSetExtension)o).Any = (System.Xml.XmlElement[])v,
                defaultFactory: () => new System.Xml.XmlElement[0], createArray: n => new System.Xml.XmlElement[n])
        };
    }
}
