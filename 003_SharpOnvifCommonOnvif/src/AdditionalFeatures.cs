/*
 * Carries facial features for human face analysis and converts them to and from XML by hand. Scar,
 * Mole and Tattoo are booleans, each paired with a Specified flag. Writing emits each boolean only
 * when its flag is set, and reading sets the flag to true whenever the element is found, so a
 * stored false can be told apart from an absent element. Freckles is free text with no flag and is
 * passed to WriteElementString on every write. Unmatched elements and all attributes are appended
 * to Any and AnyAttr, and a lazily built static XmlMember table exposes every field through
 * delegates.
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

    /// <summary>Human Face Analysis additional features.</summary>
    [XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
    public class AdditionalFeatures : XmlContract
    {
        #region Fields

        /// <summary>
        /// Setting Scar alone leaves scarFieldSpecified false, and WriteXmlContent then leaves the
        /// Scar element out of the output.
        /// </summary>
        private bool scarField;
        /// <summary>
        /// Raised by ReadXmlElement when a Scar element is read, or by callers through
        /// ScarSpecified; the same pattern holds for the mole and tattoo flags below.
        /// </summary>
        private bool scarFieldSpecified;
        private bool moleField;
        private bool moleFieldSpecified;
        private bool tattooField;
        private bool tattooFieldSpecified;
        /// <summary>
        /// Unlike the three booleans this is a string, stored as the raw element text with no
        /// parsing and no Specified flag.
        /// </summary>
        private string frecklesField;
        /// <summary>
        /// Holds child elements that match no known name and namespace, kept so WriteAny can write
        /// them back.
        /// </summary>
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;

        #endregion

        #region Properties

        /// <summary>Get or sets Scar status.</summary>
        [XmlElement(Order = 0)]
        public bool Scar { get => scarField; set => scarField = value; }

        /// <summary>
        /// XmlIgnore keeps the flag out of the element list for attribute-driven serializers; the
        /// hand-written codec below reads and writes it directly.
        /// </summary>
        [XmlIgnore]
        public bool ScarSpecified { get => scarFieldSpecified; set => scarFieldSpecified = value; }

        /// <summary>Get or sets Mole status.</summary>
        [XmlElement(Order = 1)]
        public bool Mole { get => moleField; set => moleField = value; }

        [XmlIgnore]
        public bool MoleSpecified { get => moleFieldSpecified; set => moleFieldSpecified = value; }

        /// <summary>Get or sets Tattoo status.</summary>
        [XmlElement(Order = 2)]
        public bool Tattoo { get => tattooField; set => tattooField = value; }

        [XmlIgnore]
        public bool TattooSpecified { get => tattooFieldSpecified; set => tattooFieldSpecified = value; }

        /// <summary>Get or sets Freckles.</summary>
        [XmlElement(Order = 3)]
        public string Freckles { get => frecklesField; set => frecklesField = value; }

        /// <summary>
        /// Order 4 places extension elements after Freckles, the same position WriteXmlContent
        /// gives them.
        /// </summary>
        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any { get => anyField; set => anyField = value; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        #endregion

        #region XmlCodec

        /// <summary>
        /// Null until the first call to GetXmlMembers stores the array built by BuildXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        protected override string XmlTypeName => "AdditionalFeatures";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanface";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Attributes are written before any child content, from whatever AnyAttr holds.
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements go out in the order Scar, Mole, Tattoo, Freckles, then extras, matching the
            // Order values on the properties. For example, Scar = false with ScarSpecified = true
            // writes a Scar element carrying the converted false value, while ScarSpecified =
            // false writes nothing for Scar whatever its value.
            if (scarFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Scar", writer.ToXml(scarField));
            }
            if (moleFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Mole", writer.ToXml(moleField));
            }
            if (tattooFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Tattoo", writer.ToXml(tattooField));
            }
            // No flag guards Freckles, so this call is made on every write with whatever
            // frecklesField holds.
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Freckles", frecklesField);
            // Extension elements come last, after all four known elements.
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // This type declares no attributes of its own, so every attribute is appended to
            // AnyAttr and the method returns true for each one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each known name is checked against the human face namespace: a match reads the text
            // and returns, and a mismatch breaks out of the switch to the catch-all below.
            switch (reader.LocalName)
            {
                case "Scar":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        // ToBoolean parses the element text into the field.
                        scarField = reader.ToBoolean(reader.ReadElementText());
                        // Setting the flag here means a Scar that was read is written again on
                        // output, even when it parsed to false.
                        scarFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Mole":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        moleField = reader.ToBoolean(reader.ReadElementText());
                        moleFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Tattoo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        tattooField = reader.ToBoolean(reader.ReadElementText());
                        tattooFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Freckles":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        // The text is kept as read, with no conversion, and no flag is set.
                        frecklesField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }

            // Reached for unmatched names and for known names in a foreign namespace; elements are
            // appended in the order read, so repeated unknown elements all accumulate.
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
            // All three flags start false, so serializing a fresh instance emits none of the
            // boolean elements until a flag is set.
            return new AdditionalFeatures();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The boolean entries bind getValue and setValue straight to the private fields and
            // add getSpecified and setSpecified delegates over the matching flags, so generic code
            // can test and set presence. Freckles has no specified or default delegates. The two
            // any members default to an empty array on get, and their getXmlObject allocates an
            // array of length n.
            return new XmlMember[]{
                new XmlMember(
                    "Scar",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "Scar",
                    xmlNamespace: "http://www.onvif.org/ver20/analytics/humanface",
                    xmlOrder: 0,
                    xmlAny: true,
                    getValue: o => ((AdditionalFeatures)o).scarField,
                    setValue: (o, v) => ((AdditionalFeatures)o).scarField = (bool)v,
                    getSpecified: o => ((AdditionalFeatures)o).scarFieldSpecified,
                    setSpecified: (o, v) => ((AdditionalFeatures)o).scarFieldSpecified = (bool)v,
                    valueGetDefault: () => default(bool),
                    valueSetDefault: () => default(bool),
                    getXmlObject: null,
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "Mole",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "Mole",
                    xmlNamespace: "http://www.onvif.org/ver20/analytics/humanface",
                    xmlOrder: 1,
                    xmlAny: true,
                    getValue: o => ((AdditionalFeatures)o).moleField,
                    setValue: (o, v) => ((AdditionalFeatures)o).moleField = (bool)v,
                    getSpecified: o => ((AdditionalFeatures)o).moleFieldSpecified,
                    setSpecified: (o, v) => ((AdditionalFeatures)o).moleFieldSpecified = (bool)v,
                    valueGetDefault: () => default(bool),
                    valueSetDefault: () => default(bool),
                    getXmlObject: null,
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "Tattoo",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "Tattoo",
                    xmlNamespace: "http://www.onvif.org/ver20/analytics/humanface",
                    xmlOrder: 2,
                    xmlAny: true,
                    getValue: o => ((AdditionalFeatures)o).tattooField,
                    setValue: (o, v) => ((AdditionalFeatures)o).tattooField = (bool)v,
                    getSpecified: o => ((AdditionalFeatures)o).tattooFieldSpecified,
                    setSpecified: (o, v) => ((AdditionalFeatures)o).tattooFieldSpecified = (bool)v,
                    valueGetDefault: () => default(bool),
                    valueSetDefault: () => default(bool),
                    getXmlObject: null,
                    setXmlObject: null,
                    sizeGetter: null,
                    sizeSetter: null),
                new XmlMember(
                    "Freckles",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    isNullable: false,
                    xmlName: "Freckles",
                    xmlNamespace: "http://www.onvif.org/ver20/analytics/humanface",
                    xmlOrder: 3,
                    xmlAny: true,
                    getValue: o => ((AdditionalFeatures)o).frecklesField,
                    setValue: (o, v) => ((AdditionalFeatures)o).frecklesField = (string)v,
                    getSpecified: null,
                    setSpecified: null,
                    valueGetDefault: null,
                    valueSetDefault: null,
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
                    xmlOrder: 4,
                    xmlAny: false,
                    getValue: o => ((AdditionalFeatures)o).Any,
                    setValue: (o, v) => ((AdditionalFeatures)o).Any = (XmlElement[])v,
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
                    getValue: o => ((AdditionalFeatures)o).AnyAttr,
                    setValue: (o, v) => ((AdditionalFeatures)o).AnyAttr = (XmlAttribute[])v,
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
