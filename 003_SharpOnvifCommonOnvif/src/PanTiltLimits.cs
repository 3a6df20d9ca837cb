/*
 * Wraps a single optional Range child that describes a two-dimensional pan/tilt space as a
 * Space2DDescription. Writing emits Range in the ONVIF schema namespace along with its type name.
 * Reading accepts only a Range element in that namespace and returns false for any other child. A
 * lazily built static table lists this one member, with its getter, setter and factories, for code
 * that works from metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// <para>XML complex type generated from &lt;xs:complexType name="PanTiltLimits"&gt;.</para>
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PanTiltLimits : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Null until it is assigned or read. A later Range element overwrites an earlier one,
        /// because the read path assigns instead of appending.
        /// </summary>
        private Space2DDescription rangeField;
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="Range"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
        public Space2DDescription Range
        {
            get
            {
                return this.rangeField;
            }
            set
            {
                this.rangeField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "PanTiltLimits"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The type name and namespace passed after the value describe Space2DDescription. The
            // null field is still handed to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Range", this.rangeField, "http://www.onvif.org/ver10/schema", "Space2DDescription");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Range":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A new Space2DDescription is created for each Range element and filled by
                        // the reader from that element's content.
                        this.rangeField = reader.ReadElementObject(() => new Space2DDescription());
                        return true;
                    }

                    break;
            }

            // There is no catch-all here, unlike the open-content types: unmatched children are
            // not kept on this object.
            return false;
        }

        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // After the first call, the stored array is returned without calling LazyInitializer
            // again, and only one built array is ever published.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance()
        {
            // Each call returns a fresh, empty instance whose Range starts null.
            return new PanTiltLimits();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Range", XmlMemberKind.Element, typeof(Space2DDescription), typeof(Space2DDescription), XmlValueKind.Contract, false, "Range", "http://www.onvif.org/ver10/schema", 0, false, o => ((PanTiltLimits)o).Range, (o, v) => ((PanTiltLimits)o).Range = (Space2DDescription)v, null, null, () => new Space2DDescription(), () => new Space2DDescription(), null, null, null, null)
            };
        }
    }
}
