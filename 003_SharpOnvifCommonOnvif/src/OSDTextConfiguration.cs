/*
 * Maps an element of the ONVIF schema namespace with eight ordered child elements, one optional
 * boolean attribute and any other attributes kept as raw nodes. FontSize and IsPersistentText are
 * value types, so each is paired with a Specified flag: writing emits them only while the flag is
 * set, and reading sets the flag whenever the value arrives, which keeps "absent" apart from 0 or
 * false across a round trip. Child elements are matched by local name plus the schema namespace;
 * nested colours and the extension are built through ReadElementObject. XmlMembers exposes the
 * same ten members as a cached descriptor table.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDTextConfiguration : SharpOnvifCommon.Xml.XmlContract
    {
        private string typeField;
        private string dateFormatField;
        private string timeFormatField;
        /// <summary>
        /// Holds 0 both when FontSize was absent and when it was read as 0; only
        /// fontSizeFieldSpecified tells the two apart.
        /// </summary>
        private int fontSizeField;
        /// <summary>
        /// Set by ReadXmlElement when FontSize is read and checked by WriteXmlContent; assigning
        /// FontSize does not touch it, so setting FontSize = 12 alone writes no FontSize element.
        /// </summary>
        private bool fontSizeFieldSpecified;
        private SharpOnvifCommon.Onvif.OSDColor fontColorField;
        private SharpOnvifCommon.Onvif.OSDColor backgroundColorField;
        private string plainTextField;
        private SharpOnvifCommon.Onvif.OSDTextConfigurationExtension extensionField;
        private bool isPersistentTextField;
        /// <summary>
        /// Gates the IsPersistentText attribute on output; reading the attribute sets both this
        /// flag and the value.
        /// </summary>
        private bool isPersistentTextFieldSpecified;
        /// <summary>
        /// Collects every attribute except an unqualified IsPersistentText, including one with that
        /// local name in another namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string Type { get => typeField; set => typeField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string DateFormat { get => dateFormatField; set => dateFormatField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string TimeFormat { get => timeFormatField; set => timeFormatField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int FontSize { get => fontSizeField; set => fontSizeField = value; }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; under the standard XmlSerializer naming
        /// pattern, a FontSizeSpecified property also decides whether FontSize is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FontSizeSpecified { get => fontSizeFieldSpecified; set => fontSizeFieldSpecified = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public SharpOnvifCommon.Onvif.OSDColor FontColor { get => fontColorField; set => fontColorField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public SharpOnvifCommon.Onvif.OSDColor BackgroundColor { get => backgroundColorField; set => backgroundColorField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string PlainText { get => plainTextField; set => plainTextField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public SharpOnvifCommon.Onvif.OSDTextConfigurationExtension Extension { get => extensionField; set => extensionField = value; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsPersistentText { get => isPersistentTextField; set => isPersistentTextField = value; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPersistentTextSpecified { get => isPersistentTextFieldSpecified; set => isPersistentTextFieldSpecified = value; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        protected override string XmlTypeName => "OSDTextConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Written with no namespace, matching the read side, which accepts only
            // IsPersistentText with an empty namespace URI; a value of false is still written when
            // the flag is set.
            if (isPersistentTextFieldSpecified) { writer.WriteAttributeString(null, "IsPersistentText", writer.ToXml(isPersistentTextField)); }
            // The known attribute goes before the raw ones, and all attributes precede any child
            // content.
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Elements go out in the same sequence as the Order values 0 to 7 on the properties; a
            // schema reader expecting that order would reject a reshuffled output, so new writes
            // must keep it.
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Type", typeField);
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"DateFormat", dateFormatField);
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"TimeFormat", timeFormatField);
            // FontSize is the only conditional element here; the int becomes text through
            // writer.ToXml.
            if (fontSizeFieldSpecified) { writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"FontSize", writer.ToXml(fontSizeField)); }
            // Nested contracts are written with both the element name and their schema type name,
            // OSDColor for both colours.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"FontColor", fontColorField, @"http://www.onvif.org/ver10/schema", @"OSDColor");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"BackgroundColor", backgroundColorField, @"http://www.onvif.org/ver10/schema", @"OSDColor");
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"PlainText", plainTextField);
            // The extension object is written as a nested contract of its own type, which then
            // writes its own raw content.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", extensionField, @"http://www.onvif.org/ver10/schema", @"OSDTextConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only the unqualified name matches here. The value is parsed with reader.ToBoolean
            // before the flag is set, so if parsing throws, neither field changes.
            if (reader.LocalName == "IsPersistentText" && string.IsNullOrEmpty(reader.NamespaceUri)) { isPersistentTextField = reader.ToBoolean(reader.AttributeValue); isPersistentTextFieldSpecified = true; return true; }
            // Every other attribute is kept raw, so this method never returns false.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Each case checks the namespace first; a known local name in a different namespace
            // breaks out of the switch and ends at return false, exactly like an unknown name.
            switch (reader.LocalName)
            {
                case "Type": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { typeField = reader.ReadElementText(); return true; }
                case "DateFormat": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { dateFormatField = reader.ReadElementText(); return true; }
                case "TimeFormat": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { timeFormatField = reader.ReadElementText(); return true; }
                // The text is converted by reader.ToInt32 before the flag is set, so a failed
                // conversion leaves both fields as they were.
                case "FontSize": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { fontSizeField = reader.ToInt32(reader.ReadElementText()); fontSizeFieldSpecified = true; return true; }
                // ReadElementObject gets a factory to create the nested object; a repeated
                // FontColor element replaces the earlier value rather than merging with it.
                case "FontColor": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { fontColorField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.OSDColor()); return true; }
                case "BackgroundColor": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { backgroundColorField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.OSDColor()); return true; }
                case "PlainText": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { plainTextField = reader.ReadElementText(); return true; }
                // The extension is read as its own contract, which keeps every child and attribute
                // inside it as raw nodes.
                case "Extension": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") { break; } { extensionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.OSDTextConfigurationExtension()); return true; }
            }
            // Reached for unmatched names and for known names in a foreign namespace; the caller
            // decides what happens to such elements.
            return false;
        }

        /// <summary>
        /// Only the attribute array is passed to Trim, since the child elements land in typed
        /// fields rather than a raw array.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Trim(ref anyAttrField); }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Built once and shared by every instance; later calls return the stored array without
            // touching LazyInitializer.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same static table, so it must never be modified through any
        /// one object.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a fresh object with every field at its default: null references, 0, false and
        /// both Specified flags cleared.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SharpOnvifCommon.Onvif.OSDTextConfiguration();
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // One descriptor per member, in property order. The integer after each namespace
            // repeats the Order value: 0 to 7 for the elements and 0 for the two attribute
            // entries. Only FontSize and IsPersistentText supply getter and setter lambdas for
            // their Specified flags, plus two default factories returning 0 or false. The colour
            // and extension entries supply factories that create new instances, while AnyAttr
            // supplies an empty-array factory and a length-n array factory. Changing a property
            // means updating its entry here as well as the read and write overrides.
            return new[] { new SharpOnvifCommon.Xml.XmlMember("Type", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(string), typeof(string), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "Type", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((OSDTextConfiguration)o).Type, (o, v) => ((OSDTextConfiguration)o).Type = (string)v, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("DateFormat", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(string), typeof(string), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "DateFormat", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((OSDTextConfiguration)o).DateFormat, (o, v) => ((OSDTextConfiguration)o).DateFormat = (string)v, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("TimeFormat", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(string), typeof(string), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "TimeFormat", "http://www.onvif.org/ver10/schema", 2, true, (o) => ((OSDTextConfiguration)o).TimeFormat, (o, v) => ((OSDTextConfiguration)o).TimeFormat = (string)v, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("FontSize", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(int), typeof(int), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "FontSize", "http://www.onvif.org/ver10/schema", 3, true, (o) => ((OSDTextConfiguration)o).FontSize, (o, v) => ((OSDTextConfiguration)o).FontSize = (int)v, (o) => ((OSDTextConfiguration)o).FontSizeSpecified, (o, v) => ((OSDTextConfiguration)o).FontSizeSpecified = v, () => 0, () => 0, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("FontColor", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(SharpOnvifCommon.Onvif.OSDColor), typeof(SharpOnvifCommon.Onvif.OSDColor), (SharpOnvifCommon.Xml.XmlValueKind.Contract), false, "FontColor", "http://www.onvif.org/ver10/schema", 4, true, (o) => ((OSDTextConfiguration)o).FontColor, (o, v) => ((OSDTextConfiguration)o).FontColor = (SharpOnvifCommon.Onvif.OSDColor)v, null, null, () => new SharpOnvifCommon.Onvif.OSDColor(), () => new SharpOnvifCommon.Onvif.OSDColor(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("BackgroundColor", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(SharpOnvifCommon.Onvif.OSDColor), typeof(SharpOnvifCommon.Onvif.OSDColor), (SharpOnvifCommon.Xml.XmlValueKind.Contract), false, "BackgroundColor", "http://www.onvif.org/ver10/schema", 5, true, (o) => ((OSDTextConfiguration)o).BackgroundColor, (o, v) => ((OSDTextConfiguration)o).BackgroundColor = (SharpOnvifCommon.Onvif.OSDColor)v, null, null, () => new SharpOnvifCommon.Onvif.OSDColor(), () => new SharpOnvifCommon.Onvif.OSDColor(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("PlainText", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(string), typeof(string), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "PlainText", "http://www.onvif.org/ver10/schema", 6, true, (o) => ((OSDTextConfiguration)o).PlainText, (o, v) => ((OSDTextConfiguration)o).PlainText = (string)v, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("Extension", (SharpOnvifCommon.Xml.XmlMemberKind.Element), typeof(SharpOnvifCommon.Onvif.OSDTextConfigurationExtension), typeof(SharpOnvifCommon.Onvif.OSDTextConfigurationExtension), (SharpOnvifCommon.Xml.XmlValueKind.Contract), false, "Extension", "http://www.onvif.org/ver10/schema", 7, true, (o) => ((OSDTextConfiguration)o).Extension, (o, v) => ((OSDTextConfiguration)o).Extension = (SharpOnvifCommon.Onvif.OSDTextConfigurationExtension)v, null, null, () => new SharpOnvifCommon.Onvif.OSDTextConfigurationExtension(), () => new SharpOnvifCommon.Onvif.OSDTextConfigurationExtension(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("IsPersistentText", (SharpOnvifCommon.Xml.XmlMemberKind.Attribute), typeof(bool), typeof(bool), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "IsPersistentText", null, 0, true, (o) => ((OSDTextConfiguration)o).IsPersistentText, (o, v) => ((OSDTextConfiguration)o).IsPersistentText = (bool)v, (o) => ((OSDTextConfiguration)o).IsPersistentTextSpecified, (o, v) => ((OSDTextConfiguration)o).IsPersistentTextSpecified = v, () => false, () => false, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", (SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute), typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), (SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute), true, "", null, 0, true, (o) => ((OSDTextConfiguration)o).AnyAttr, (o, v) => ((OSDTextConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null) };
        }
    }
}
