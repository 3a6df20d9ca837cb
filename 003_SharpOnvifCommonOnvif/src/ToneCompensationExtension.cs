/*
 * Acts as an open extension point that holds only arbitrary XML elements. It writes them back as
 * they are and reads every child into the Any array.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensationExtension : XmlContract
    {

        private XmlElement[] anyField;

        /// <remarks/>
        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any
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

        protected override string XmlTypeName { get { return "ToneCompensationExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements are written in array order.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child is accepted regardless of name or namespace and added to Any. This
            // method therefore always returns true and leaves nothing for the caller.
            reader.Append(ref this.anyField, reader.ReadAnyElement()); return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once all children are read, passing Any by ref to the reader's Trim.
            reader.Trim(ref this.anyField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new ToneCompensationExtension(); }
        /// <summary>
        /// A single AnyElement entry with an empty name and a null namespace at order 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() { return new XmlMember[] { new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((ToneCompensationExtension)o).Any, (o, v) => ((ToneCompensationExtension)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n]) }; }
    }
}
