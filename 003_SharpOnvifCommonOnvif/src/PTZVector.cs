/*
 * Holds a pan/tilt position and a zoom position as two optional child contracts, PanTilt of type
 * Vector2D and Zoom of type Vector1D. WriteXmlContent emits them in schema order, PanTilt first,
 * each tagged with its schema type name and namespace. ReadXmlElement matches children by local
 * name and the ONVIF schema namespace and builds a fresh vector object through ReadElementObject.
 * It returns false for anything else, so unknown children are not stored on this object. The
 * static member table mirrors the two properties for callers that work from metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// <para>XML complex type generated from &lt;xs:complexType name="PTZVector"&gt;.</para>
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZVector : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Null until it is set or read. WriteXmlContent passes it to WriteElement as is, even when
        /// null. The same holds for zoomField.
        /// </summary>
        private Vector2D panTiltField;
        
        private Vector1D zoomField;
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="PanTilt"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
        public Vector2D PanTilt
        {
            get
            {
                return this.panTiltField;
            }
            set
            {
                this.panTiltField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="Zoom"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=1)]
        public Vector1D Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "PTZVector"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        /// <summary>
        /// The write order follows the Order values 0 and 1 on the properties. Swapping these lines
        /// would emit Zoom before PanTilt.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTilt", this.panTiltField, "http://www.onvif.org/ver10/schema", "Vector2D");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Zoom", this.zoomField, "http://www.onvif.org/ver10/schema", "Vector1D");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match. A PanTilt element from another
            // namespace reaches the break, and the method returns false.
            switch (reader.LocalName)
            {
                case "PanTilt":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory gives ReadElementObject a new Vector2D to fill. A second
                        // PanTilt element replaces the earlier value instead of merging with it.
                        this.panTiltField = reader.ReadElementObject(() => new Vector2D());
                        return true;
                    }

                    break;
                case "Zoom":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // This works the same as PanTilt, with a fresh Vector1D for each Zoom
                        // element read.
                        this.zoomField = reader.ReadElementObject(() => new Vector1D());
                        return true;
                    }

                    break;
            }

            // Reached for any unmatched name or namespace. Nothing about such an element is
            // recorded on this object.
            return false;
        }

        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // This uses the same lazy pattern as the other contracts: after the first call, the
            // stored array is returned directly.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance()
        {
            return new PTZVector();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow property order. The numeric argument after the namespace, 0 then 1,
            // matches the Order values on PanTilt and Zoom.
            return new XmlMember[]
            {
                new XmlMember("PanTilt", XmlMemberKind.Element, typeof(Vector2D), typeof(Vector2D), XmlValueKind.Contract, false, "PanTilt", "http://www.onvif.org/ver10/schema", 0, true, o => ((PTZVector)o).PanTilt, (o, v) => ((PTZVector)o).PanTilt = (Vector2D)v, null, null, () => new Vector2D(), () => new Vector2D(), null, null, null, null),
                new XmlMember("Zoom", XmlMemberKind.Element, typeof(Vector1D), typeof(Vector1D), XmlValueKind.Contract, false, "Zoom", "http://www.onvif.org/ver10/schema", 1, true, o => ((PTZVector)o).Zoom, (o, v) => ((PTZVector)o).Zoom = (Vector1D)v, null, null, () => new Vector1D(), () => new Vector1D(), null, null, null, null)
            };
        }
    }
}
