/*
 * Holds an ONVIF TransformationExtension, which has no named members. Every child element read is
 * appended to Any and later handed to WriteAny. This type has no attribute overrides, so
 * attributes are left to the base class.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class TransformationExtension : XmlContract
    {
        
        /// <summary>
        /// Stays null until the first element is read or the property is set.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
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

        protected override string XmlTypeName => "TransformationExtension"; 
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts any element, whatever its name or namespace, appends it to Any and returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the array that Append grew while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new TransformationExtension();
        /// <summary>
        /// Defines a single member; the empty array from getDefaultArray stands for no extension
        /// content.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    getValue: o => ((TransformationExtension)o).Any,
                    setValue: (o, v) => ((TransformationExtension)o).Any = (System.Xml.XmlElement[])v,
                    getDefaultArray: () => new System.Xml.XmlElement[0],
                    createArray: n => new System.Xml.XmlElement[n]),
            };
        }
    }
}
