/*
 * Holds an extension element whose only content is an open list of arbitrary XML elements, so
 * unknown child data is carried through a read and a later write. Reading gathers every child into
 * anyField, writing emits that array back, and a cached static member table describes the single
 * Any member.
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
    public class ReverseOptionsExtension : XmlContract
    {
        /// <summary>
        /// Member table shared by all instances, built on the first GetXmlMembers call and reused
        /// by every later call.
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

        protected override string XmlTypeName => "ReverseOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is accepted whatever its name or namespace, so this always
            // returns true; the field goes by ref so the reader helper can replace the array.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the children are read, handing the collected array to the reader's Trim
            // helper.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Under concurrent first calls LazyInitializer may run BuildXmlMembers more than once,
            // but only one resulting array is stored and returned to every caller.
            return LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <inheritdoc />
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <inheritdoc />
        public override XmlContract CreateXmlInstance()
        {
            return new ReverseOptionsExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]{
        new XmlMember(nameof(ReverseOptionsExtension.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, "", null, 0, isNullable: false, o => ((ReverseOptionsExtension)o).Any, (o, v) => ((ReverseOptionsExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}
