/*
 * Maps the ONVIF ProfileCapabilities element: an integer MaximumNumberOfProfiles plus catch-all
 * arrays for any other child elements and attributes. The read overrides send every attribute into
 * anyAttrField, and every element except the one known name in the ONVIF schema namespace into
 * anyField; EndXmlRead then passes both arrays to reader.Trim. Writing emits the integer first and
 * then the extra elements, matching the Order values 0 and 1.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Has no specified flag, so it is always written; an unset value goes out as 0.
        /// </summary>
        private int maximumNumberOfProfilesField;
        
        /// <summary>
        /// Holds unrecognised child elements so they are written back after a read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [XmlElementAttribute(Order=0)]
        public int MaximumNumberOfProfiles {
            get {
                return this.maximumNumberOfProfilesField;
            }
            set {
                this.maximumNumberOfProfilesField = value;
            }
        }
        
        [XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName { get { return "ProfileCapabilities"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Every attribute on this element is an extra one; there are no named attributes.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfProfiles", writer.ToXml(this.maximumNumberOfProfilesField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Claims every attribute by appending it to anyAttrField and returning true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only a MaximumNumberOfProfiles element in the ONVIF schema namespace sets the integer. A
        /// same-named element in another namespace is appended to anyField like any other element.
        /// The method returns true for every element, and a repeated MaximumNumberOfProfiles
        /// overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "MaximumNumberOfProfiles" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.maximumNumberOfProfilesField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both catch-all arrays after the last Append.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Built once per type through LazyInitializer; concurrent first calls all receive the
            // same stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ProfileCapabilities();
        }

        /// <summary>
        /// Three descriptors: the integer element at order 0, with default factories returning 0;
        /// the any-element array at order 1; and the any-attribute array. Each of the two arrays
        /// also gets a factory that builds an array of length n.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("MaximumNumberOfProfiles", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "MaximumNumberOfProfiles", "http://www.onvif.org/ver10/schema", 0, false, o => ((ProfileCapabilities)o).MaximumNumberOfProfiles, (o, v) => ((ProfileCapabilities)o).MaximumNumberOfProfiles = (int)v, null, null, () => 0, () => 0),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 1, false, o => ((ProfileCapabilities)o).Any, (o, v) => ((ProfileCapabilities)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ProfileCapabilities)o).AnyAttr, (o, v) => ((ProfileCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
