/*
 * Maps a human-body analytics description to and from XML. It holds five nested contracts plus
 * wildcard elements and attributes. WriteXmlAttributes emits the wildcard attributes, then
 * WriteXmlContent writes the five contracts in schema order followed by Any. ReadXmlElement sends
 * the known names in the humanbody namespace to their typed fields and appends every other element
 * to Any, so unknown content is kept rather than dropped; EndXmlRead then finishes both wildcard
 * arrays. A shared XmlMember table, built lazily, mirrors the seven members for generic access.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Uses the ver20 humanbody namespace rather than the ver10 schema namespace of the hostname
    /// types; every element name below is qualified with it.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class HumanBody : XmlContract
    {
        /// <summary>
        /// Each of the five contract fields is null until its element is read or its property is
        /// set; WriteXmlContent hands whatever is there, null included, to WriteElement.
        /// </summary>
        private BodyMetric bodyMetricField;
        private Clothing clothingField;
        private Belonging belongingField;
        private Behaviour behaviourField;
        /// <summary>
        /// Belongings is a separate type and element from Belonging; the reader tells the two apart
        /// only by exact local name.
        /// </summary>
        private Belongings belongingsField;
        /// <summary>
        /// Receives every child element that the switch in ReadXmlElement does not claim.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Receives every attribute, since ReadXmlAttribute applies no filter.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order = 0)]
        public BodyMetric BodyMetric
        {
            get { return bodyMetricField; }
            set { bodyMetricField = value; }
        }

        [XmlElement(Order = 1)]
        public Clothing Clothing
        {
            get { return clothingField; }
            set { clothingField = value; }
        }

        [XmlElement(Order = 2)]
        public Belonging Belonging
        {
            get { return belongingField; }
            set { belongingField = value; }
        }

        [XmlElement(Order = 3)]
        public Behaviour Behaviour
        {
            get { return behaviourField; }
            set { behaviourField = value; }
        }

        [XmlElement(Order = 4)]
        public Belongings Belongings
        {
            get { return belongingsField; }
            set { belongingsField = value; }
        }

        /// <summary>
        /// Order 5 places the wildcard elements after all five named elements.
        /// </summary>
        [XmlAnyElement(Order = 5)]
        public XmlElement[] Any
        {
            get { return anyField; }
            set { anyField = value; }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set { anyAttrField = value; }
        }

        protected override string XmlTypeName => "HumanBody";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The five WriteElement calls follow Order 0 to 4 and Any comes last; reordering them
        /// would change the element sequence in the output and break its match with the Order
        /// values.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each call passes both the element name and the XML type name, which here are the
            // same text in the same humanbody namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "BodyMetric", bodyMetricField, "http://www.onvif.org/ver20/analytics/humanbody", "BodyMetric");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Clothing", clothingField, "http://www.onvif.org/ver20/analytics/humanbody", "Clothing");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Belonging", belongingField, "http://www.onvif.org/ver20/analytics/humanbody", "Belonging");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Behaviour", behaviourField, "http://www.onvif.org/ver20/analytics/humanbody", "Behaviour");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Belongings", belongingsField, "http://www.onvif.org/ver20/analytics/humanbody", "Belongings");
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every attribute is appended regardless of name or namespace, and the method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A failed match never returns false here, unlike in HostnameInformation. A known name
            // in a foreign namespace, such as Clothing in another namespace, leaves the switch
            // through break and is appended to anyField like any unknown element.
            switch (reader.LocalName)
            {
                case "BodyMetric":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // ReadElementObject receives a factory for a fresh BodyMetric to fill. A
                        // second BodyMetric element replaces the first rather than merging with
                        // it.
                        bodyMetricField = reader.ReadElementObject(() => new BodyMetric());
                        return true;
                    }
                    break;
                case "Clothing":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        clothingField = reader.ReadElementObject(() => new Clothing());
                        return true;
                    }
                    break;
                case "Belonging":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        belongingField = reader.ReadElementObject(() => new Belonging());
                        return true;
                    }
                    break;
                case "Behaviour":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        behaviourField = reader.ReadElementObject(() => new Behaviour());
                        return true;
                    }
                    break;
                case "Belongings":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        belongingsField = reader.ReadElementObject(() => new Belongings());
                        return true;
                    }
                    break;
            }
            // Reached by a break or by a name outside the switch. Returning true claims every
            // element, so this type never leaves one unread for the caller.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays are passed by reference so Trim can replace them; neither call touches the
        /// other's field.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Shared by every instance and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized runs BuildXmlMembers only while the field is null; racing threads
            // may build more than once, but all of them get the single stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh instance with all seven fields null, ready for a read to fill.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new HumanBody();
        }

        /// <summary>
        /// Seven entries, one per property, in declaration order. The five contract members carry
        /// valueKind Contract, isRequired true, and default delegates that each build a new empty
        /// instance; for example, getDefault for Clothing returns new Clothing(). Any and AnyAttr
        /// are arrays with empty-array defaults and createArray for length n, and Any is the only
        /// member marked not required. AnyAttr uses order 0, the same value as BodyMetric. Each
        /// setter casts its object argument to the member type, so a value of another type throws
        /// InvalidCastException, while null passes through.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember(
                    name: "BodyMetric",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(BodyMetric),
                    itemType: typeof(BodyMetric),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "BodyMetric",
                    elementNamespace: "http://www.onvif.org/ver20/analytics/humanbody",
                    order: 0,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).BodyMetric,
                    setter: (XmlContract o, object v) => ((HumanBody)o).BodyMetric = (BodyMetric)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new BodyMetric(),
                    defaultFactory: () => new BodyMetric(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Clothing",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(Clothing),
                    itemType: typeof(Clothing),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "Clothing",
                    elementNamespace: "http://www.onvif.org/ver20/analytics/humanbody",
                    order: 1,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).Clothing,
                    setter: (XmlContract o, object v) => ((HumanBody)o).Clothing = (Clothing)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new Clothing(),
                    defaultFactory: () => new Clothing(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Belonging",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(Belonging),
                    itemType: typeof(Belonging),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "Belonging",
                    elementNamespace: "http://www.onvif.org/ver20/analytics/humanbody",
                    order: 2,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).Belonging,
                    setter: (XmlContract o, object v) => ((HumanBody)o).Belonging = (Belonging)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new Belonging(),
                    defaultFactory: () => new Belonging(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Behaviour",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(Behaviour),
                    itemType: typeof(Behaviour),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "Behaviour",
                    elementNamespace: "http://www.onvif.org/ver20/analytics/humanbody",
                    order: 3,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).Behaviour,
                    setter: (XmlContract o, object v) => ((HumanBody)o).Behaviour = (Behaviour)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new Behaviour(),
                    defaultFactory: () => new Behaviour(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Belongings",
                    kind: XmlMemberKind.Element,
                    memberType: typeof(Belongings),
                    itemType: typeof(Belongings),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    xmlElementName: "Belongings",
                    elementNamespace: "http://www.onvif.org/ver20/analytics/humanbody",
                    order: 4,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).Belongings,
                    setter: (XmlContract o, object v) => ((HumanBody)o).Belongings = (Belongings)v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new Belongings(),
                    defaultFactory: () => new Belongings(),
                    createArray: null,
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "Any",
                    kind: XmlMemberKind.AnyElement,
                    memberType: typeof(XmlElement[]),
                    itemType: typeof(XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    xmlElementName: "",
                    elementNamespace: null,
                    order: 5,
                    isRequired: false,
                    getter: (XmlContract o) => ((HumanBody)o).Any,
                    setter: (XmlContract o, object v) => ((HumanBody)o).Any = (XmlElement[])v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new XmlElement[0],
                    defaultFactory: null,
                    createArray: (Func<int, Array>)(n => new XmlElement[n]),
                    resizeArray: null,
                    createItem: null
                ),
                new XmlMember(
                    name: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    memberType: typeof(XmlAttribute[]),
                    itemType: typeof(XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isArray: true,
                    xmlElementName: "",
                    elementNamespace: null,
                    order: 0,
                    isRequired: true,
                    getter: (XmlContract o) => ((HumanBody)o).AnyAttr,
                    setter: (XmlContract o, object v) => ((HumanBody)o).AnyAttr = (XmlAttribute[])v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new XmlAttribute[0],
                    defaultFactory: null,
                    createArray: (Func<int, Array>)(n => new XmlAttribute[n]),
                    resizeArray: null,
                    createItem: null
                )
            };
        }
    }
}
