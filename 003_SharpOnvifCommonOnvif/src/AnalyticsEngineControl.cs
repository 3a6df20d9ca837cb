/*
 * Maps the ONVIF schema type AnalyticsEngineControl to and from XML by hand, on top of the
 * ConfigurationEntity base class. Writing goes through WriteXmlAttributes and then
 * WriteXmlContent, and each calls the base first before emitting this type's data in schema order.
 * Reading calls ReadXmlAttribute once per attribute and ReadXmlElement once per child element,
 * then EndXmlRead, which hands the arrays grown during reading back to the reader. Attributes and
 * elements that nothing else claims are kept in AnyAttr and Any, so they are written back out. A
 * lazily built XmlMember table, shared across instances, describes the same members with getters,
 * setters and default factories.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks />
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineControl : ConfigurationEntity {
        
        private string engineTokenField;
        
        private string engineConfigTokenField;
        
        /// <summary>
        /// Repeated element: each entry is written as its own InputToken element, and reading
        /// appends one entry per InputToken element met.
        /// </summary>
        private string[] inputTokenField;
        
        private string[] receiverTokenField;
        
        private MulticastConfiguration multicastField;
        
        private Config subscriptionField;
        
        private ModeOfOperation modeField;
        
        /// <summary>
        /// Holds child elements that neither this type's cases nor the base class claimed during
        /// reading; they are written after every known element.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Holds attributes the base class did not claim during reading; they are written right
        /// after the base attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all instances rather than held per object; filled on the first call to
        /// GetXmlMembers and reused after that.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string EngineToken {
            get {
                return this.engineTokenField;
            }
            set {
                this.engineTokenField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string EngineConfigToken {
            get {
                return this.engineConfigTokenField;
            }
            set {
                this.engineConfigTokenField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("InputToken", Order=2)]
        public string[] InputToken {
            get {
                return this.inputTokenField;
            }
            set {
                this.inputTokenField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("ReceiverToken", Order=3)]
        public string[] ReceiverToken {
            get {
                return this.receiverTokenField;
            }
            set {
                this.receiverTokenField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public MulticastConfiguration Multicast {
            get {
                return this.multicastField;
            }
            set {
                this.multicastField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Config Subscription {
            get {
                return this.subscriptionField;
            }
            set {
                this.subscriptionField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ModeOfOperation Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=7)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Give the base class the schema type name and namespace, the same namespace the
        /// XmlTypeAttribute on the class uses.
        /// </summary>
        protected override string XmlTypeName => "AnalyticsEngineControl";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Base attributes go first, then any extra attributes kept from an earlier read, so
        /// unknown attributes are echoed back.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the base content first, then this type's elements in the same order as the Order
        /// values on the properties, 0 through 7. Reordering these calls changes the element order
        /// in the output. A null token array writes nothing, and a three-entry array writes three
        /// sibling InputToken elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElementString(
                "http://www.onvif.org/ver10/schema",
                "EngineToken",
                this.engineTokenField);
            writer.WriteElementString(
                "http://www.onvif.org/ver10/schema",
                "EngineConfigToken",
                this.engineConfigTokenField);
            if (this.inputTokenField != null)
            {
                for (int i = 0; i < this.inputTokenField.Length; i++)
                {
                    writer.WriteElementString(
                        "http://www.onvif.org/ver10/schema",
                        "InputToken",
                        this.inputTokenField[i]);
                }
            }
            if (this.receiverTokenField != null)
            {
                for (int i = 0; i < this.receiverTokenField.Length; i++)
                {
                    writer.WriteElementString(
                        "http://www.onvif.org/ver10/schema",
                        "ReceiverToken",
                        this.receiverTokenField[i]);
                }
            }
            // Both the element name and the schema type name are passed; the element is called
            // Multicast while its type is MulticastConfiguration.
            writer.WriteElement(
                "http://www.onvif.org/ver10/schema",
                "Multicast",
                this.multicastField,
                "http://www.onvif.org/ver10/schema",
                "MulticastConfiguration");
            writer.WriteElement(
                "http://www.onvif.org/ver10/schema",
                "Subscription",
                this.subscriptionField,
                "http://www.onvif.org/ver10/schema",
                "Config");
            // Mode is written unconditionally, turned into schema text by EnumXml, so an unset
            // field still produces an element holding the enum's default value.
            writer.WriteElementString(
                "http://www.onvif.org/ver10/schema",
                "Mode",
                EnumXml.ToXml(this.modeField));
            // Extra elements come last, matching the Order of 7 on the Any property.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true: any attribute the base does not claim is appended to anyAttrField,
        /// so no attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each case is guarded by the namespace, so a known local name in another namespace is not
        /// taken as this type's field; it falls through to the base and then to Any. The base is
        /// only consulted after this type's names miss, and whatever the base rejects lands in Any,
        /// so the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "EngineToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.engineTokenField = reader.ReadElementText();
                    return true;
                case "EngineConfigToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.engineConfigTokenField = reader.ReadElementText();
                    return true;
                // Repeated elements accumulate: two InputToken elements in the input give a
                // two-entry array in document order.
                case "InputToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    reader.Append(ref this.inputTokenField, reader.ReadElementText());
                    return true;
                case "ReceiverToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    reader.Append(ref this.receiverTokenField, reader.ReadElementText());
                    return true;
                case "Multicast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The factory lets the reader create a fresh MulticastConfiguration and fill
                    // it from this element's content.
                    this.multicastField = reader.ReadElementObject(() => new MulticastConfiguration());
                    return true;
                case "Subscription" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.subscriptionField = reader.ReadElementObject(() => new Config());
                    return true;
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Text is turned back into the enum by EnumXml, the counterpart of the ToXml
                    // call used when writing.
                    this.modeField = EnumXml.ParseModeOfOperation(reader.ReadElementText());
                    return true;
            }
            if (base.ReadXmlElement(reader))
            {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all attributes and child elements have been read. The base finishes first,
        /// then every array that reading grew through Append is passed to reader.Trim: both token
        /// lists and both catch-all arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.inputTokenField);
            reader.Trim(ref this.receiverTokenField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The plain null check is the fast path once the table exists. On first use,
        /// LazyInitializer publishes a single array even if threads race, though BuildXmlMembers
        /// may run more than once in that case.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// Instance access to the same shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty instance of this exact type for code that builds objects from the
        /// member table.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new AnalyticsEngineControl();

        /// <summary>
        /// Base members come first, then this type's members. Each entry gives name, kind, declared
        /// and item types, value kind, whether it repeats, XML name, namespace and order, plus
        /// getter and setter lambdas that cast to this type. The order values repeat the Order
        /// values on the properties, and Any and AnyAttr carry an empty name and no namespace.
        /// Array members default to empty arrays and get a sized-array factory. Contract members
        /// get factories that build a new object on every call, so no instance is shared between
        /// objects, and Mode falls back to Idle.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(
            ConfigurationEntity.GetXmlMembers(),
            new[]
            {
                new XmlMember(
                    "EngineToken",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "EngineToken",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((AnalyticsEngineControl)o).EngineToken,
                    (o, v) => ((AnalyticsEngineControl)o).EngineToken = (string)v),
                new XmlMember(
                    "EngineConfigToken",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "EngineConfigToken",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((AnalyticsEngineControl)o).EngineConfigToken,
                    (o, v) => ((AnalyticsEngineControl)o).EngineConfigToken = (string)v),
                new XmlMember(
                    "InputToken",
                    XmlMemberKind.Element,
                    typeof(string[]),
                    typeof(string),
                    XmlValueKind.Primitive,
                    true,
                    "InputToken",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((AnalyticsEngineControl)o).InputToken,
                    (o, v) => ((AnalyticsEngineControl)o).InputToken = (string[])v,
                    defaultValue: () => new string[0],
                    createArray: n => new string[n]),
                new XmlMember(
                    "ReceiverToken",
                    XmlMemberKind.Element,
                    typeof(string[]),
                    typeof(string),
                    XmlValueKind.Primitive,
                    true,
                    "ReceiverToken",
                    "http://www.onvif.org/ver10/schema",
                    3,
                    false,
                    o => ((AnalyticsEngineControl)o).ReceiverToken,
                    (o, v) => ((AnalyticsEngineControl)o).ReceiverToken = (string[])v,
                    defaultValue: () => new string[0],
                    createArray: n => new string[n]),
                new XmlMember(
                    "Multicast",
                    XmlMemberKind.Element,
                    typeof(MulticastConfiguration),
                    typeof(MulticastConfiguration),
                    XmlValueKind.Contract,
                    false,
                    "Multicast",
                    "http://www.onvif.org/ver10/schema",
                    4,
                    true,
                    o => ((AnalyticsEngineControl)o).Multicast,
                    (o, v) => ((AnalyticsEngineControl)o).Multicast = (MulticastConfiguration)v,
                    nullValue: () => new MulticastConfiguration(),
                    defaultValue: () => new MulticastConfiguration()),
                new XmlMember(
                    "Subscription",
                    XmlMemberKind.Element,
                    typeof(Config),
                    typeof(Config),
                    XmlValueKind.Contract,
                    false,
                    "Subscription",
                    "http://www.onvif.org/ver10/schema",
                    5,
                    false,
                    o => ((AnalyticsEngineControl)o).Subscription,
                    (o, v) => ((AnalyticsEngineControl)o).Subscription = (Config)v,
                    nullValue: () => new Config(),
                    defaultValue: () => new Config()),
                new XmlMember(
                    "Mode",
                    XmlMemberKind.Element,
                    typeof(ModeOfOperation),
                    typeof(ModeOfOperation),
                    XmlValueKind.Enum,
                    false,
                    "Mode",
                    "http://www.onvif.org/ver10/schema",
                    6,
                    false,
                    o => ((AnalyticsEngineControl)o).Mode,
                    (o, v) => ((AnalyticsEngineControl)o).Mode = (ModeOfOperation)v,
                    defaultValue: () => ModeOfOperation.Idle,
                    nullValue: () => ModeOfOperation.Idle,
                    enumValues: EnumXml.ValuesOfModeOfOperation),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    7,
                    false,
                    o => ((AnalyticsEngineControl)o).Any,
                    (o, v) => ((AnalyticsEngineControl)o).Any = (XmlElement[])v,
                    defaultValue: () => new XmlElement[0],
                    createArray: n => new XmlElement[n]),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((AnalyticsEngineControl)o).AnyAttr,
                    (o, v) => ((AnalyticsEngineControl)o).AnyAttr = (XmlAttribute[])v,
                    defaultValue: () => new XmlAttribute[0],
                    createArray: n => new XmlAttribute[n])
            });
    }
}
