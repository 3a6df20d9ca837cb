/*
 * Extends ConfigurationEntity with open content only: attributes and elements the base does not
 * claim are kept in AnyAttr and Any. Each override calls the base first. On writing, the base
 * attributes and elements therefore come before the captured ones. On reading, the base gets the
 * first chance at every attribute and element. The static member table is the base table combined
 * with the two members declared here.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioDecoderConfiguration : ConfigurationEntity
    {
        
        protected override string XmlTypeName { get { return "AudioDecoderConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
    
        /// <summary>
        /// Filled by ReadXmlElement with each element for which base.ReadXmlElement returns false.
        /// </summary>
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

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Attributes the base recognises are consumed there; only the rest fall through to
            // AnyAttr, so this override always returns true.
            if ((base.ReadXmlAttribute(reader) == true))
            {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // A true from the base means the element went to a ConfigurationEntity member;
            // anything else is captured in Any, so this override always returns true.
            if ((base.ReadXmlElement(reader) == true))
            {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The base finishes its own reading before the two local arrays are passed to
            // reader.Trim.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// Kept separate from the base class's members, so this type's combined table is built on
        /// the first GetXmlMembers call and reused afterwards.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        
        public override XmlContract CreateXmlInstance() { return new AudioDecoderConfiguration(); }
        
        private static XmlMember[] BuildXmlMembers()
        {
            XmlMember[] own = new XmlMember[] {
                new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AudioDecoderConfiguration)o).Any, (o,v) => ((AudioDecoderConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n])
                ,new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioDecoderConfiguration)o).AnyAttr, (o,v) => ((AudioDecoderConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n])
            };
            // XmlMember.Combine merges ConfigurationEntity's member list with the own list, whose
            // Any entry carries Order 0.
            return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), own);
        }
    }
}
