/*
 * Carries the optional system capability flags of the ONVIF schema type
 * SystemCapabilitiesExtension and converts them to and from XML through the XmlContract hooks.
 * WriteXmlContent emits the captured unknown elements first, then each of the four booleans whose
 * Specified flag is set, then the Extension child. ReadXmlElement handles one child element per
 * call, storing the known ones and appending everything else to Any, and EndXmlRead finishes that
 * array once all children are read. A lazily built static XmlMember table lists the same six
 * members with their order, names and accessors.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using SharpOnvifCommon.Xml;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemCapabilitiesExtension : XmlContract {
        
        /// <summary>
        /// Collects child elements that ReadXmlElement does not match by both local name and ONVIF
        /// schema namespace; it is null on a new instance.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Each boolean below is paired with a Specified field because the value alone cannot tell
        /// false from absent; WriteXmlContent emits the element only when its flag is true, so a
        /// freshly created instance writes none of the four.
        /// </summary>
        private bool httpFirmwareUpgradeField;
        
        private bool httpFirmwareUpgradeFieldSpecified;
        
        private bool httpSystemBackupField;
        
        private bool httpSystemBackupFieldSpecified;
        
        private bool httpSystemLoggingField;
        
        private bool httpSystemLoggingFieldSpecified;
        
        private bool httpSupportInformationField;
        
        private bool httpSupportInformationFieldSpecified;
        
        /// <summary>
        /// Nested extension child; unlike the booleans it has no Specified flag and is handed to
        /// writer.WriteElement whatever its value.
        /// </summary>
        private SystemCapabilitiesExtension2 extensionField;
        /// <summary>
        /// Shared by all instances and filled on the first call to GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElement(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Order=1)]
        public bool HttpFirmwareUpgrade {
            get {
                return this.httpFirmwareUpgradeField;
            }
            set {
                this.httpFirmwareUpgradeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public bool HttpFirmwareUpgradeSpecified {
            get {
                return this.httpFirmwareUpgradeFieldSpecified;
            }
            set {
                this.httpFirmwareUpgradeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool HttpSystemBackup {
            get {
                return this.httpSystemBackupField;
            }
            set {
                this.httpSystemBackupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public bool HttpSystemBackupSpecified {
            get {
                return this.httpSystemBackupFieldSpecified;
            }
            set {
                this.httpSystemBackupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Order=3)]
        public bool HttpSystemLogging {
            get {
                return this.httpSystemLoggingField;
            }
            set {
                this.httpSystemLoggingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public bool HttpSystemLoggingSpecified {
            get {
                return this.httpSystemLoggingFieldSpecified;
            }
            set {
                this.httpSystemLoggingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Order=4)]
        public bool HttpSupportInformation {
            get {
                return this.httpSupportInformationField;
            }
            set {
                this.httpSupportInformationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public bool HttpSupportInformationSpecified {
            get {
                return this.httpSupportInformationFieldSpecified;
            }
            set {
                this.httpSupportInformationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Order=5)]
        public SystemCapabilitiesExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// Type name and namespace reported to the base class; they match the XmlType attribute on
        /// the class.
        /// </summary>
        protected override string XmlTypeName => "SystemCapabilitiesExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes children in the sequence of the Order values 0 to 5, so output follows the
        /// declared element order: unknown elements, the four flags, then Extension.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);

            // Example: if only HttpSystemBackupSpecified is true, this block and the blocks for
            // logging and support information are skipped, and the only flag written is
            // HttpSystemBackup, with its text taken from writer.ToXml of its value.
            if (this.httpFirmwareUpgradeFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpFirmwareUpgrade", writer.ToXml((this.httpFirmwareUpgradeField)));
            }

            if (this.httpSystemBackupFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSystemBackup", writer.ToXml((this.httpSystemBackupField)));
            }

            if (this.httpSystemLoggingFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSystemLogging", writer.ToXml((this.httpSystemLoggingField)));
            }

            if (this.httpSupportInformationFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSupportInformation", writer.ToXml((this.httpSupportInformationField)));
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SystemCapabilitiesExtension2");
        }

        /// <summary>
        /// Called once per child element and returns true on every path, so each child ends up
        /// either in a named member or in Any. A match needs both the local name and the ONVIF
        /// schema namespace; a known name in another namespace reaches break and falls through to
        /// the Any path below the switch.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "HttpFirmwareUpgrade":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Value and flag are set together, so reading and then writing reproduces
                        // the element even when its text converts to false.
                        this.httpFirmwareUpgradeField = reader.ToBoolean(reader.ReadElementText());
                        this.httpFirmwareUpgradeFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSystemBackup":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.httpSystemBackupField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSystemBackupFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSystemLogging":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.httpSystemLoggingField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSystemLoggingFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSupportInformation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.httpSupportInformationField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSupportInformationFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The lambda supplies the new SystemCapabilitiesExtension2 that
                        // reader.ReadElementObject fills; any earlier Extension value is replaced.
                        this.extensionField = reader.ReadElementObject(() => new SystemCapabilitiesExtension2());
                        return true;
                    }
                    break;
            }

            // Reached for unknown names and for known names in a foreign namespace, e.g. an
            // HttpSystemBackup element from another namespace lands here rather than in
            // HttpSystemBackup, and its Specified flag stays unchanged.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after the children are read, giving reader.Trim the Any array that the Append calls
        /// built.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// The null-coalescing check skips the initializer once the table exists;
        /// LazyInitializer.EnsureInitialized publishes a single array even if concurrent first
        /// calls each run BuildXmlMembers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// Instance view of the static table, so every instance returns the same list.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new instance with every field at its default: no Specified flag set, all four
        /// flags false, Any and Extension null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new SystemCapabilitiesExtension();

        /// <summary>
        /// Each entry mirrors one property with its element name, namespace, an order matching
        /// WriteXmlContent, and its getter and setter. The four booleans also carry their Specified
        /// accessors and false as both the absent and the default value. Any has an empty element
        /// name and builds XmlElement arrays through arrayInitializer and arrayAllocator, while
        /// Extension supplies a new SystemCapabilitiesExtension2 as both its default value and its
        /// value factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, elementName: "", elementNamespace: null, order: 0, isOptional: false, getter: o => ((SystemCapabilitiesExtension)o).Any, setter: (o, v) => ((SystemCapabilitiesExtension)o).Any = ((System.Xml.XmlElement[])v), defaultValueIfAbsent: null, defaultValue: null, arrayInitializer: () => new System.Xml.XmlElement[0], valueFactory: null, arrayAllocator: n => new System.Xml.XmlElement[n], enumFromXml: null, enumToXml: null),
            new XmlMember(nameof(HttpFirmwareUpgrade), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, elementName: "HttpFirmwareUpgrade", elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, isOptional: true, getter: o => ((SystemCapabilitiesExtension)o).HttpFirmwareUpgrade, setter: (o, v) => ((SystemCapabilitiesExtension)o).HttpFirmwareUpgrade = ((bool)v), specifiedGetter: o => ((SystemCapabilitiesExtension)o).HttpFirmwareUpgradeSpecified, specifiedSetter: (o, v) => ((SystemCapabilitiesExtension)o).HttpFirmwareUpgradeSpecified = ((bool)v), defaultValueIfAbsent: () => false, defaultValue: () => false, arrayInitializer: null, valueFactory: null, arrayAllocator: null, enumFromXml: null, enumToXml: null),
            new XmlMember(nameof(HttpSystemBackup), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, elementName: "HttpSystemBackup", elementNamespace: "http://www.onvif.org/ver10/schema", order: 2, isOptional: true, getter: o => ((SystemCapabilitiesExtension)o).HttpSystemBackup, setter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSystemBackup = ((bool)v), specifiedGetter: o => ((SystemCapabilitiesExtension)o).HttpSystemBackupSpecified, specifiedSetter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSystemBackupSpecified = ((bool)v), defaultValueIfAbsent: () => false, defaultValue: () => false, arrayInitializer: null, valueFactory: null, arrayAllocator: null, enumFromXml: null, enumToXml: null),
            new XmlMember(nameof(HttpSystemLogging), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, elementName: "HttpSystemLogging", elementNamespace: "http://www.onvif.org/ver10/schema", order: 3, isOptional: true, getter: o => ((SystemCapabilitiesExtension)o).HttpSystemLogging, setter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSystemLogging = ((bool)v), specifiedGetter: o => ((SystemCapabilitiesExtension)o).HttpSystemLoggingSpecified, specifiedSetter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSystemLoggingSpecified = ((bool)v), defaultValueIfAbsent: () => false, defaultValue: () => false, arrayInitializer: null, valueFactory: null, arrayAllocator: null, enumFromXml: null, enumToXml: null),
            new XmlMember(nameof(HttpSupportInformation), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, elementName: "HttpSupportInformation", elementNamespace: "http://www.onvif.org/ver10/schema", order: 4, isOptional: true, getter: o => ((SystemCapabilitiesExtension)o).HttpSupportInformation, setter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSupportInformation = ((bool)v), specifiedGetter: o => ((SystemCapabilitiesExtension)o).HttpSupportInformationSpecified, specifiedSetter: (o, v) => ((SystemCapabilitiesExtension)o).HttpSupportInformationSpecified = ((bool)v), defaultValueIfAbsent: () => false, defaultValue: () => false, arrayInitializer: null, valueFactory: null, arrayAllocator: null, enumFromXml: null, enumToXml: null),
            new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(SystemCapabilitiesExtension2), typeof(SystemCapabilitiesExtension2), XmlValueKind.Contract, isArray: false, elementName: "Extension", elementNamespace: "http://www.onvif.org/ver10/schema", order: 5, isOptional: true, getter: o => ((SystemCapabilitiesExtension)o).Extension, setter: (o, v) => ((SystemCapabilitiesExtension)o).Extension = ((SystemCapabilitiesExtension2)v), defaultValueIfAbsent: null, defaultValue: () => new SystemCapabilitiesExtension2(), valueFactory: () => new SystemCapabilitiesExtension2(), arrayInitializer: null, arrayAllocator: null, enumFromXml: null, enumToXml: null),
        };
    }
}
