/*
 * Two XML contract classes for the ONVIF schema's security capability flags, each serializing
 * itself by overriding the write and read hooks of its XmlContract base. SecurityCapabilities
 * writes eight boolean elements in a fixed order, then any captured unknown elements, then its
 * Extension. Reading dispatches on local name and namespace, and unmatched elements are kept in
 * Any for later re-emission. SecurityCapabilitiesExtension adds a TLS1.0 flag and a further nested
 * extension, but returns false for unknown elements instead of capturing them. Each class caches
 * its member metadata table in a static field built on first request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// The namespace in this attribute is repeated as literal strings in every read, write and
    /// metadata method below, so changing it means changing all of them together.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilities : XmlContract {
        
        /// <summary>
        /// Bool backing fields default to false, so a flag whose element never appears in the input
        /// reads back as false rather than as "unknown".
        /// </summary>
        private bool tLS11Field;
        
        private bool tLS12Field;
        
        private bool onboardKeyGenerationField;
        
        private bool accessPolicyConfigField;
        
        private bool x509TokenField;
        
        private bool sAMLTokenField;
        
        private bool kerberosTokenField;
        
        private bool rELTokenField;
        
        /// <summary>
        /// Unrecognized child elements collected by ReadXmlElement; it starts null and is written
        /// back between RELToken and Extension.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private SecurityCapabilitiesExtension extensionField;
        
        /// <summary>
        /// Receives every attribute on the element, because ReadXmlAttribute has no named
        /// attributes to match first.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by all instances and filled once by GetXmlMembers; it stays null until the first
        /// call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// ElementName is needed because the XML name contains a dot, which a C# identifier cannot,
        /// so the property name TLS11 and the element name TLS1.1 differ.
        /// </summary>
        [XmlElement(Order=0, ElementName="TLS1.1")]
        public bool TLS11 {
            get {
                return this.tLS11Field;
            }
            set {
                this.tLS11Field = value;
            }
        }

        [XmlElement(Order=1, ElementName="TLS1.2")]
        public bool TLS12 {
            get {
                return this.tLS12Field;
            }
            set {
                this.tLS12Field = value;
            }
        }

        [XmlElement(Order=2)]
        public bool OnboardKeyGeneration {
            get {
                return this.onboardKeyGenerationField;
            }
            set {
                this.onboardKeyGenerationField = value;
            }
        }

        [XmlElement(Order=3)]
        public bool AccessPolicyConfig {
            get {
                return this.accessPolicyConfigField;
            }
            set {
                this.accessPolicyConfigField = value;
            }
        }

        /// <summary>
        /// Same renaming as the TLS flags: the element is X.509Token while the property drops the
        /// dot.
        /// </summary>
        [XmlElement(Order=4, ElementName="X.509Token")]
        public bool X509Token {
            get {
                return this.x509TokenField;
            }
            set {
                this.x509TokenField = value;
            }
        }

        [XmlElement(Order=5)]
        public bool SAMLToken {
            get {
                return this.sAMLTokenField;
            }
            set {
                this.sAMLTokenField = value;
            }
        }

        [XmlElement(Order=6)]
        public bool KerberosToken {
            get {
                return this.kerberosTokenField;
            }
            set {
                this.kerberosTokenField = value;
            }
        }

        [XmlElement(Order=7)]
        public bool RELToken {
            get {
                return this.rELTokenField;
            }
            set {
                this.rELTokenField = value;
            }
        }

        /// <summary>
        /// Order 8 places captured unknown elements after the eight flags and before Extension, the
        /// same position WriteXmlContent uses.
        /// </summary>
        [XmlAnyElement(Order=8)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlElement(Order=9)]
        public SecurityCapabilitiesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// Catch-all for attributes; there are no named attributes on this type.
        /// </summary>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        /// <summary>
        /// Type name and namespace below identify this contract to the base class and match the
        /// XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "SecurityCapabilities";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Attributes are written before content, so only the captured extra attributes appear on
        /// the start tag.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
    
        /// <summary>
        /// Element order here is the schema order; moving a line would produce XML that no longer
        /// matches the Order values or BuildXmlMembers. Every flag is written even when false,
        /// since a bool has no absent state.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.1", writer.ToXml(this.tLS11Field));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.2", writer.ToXml(this.tLS12Field));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "OnboardKeyGeneration", writer.ToXml(this.onboardKeyGenerationField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AccessPolicyConfig", writer.ToXml(this.accessPolicyConfigField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "X.509Token", writer.ToXml(this.x509TokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SAMLToken", writer.ToXml(this.sAMLTokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "KerberosToken", writer.ToXml(this.kerberosTokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RELToken", writer.ToXml(this.rELTokenField));
            writer.WriteAny(this.anyField);
            // The trailing pair of strings gives the schema type of the nested value, here
            // SecurityCapabilitiesExtension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SecurityCapabilitiesExtension");
        }
    
        /// <summary>
        /// Always returns true, so every attribute is consumed into anyAttrField and none is left
        /// for the base class.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first and checks the namespace second; for example, a TLS1.1
        /// element in some other namespace hits the case, fails the check, breaks out and is
        /// captured into Any instead of setting the flag.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "TLS1.1":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The element text is read and converted with the reader's boolean
                        // conversion, so the accepted spellings are whatever ToBoolean allows.
                        this.tLS11Field = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "TLS1.2":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.tLS12Field = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "OnboardKeyGeneration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.onboardKeyGenerationField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "AccessPolicyConfig":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.accessPolicyConfigField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "X.509Token":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.x509TokenField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SAMLToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.sAMLTokenField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "KerberosToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.kerberosTokenField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "RELToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rELTokenField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The factory lets the reader build a fresh SecurityCapabilitiesExtension
                        // and fill it from the nested element, replacing any earlier value.
                        this.extensionField = reader.ReadElementObject<SecurityCapabilitiesExtension>(() => new SecurityCapabilitiesExtension());
                        return true;
                    }
                    break;
            }
            // Every unmatched element, including right names in the wrong namespace, ends up here,
            // so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children and attributes are read, trimming the two arrays that Append
        /// grew during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// EnsureInitialized stores the built array only if the field is still null; if threads
        /// race, BuildXmlMembers may run more than once but all callers end up seeing one stored
        /// array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// The instance property just exposes the static per-type table, so every instance reports
        /// identical metadata.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives the base class a way to create an empty instance of this exact type without
        /// reflection.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new SecurityCapabilities();
        }

        /// <summary>
        /// One entry per serialized member, naming property, XML name, namespace and order, with
        /// getter and setter lambdas that cast the object to this class. Names and order numbers
        /// must stay in step with the attributes and WriteXmlContent. The Any and AnyAttr entries
        /// also supply an empty-array factory and a sized-array factory taking a count n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("TLS11", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "TLS1.1", "http://www.onvif.org/ver10/schema", 0, false, o => ((SecurityCapabilities)o).TLS11, (o,v) => ((SecurityCapabilities)o).TLS11 = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("TLS12", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "TLS1.2", "http://www.onvif.org/ver10/schema", 1, false, o => ((SecurityCapabilities)o).TLS12, (o,v) => ((SecurityCapabilities)o).TLS12 = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("OnboardKeyGeneration", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "OnboardKeyGeneration", "http://www.onvif.org/ver10/schema", 2, false, o => ((SecurityCapabilities)o).OnboardKeyGeneration, (o,v) => ((SecurityCapabilities)o).OnboardKeyGeneration = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("AccessPolicyConfig", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "AccessPolicyConfig", "http://www.onvif.org/ver10/schema", 3, false, o => ((SecurityCapabilities)o).AccessPolicyConfig, (o,v) => ((SecurityCapabilities)o).AccessPolicyConfig = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("X509Token", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "X.509Token", "http://www.onvif.org/ver10/schema", 4, false, o => ((SecurityCapabilities)o).X509Token, (o,v) => ((SecurityCapabilities)o).X509Token = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("SAMLToken", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "SAMLToken", "http://www.onvif.org/ver10/schema", 5, false, o => ((SecurityCapabilities)o).SAMLToken, (o,v) => ((SecurityCapabilities)o).SAMLToken = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("KerberosToken", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "KerberosToken", "http://www.onvif.org/ver10/schema", 6, false, o => ((SecurityCapabilities)o).KerberosToken, (o,v) => ((SecurityCapabilities)o).KerberosToken = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("RELToken", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RELToken", "http://www.onvif.org/ver10/schema", 7, false, o => ((SecurityCapabilities)o).RELToken, (o,v) => ((SecurityCapabilities)o).RELToken = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 8, false, o => ((SecurityCapabilities)o).Any, (o,v) => ((SecurityCapabilities)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(SecurityCapabilitiesExtension), typeof(SecurityCapabilitiesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 9, true, o => ((SecurityCapabilities)o).Extension, (o,v) => ((SecurityCapabilities)o).Extension = (SecurityCapabilitiesExtension)v, null, null, () => new SecurityCapabilitiesExtension(), () => new SecurityCapabilitiesExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((SecurityCapabilities)o).AnyAttr, (o,v) => ((SecurityCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }

    /// <summary>
    /// Holds the TLS1.0 flag plus a deeper extension. It has no Any or AnyAttr members, so it keeps
    /// no unknown content of its own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilitiesExtension : XmlContract {
        
        /// <summary>
        /// Defaults to false when no TLS1.0 element is read.
        /// </summary>
        private bool tLS10Field;

        /// <summary>
        /// Nested extension; it stays null unless an Extension element in the schema namespace is
        /// read.
        /// </summary>
        private SecurityCapabilitiesExtension2 extensionField;

        /// <summary>
        /// Per-type metadata cache, separate from the one in SecurityCapabilities.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Renamed for the same reason as TLS1.1: the dotted XML name cannot be a property name.
        /// </summary>
        [XmlElement(Order=0, ElementName="TLS1.0")]
        public bool TLS10 {
            get {
                return this.tLS10Field;
            }
            set {
                this.tLS10Field = value;
            }
        }

        [XmlElement(Order=1)]
        public SecurityCapabilitiesExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// Overrides here mirror the XmlType attribute, as in the parent class.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "SecurityCapabilitiesExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes TLS1.0 first, then the nested extension typed as SecurityCapabilitiesExtension2,
        /// matching Order 0 and 1.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.0", writer.ToXml(this.tLS10Field));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SecurityCapabilitiesExtension2");
        }

        /// <summary>
        /// Unlike the parent class, unmatched elements are not captured: the method returns false
        /// and leaves them to the base class.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "TLS1.0":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Same text-to-bool conversion as the parent's flags.
                        this.tLS10Field = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Builds the next extension level through its factory, so nesting
                        // continues one type deeper.
                        this.extensionField = reader.ReadElementObject<SecurityCapabilitiesExtension2>(() => new SecurityCapabilitiesExtension2());
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names in a foreign namespace alike.
            return false;
        }

        /// <summary>
        /// Same lazy, once-stored initialization as in SecurityCapabilities.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Factory for an empty instance of this type.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new SecurityCapabilitiesExtension();
        }

        /// <summary>
        /// Two entries, matching the two serialized members; the Extension entry's factories create
        /// a SecurityCapabilitiesExtension2.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("TLS10", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "TLS1.0", "http://www.onvif.org/ver10/schema", 0, false, o => ((SecurityCapabilitiesExtension)o).TLS10, (o,v) => ((SecurityCapabilitiesExtension)o).TLS10 = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(SecurityCapabilitiesExtension2), typeof(SecurityCapabilitiesExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((SecurityCapabilitiesExtension)o).Extension, (o,v) => ((SecurityCapabilitiesExtension)o).Extension = (SecurityCapabilitiesExtension2)v, null, null, () => new SecurityCapabilitiesExtension2(), () => new SecurityCapabilitiesExtension2(), null, null, null, null),
        };
    }
}
