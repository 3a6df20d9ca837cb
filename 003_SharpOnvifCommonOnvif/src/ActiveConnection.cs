/*
 * Holds a connection's current bitrate and frame rate as floats and converts them to and from XML
 * by hand rather than by reflection. Writing sends the attributes held in AnyAttr, then
 * CurrentBitrate and CurrentFps on every call, then any extra elements. Reading matches the two
 * known elements by local name and namespace and appends everything else to Any or AnyAttr, which
 * EndXmlRead then passes to Trim. A lazily built static XmlMember table describes the same four
 * members through getter and setter delegates.
 */
#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif
{
    using Xml;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    // Model class

    /// <summary>Contains active connection information.</summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ActiveConnection : XmlContract
    {
        #region Fields

        /// <summary>
        /// Neither float has a Specified flag, so both are written on every serialization even when
        /// left at 0.
        /// </summary>
        private float currentBitrateField;
        private float currentFpsField;
        /// <summary>
        /// Collects child elements the reader does not match to a known member, so unknown
        /// extension content is kept and handed back to WriteAny on output.
        /// </summary>
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;

        #endregion

        #region Properties

        /// <summary>Get or sets current bitrate.</summary>
        [XmlElement(Order = 0)]
        public float CurrentBitrate { get => currentBitrateField; set => currentBitrateField = value; }

        /// <summary>Get or sets current frame rate.</summary>
        [XmlElement(Order = 1)]
        public float CurrentFps { get => currentFpsField; set => currentFpsField = value; }

        /// <summary>
        /// Order 2 places extension elements after CurrentFps, the same position WriteXmlContent
        /// gives them.
        /// </summary>
        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get => anyField; set => anyField = value; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        #endregion

        #region XmlCodec

        /// <summary>
        /// Null until the first call to GetXmlMembers stores the array built by BuildXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        protected override string XmlTypeName => "ActiveConnection";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // writer.ToXml turns the float into its XML text form; a value of 0 still produces an
            // element.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CurrentBitrate", writer.ToXml(currentBitrateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CurrentFps", writer.ToXml(currentFpsField));
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // This type declares no attributes of its own, so every attribute read is appended to
            // AnyAttr and the method returns true for each one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "CurrentBitrate":
                    // An element named CurrentBitrate in another namespace fails this check,
                    // breaks out of the switch and is stored in Any like any unknown element.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ReadElementText takes the element's text and ToSingle parses it into the
                        // float field.
                        currentBitrateField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "CurrentFps":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        currentFpsField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }

            // Reached for unmatched names and for known names in a foreign namespace; each element
            // is appended, so repeated unknown elements build up in the order read.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all Append calls for this element, once reading has finished.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>Gets the xml members.</summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The null check skips EnsureInitialized after the first call; EnsureInitialized makes
            // concurrent first callers all see one stored array even if BuildXmlMembers runs more
            // than once.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>Gets the xml members.</summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>Creates an instance of this xml contract.</summary>
        public override XmlContract CreateXmlInstance()
        {
            // The new instance has both rates at 0 and both any arrays null.
            return new ActiveConnection();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow element order 0, 1, 2 with AnyAttr last; the float defaults return 0,
            // while the any arrays default to an empty array on get, have no set default, and
            // getXmlObject allocates an array of the requested length n.
            return new XmlMember[] {
                new XmlMember(
                    "CurrentBitrate",
                    XmlMemberKind.Element,
                    typeof(float),
                    typeof(float),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "CurrentBitrate",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    xmlOrder: 0,
                    xmlAny: false,
                    getValue: o => ((ActiveConnection)o).CurrentBitrate,
                    setValue: (o, v) => ((ActiveConnection)o).CurrentBitrate = (float)v,
                    getSpecified: null,
                    setSpecified: null,
                    valueGetDefault: () => default(float),
                    valueSetDefault: () => default(float),
                    getXmlObject: null,
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "CurrentFps",
                    XmlMemberKind.Element,
                    typeof(float),
                    typeof(float),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "CurrentFps",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    xmlOrder: 1,
                    xmlAny: false,
                    getValue: o => ((ActiveConnection)o).CurrentFps,
                    setValue: (o, v) => ((ActiveConnection)o).CurrentFps = (float)v,
                    getSpecified: null,
                    setSpecified: null,
                    valueGetDefault: () => default(float),
                    valueSetDefault: () => default(float),
                    getXmlObject: null,
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    isNullable: true,
                    xmlName: "",
                    xmlNamespace: null,
                    xmlOrder: 2,
                    xmlAny: false,
                    getValue: o => ((ActiveConnection)o).Any,
                    setValue: (o, v) => ((ActiveConnection)o).Any = (XmlElement[])v,
                    getSpecified: null,
                    setSpecified: null,
                    valueGetDefault: () => new XmlElement[] { },
                    valueSetDefault: null,
                    getXmlObject: n => new XmlElement[n],
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    isNullable: true,
                    xmlName: "",
                    xmlNamespace: null,
                    xmlOrder: 0,
                    xmlAny: true,
                    getValue: o => ((ActiveConnection)o).AnyAttr,
                    setValue: (o, v) => ((ActiveConnection)o).AnyAttr = (XmlAttribute[])v,
                    getSpecified: null,
                    setSpecified: null,
                    valueGetDefault: () => new XmlAttribute[] { },
                    valueSetDefault: null,
                    getXmlObject: n => new XmlAttribute[n],
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null)
            };
        }

        #endregion
    }
}
