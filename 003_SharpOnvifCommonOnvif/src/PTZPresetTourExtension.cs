/*
 * Holds an open list of arbitrary XML child elements for the ONVIF PTZPresetTourExtension type.
 * Every child element read is appended to the Any array, which EndXmlRead hands to Trim.
 * WriteXmlContent writes that array as the whole content. A lazily built static table describes
 * the single Any member.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourExtension : XmlContract
    {
        /// <remarks/>
        [XmlAnyElement(Order = 0)]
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

        protected override string XmlTypeName => "PTZPresetTourExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The stored elements are the whole content. No named elements or attributes are written.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every child element regardless of name or namespace, so the method returns true
        /// on each call.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(
                ref this.anyField,
                reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Trim receives the array by reference after the Append calls made while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(
                ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// A new extension starts with a null Any array.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourExtension();
        }

        /// <summary>
        /// Has one entry, of kind AnyElement with an empty name and null namespace, plus a factory
        /// that makes element arrays of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    0,
                    false,
                    o => ((PTZPresetTourExtension)o).Any,
                    (o, v) => ((PTZPresetTourExtension)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    () => new System.Xml.XmlElement[0],
                    null,
                    n => new System.Xml.XmlElement[n])
            };
        }

        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Shared by every instance and set only through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
    }
}
