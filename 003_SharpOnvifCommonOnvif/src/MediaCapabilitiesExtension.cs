/*
 * Carries the extension block of media capabilities and serialises it through IXmlWriter and
 * IXmlReader. Its only named child is ProfileCapabilities. Every other child element and every
 * attribute is collected into the Any and AnyAttr arrays on read and written back out on write. A
 * member table for the same three properties is built once and shared by all instances.
 */
using System;
using System.Xml;
using SharpOnvifCommon.Xml;



namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaCapabilitiesExtension: XmlContract
    {
        
        /// <summary>
        /// Null until a ProfileCapabilities element in the schema namespace is read or the property
        /// is set.
        /// </summary>
        private ProfileCapabilities profileCapabilitiesField;
        
        /// <summary>
        /// Filled by ReadXmlElement with every child element that it does not claim.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute, since no named attribute is matched.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ProfileCapabilities ProfileCapabilities
        {
            get
            {
                return this.profileCapabilitiesField;
            }
            set
            {
                this.profileCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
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
        
        /// <remarks/>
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

        protected override string XmlTypeName => "MediaCapabilitiesExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// ProfileCapabilities is always emitted before the captured elements, matching Order 0 and
        /// 1, whatever order the input had.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", "ProfileCapabilities", profileCapabilitiesField, @"http://www.onvif.org/ver10/schema", "ProfileCapabilities");
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Claims every attribute by returning true, after appending it to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only ProfileCapabilities in the schema namespace is claimed. A second such element
        /// replaces the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ProfileCapabilities":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        profileCapabilitiesField = reader.ReadElementObject<ProfileCapabilities>(() => new ProfileCapabilities());
                        return true;
                    }
                    break;
            }
            // Unknown names, and ProfileCapabilities in another namespace, both end up in
            // anyField.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Applies Trim to the two arrays that Append grew during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Null until the first GetXmlMembers call, then shared by all instances.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// After the first call, the ?? returns the stored array directly. On a racing first call,
        /// EnsureInitialized still publishes only one array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new MediaCapabilitiesExtension();

        /// <summary>
        /// The integers 0 and 1 after the namespace repeat the Order values of ProfileCapabilities
        /// and Any. AnyAttr has no element order and carries 0. The array entries supply factories
        /// for an empty array and for one of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember("ProfileCapabilities", XmlMemberKind.Element, typeof(ProfileCapabilities), typeof(ProfileCapabilities), XmlValueKind.Contract, false, "ProfileCapabilities", "http://www.onvif.org/ver10/schema", 0, false, o => ((MediaCapabilitiesExtension)o).ProfileCapabilities, (o, v) => ((MediaCapabilitiesExtension)o).ProfileCapabilities = (ProfileCapabilities)v, null, null, () => new ProfileCapabilities(), () => new ProfileCapabilities(), null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((MediaCapabilitiesExtension)o).Any, (o, v) => ((MediaCapabilitiesExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MediaCapabilitiesExtension)o).AnyAttr, (o, v) => ((MediaCapabilitiesExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
