/*
 * Represents the extension slot of ArrayOfFileProgress and holds only arbitrary attributes and
 * child elements, as raw XmlAttribute and XmlElement nodes. Each attribute and each element read
 * is appended to its array without any name or namespace check, and both arrays are trimmed in
 * EndXmlRead. Writing emits the stored attributes first and then the elements.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ArrayOfFileProgressExtension : XmlContract
    {
        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [XmlAnyElement(Order=0)]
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

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName { get { return "ArrayOfFileProgressExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute in any namespace is kept, so this method never returns false.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every child element is also stored, in order of appearance, so two unknown children are
        /// written back out in the same order.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays are trimmed because both grew through Append while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Shared by all instances; LazyInitializer publishes a single array even when threads
        /// race.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new ArrayOfFileProgressExtension(); }

        /// <summary>
        /// Holds two entries, one for each raw-XML property, and each getter and setter casts the
        /// object to this class. The n =&gt; new X[n] lambdas build arrays of a given length; for
        /// example, n = 3 gives a three-slot XmlElement array.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((ArrayOfFileProgressExtension)o).Any, (o, v) => ((ArrayOfFileProgressExtension)o).Any = (XmlElement[])v, null, null, static () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ArrayOfFileProgressExtension)o).AnyAttr, (o, v) => ((ArrayOfFileProgressExtension)o).AnyAttr = (XmlAttribute[])v, null, null, static () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
