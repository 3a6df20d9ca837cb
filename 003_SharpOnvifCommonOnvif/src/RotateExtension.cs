/*
 * Holds the extension element nested inside Rotate, made only of arbitrary XML child elements kept
 * so unknown content survives a read followed by a write. Each child read is added to anyField,
 * writing emits the array back, and a cached member table describes the single Any member.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class RotateExtension : XmlContract
    {
        /// <summary>
        /// Member table shared by all instances, built on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        private System.Xml.XmlElement[] anyField;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName => "RotateExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // No name or namespace check is made, so every child element lands in anyField and the
            // method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // After reading ends, the gathered array is passed to the reader's Trim helper.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // LazyInitializer stores the first completed table; a concurrent extra BuildXmlMembers
            // run is discarded, and all callers see the same array.
            return LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <inheritdoc />
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <inheritdoc />
        public override XmlContract CreateXmlInstance()
        {
            return new RotateExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]{
        new XmlMember(nameof(RotateExtension.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, "", null, 0, isNullable: false, o => ((RotateExtension)o).Any, (o, v) => ((RotateExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}
