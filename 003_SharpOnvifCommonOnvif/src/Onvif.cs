/*
 * Maps four ONVIF event schema types to XML by hand. Each class derives from XmlContract and
 * overrides its read, write and member-description hooks. While reading, each child element (and,
 * for EventSubscription, each attribute) goes to ReadXmlElement or ReadXmlAttribute, which append
 * unmatched content to catch-all arrays; EndXmlRead then trims those arrays after the last child.
 * Writing emits known elements in schema order, then the preserved unknown ones. Each class also
 * publishes a static, lazily built XmlMember table that describes its properties through getter,
 * setter and factory delegates for generic code.
 */
namespace SharpOnvifCommon.Onvif {
    using System;
    using System.Runtime.CompilerServices;
using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;


    /// <summary>
    /// Holds an ordered mix of notification messages, extensions and unrecognised elements in one
    /// heterogeneous array, keeping each child at the position it had in the document.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventStream : XmlContract {
        
        /// <summary>
        /// Elements read so far, each a NotificationMessageHolderType, an EventStreamExtension or
        /// an XmlElement; index i pairs with itemsElementNameField[i].
        /// </summary>
        private object[] itemsField;

        /// <summary>
        /// Parallel tag array: ReadXmlElement appends one entry here for every entry it appends to
        /// itemsField, so both arrays stay the same length while reading.
        /// </summary>
        private ItemsChoiceType3[] itemsElementNameField;

        /// <summary>
        /// Shared by all instances; GetXmlMembers builds it on first request and never rebuilds it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The three attributes list the element kinds allowed in the choice, and ItemsElementName
        /// names the property that records which kind each item is.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Extension", typeof(EventStreamExtension), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NotificationMessage", typeof(NotificationMessageHolderType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Callers who set Items by hand should give this a matching array, since the member table
        /// treats it as the choice identifier of Items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType3[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        protected override string XmlTypeName => "EventStream";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Picks the element name from the runtime type of each item, not from ItemsElementName. An
        /// item that is none of the three types, including null, writes nothing. For example, Items
        /// = [message, rawElement] writes a wsn NotificationMessage element followed by the raw
        /// element copied as is.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if (itemsField != null) {
                for (int i = 0; i < itemsField.Length; i++) {
                    if (itemsField[i] is NotificationMessageHolderType) {
                        writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "NotificationMessage", ((NotificationMessageHolderType)itemsField[i]), "http://docs.oasis-open.org/wsn/b-2", "NotificationMessageHolderType");
                    }
                    else if (itemsField[i] is EventStreamExtension) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", ((EventStreamExtension)itemsField[i]), "http://www.onvif.org/ver10/schema", "EventStreamExtension");
                    }
                    else if (itemsField[i] is System.Xml.XmlElement) {
                        ((System.Xml.XmlElement)itemsField[i]).WriteTo(writer.Xml);
                    }
                }
            }
        }

        /// <summary>
        /// Matches on both local name and namespace, so an Extension from another namespace falls
        /// through to the wildcard branch. It always returns true, so every child is consumed.
        /// Example: children NotificationMessage (wsn), Extension (ONVIF schema) and Bar (other)
        /// give Items [holder, extension, XmlElement] and ItemsElementName [NotificationMessage,
        /// Extension, Item].
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "NotificationMessage" when reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2":
                    // The item and its tag are appended in consecutive calls; reordering or
                    // dropping either one breaks the index pairing between the two arrays.
                    reader.Append(ref itemsField, reader.ReadElementObject(() => new NotificationMessageHolderType()));
                    reader.Append(ref itemsElementNameField, ItemsChoiceType3.NotificationMessage);
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    reader.Append(ref itemsField, reader.ReadElementObject(() => new EventStreamExtension()));
                    reader.Append(ref itemsElementNameField, ItemsChoiceType3.Extension);
                    return true;
            }
            // Any element not matched above is kept as a raw XmlElement and tagged Item, so
            // unknown content survives a read followed by a write.
            reader.Append(ref itemsField, reader.ReadAnyElement());
            reader.Append(ref itemsElementNameField, ItemsChoiceType3.Item);
            return true;
        }

        /// <summary>
        /// Runs after the last child. Both arrays are trimmed here together so they end with
        /// matching lengths.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref itemsField);
            reader.Trim(ref itemsElementNameField);
        }

        /// <summary>
        /// The null check skips LazyInitializer after the first build. If threads race,
        /// BuildXmlMembers may run more than once, but EnsureInitialized publishes a single array
        /// that every caller then sees.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Lets generic code create an empty instance of the same concrete type without reflection.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new EventStream();
        }

        /// <summary>
        /// Items is described as a choice whose options mirror ReadXmlElement: two named,
        /// namespaced types plus a "##any" wildcard with no type or factory, for raw elements. The
        /// ItemsElementName entry links back through choiceIdentifierName, and new tags default to
        /// NotificationMessage.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                name: "Items", kind: XmlMemberKind.Choice, valueType: typeof(object[]), itemType: typeof(object),
                itemValueKind: XmlValueKind.Object, isArray: true, elementName: "",
                elementNamespace: null, order: 0, isAnyAttribute: false,
                getObject: o => ((EventStream)o).Items,
                setObject: (o, v) => ((EventStream)o).Items = (object[])v,
                getValue: null, setValue: null,
                createValue: () => new object[0],
                createItem: null,
                createArray: n => new object[n],
                choiceOptions: () => new XmlChoiceOption[] {
                    new XmlChoiceOption(
                        name: "NotificationMessage",
                        ns: "http://docs.oasis-open.org/wsn/b-2",
                        type: typeof(NotificationMessageHolderType),
                        create: () => new NotificationMessageHolderType()),
                    new XmlChoiceOption(
                        name: "Extension",
                        ns: "http://www.onvif.org/ver10/schema",
                        type: typeof(EventStreamExtension),
                        create: () => new EventStreamExtension()),
                    new XmlChoiceOption(name: "##any:", ns: "##any", type: null, create: null)
                },
                choiceIdentifierName: "ItemsElementName"
            ),
            new XmlMember(
                name: "ItemsElementName", kind: XmlMemberKind.ChoiceIdentifier, valueType: typeof(ItemsChoiceType3[]), itemType: typeof(ItemsChoiceType3),
                itemValueKind: XmlValueKind.Enum, isArray: true, elementName: "",
                elementNamespace: null, order: 1, isAnyAttribute: false,
                getObject: o => ((EventStream)o).ItemsElementName,
                setObject: (o, v) => ((EventStream)o).ItemsElementName = (ItemsChoiceType3[])v,
                getValue: null, setValue: null,
                createValue: () => new ItemsChoiceType3[0],
                createItem: () => ItemsChoiceType3.NotificationMessage,
                createArray: n => new ItemsChoiceType3[n],
                enumValues: () => EnumXml.ValuesOfItemsChoiceType3()
            )
        };
    }
    
    /// <summary>
    /// Extension point that holds only arbitrary child elements; nothing in it is interpreted.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventStreamExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "EventStreamExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back every stored raw element in the order it was read or set.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every child element, whatever its name or namespace, is captured as a raw XmlElement, so
        /// no content is rejected.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
        }

        /// <summary>
        /// Same lazy, shared table pattern as EventStream: built once and read by all instances.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new EventStreamExtension();
        }

        /// <summary>
        /// A single AnyElement member at order 0, with factories for empty and sized XmlElement
        /// arrays.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                name: "Any", kind: XmlMemberKind.AnyElement, valueType: typeof(System.Xml.XmlElement[]), itemType: typeof(System.Xml.XmlElement),
                itemValueKind: XmlValueKind.XmlElement, isArray: true, elementName: "",
                elementNamespace: null, order: 0, isAnyAttribute: false,
                getObject: o => ((EventStreamExtension)o).Any,
                setObject: (o, v) => ((EventStreamExtension)o).Any = (System.Xml.XmlElement[])v,
                getValue: null, setValue: null,
                createValue: () => new System.Xml.XmlElement[0],
                createItem: null,
                createArray: n => new System.Xml.XmlElement[n]
            )
        };
    }

    /// <summary>
    /// Describes one event subscription: a filter, a subscription policy, then arbitrary extra
    /// elements and attributes that are kept so they can be written back.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventSubscription : XmlContract {
        
        private FilterType filterField;
        
        private EventSubscriptionSubscriptionPolicy subscriptionPolicyField;
        
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Filled from every attribute on the element, since ReadXmlAttribute accepts them all.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FilterType Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EventSubscriptionSubscriptionPolicy SubscriptionPolicy {
            get {
                return this.subscriptionPolicyField;
            }
            set {
                this.subscriptionPolicyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "EventSubscription";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Attributes are written only from the captured array; Filter and SubscriptionPolicy are
        /// written as elements, not attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Follows the schema sequence: Filter, SubscriptionPolicy, then the raw extras. Filter is
        /// written with its type name and namespace from the wsn namespace, while
        /// SubscriptionPolicy passes none.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Filter", filterField, "http://docs.oasis-open.org/wsn/b-2", "FilterType");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SubscriptionPolicy", subscriptionPolicyField, null, null);
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Keeps every attribute as a raw XmlAttribute; returning true marks each one as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Filter and SubscriptionPolicy are single-valued, so a repeated element replaces the
        /// earlier value rather than appending. A matching name in another namespace goes to the
        /// Any array instead.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Filter" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    filterField = reader.ReadElementObject(() => new FilterType());
                    return true;
                case "SubscriptionPolicy" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    subscriptionPolicyField = reader.ReadElementObject(() => new EventSubscriptionSubscriptionPolicy());
                    return true;
            }
            // Unmatched children are kept as raw elements and written back after the known ones,
            // whatever their original position.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both catch-all arrays once reading ends; the two single-valued fields need no
        /// trimming.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new EventSubscription();
        }

        /// <summary>
        /// Four members: two Contract elements with their own factories, and the element and
        /// attribute wildcards with array factories. The three element members carry orders 0 to 2,
        /// matching the Order arguments on their properties.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                name: "Filter", kind: XmlMemberKind.Element, valueType: typeof(FilterType), itemType: typeof(FilterType),
                itemValueKind: XmlValueKind.Contract, isArray: false, elementName: "Filter",
                elementNamespace: "http://www.onvif.org/ver10/schema", order: 0, isAnyAttribute: true,
                getObject: o => ((EventSubscription)o).Filter,
                setObject: (o, v) => ((EventSubscription)o).Filter = (FilterType)v,
                getValue: null, setValue: null,
                createValue: () => new FilterType(),
                createItem: () => new FilterType()
            ),
            new XmlMember(
                name: "SubscriptionPolicy", kind: XmlMemberKind.Element, valueType: typeof(EventSubscriptionSubscriptionPolicy), itemType: typeof(EventSubscriptionSubscriptionPolicy),
                itemValueKind: XmlValueKind.Contract, isArray: false, elementName: "SubscriptionPolicy",
                elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, isAnyAttribute: true,
                getObject: o => ((EventSubscription)o).SubscriptionPolicy,
                setObject: (o, v) => ((EventSubscription)o).SubscriptionPolicy = (EventSubscriptionSubscriptionPolicy)v,
                getValue: null, setValue: null,
                createValue: () => new EventSubscriptionSubscriptionPolicy(),
                createItem: () => new EventSubscriptionSubscriptionPolicy()
            ),
            new XmlMember(
                name: "Any", kind: XmlMemberKind.AnyElement, valueType: typeof(System.Xml.XmlElement[]), itemType: typeof(System.Xml.XmlElement),
                itemValueKind: XmlValueKind.XmlElement, isArray: true, elementName: "",
                elementNamespace: null, order: 2, isAnyAttribute: false,
                getObject: o => ((EventSubscription)o).Any,
                setObject: (o, v) => ((EventSubscription)o).Any = (System.Xml.XmlElement[])v,
                getValue: null, setValue: null,
                createValue: () => new System.Xml.XmlElement[0],
                createItem: null,
                createArray: n => new System.Xml.XmlElement[n]
            ),
            new XmlMember(
                name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, valueType: typeof(System.Xml.XmlAttribute[]), itemType: typeof(System.Xml.XmlAttribute),
                itemValueKind: XmlValueKind.XmlAttribute, isArray: true, elementName: "",
                elementNamespace: null, order: 0, isAnyAttribute: true,
                getObject: o => ((EventSubscription)o).AnyAttr,
                setObject: (o, v) => ((EventSubscription)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                getValue: null, setValue: null,
                createValue: () => new System.Xml.XmlAttribute[0],
                createItem: null,
                createArray: n => new System.Xml.XmlAttribute[n]
            )
        };
    }
    
    /// <summary>
    /// Policy content for EventSubscription, kept as raw child elements with no interpretation.
    /// </summary>
    public class EventSubscriptionSubscriptionPolicy : XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Captures each child as a raw XmlElement, whatever its name, and always reports it as
        /// consumed.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => (s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new EventSubscriptionSubscriptionPolicy();
        }

        /// <summary>
        /// A single AnyElement member, built lazily through GetXmlMembers like the tables of the
        /// other classes.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                name: "Any", kind: XmlMemberKind.AnyElement, valueType: typeof(System.Xml.XmlElement[]), itemType: typeof(System.Xml.XmlElement),
                itemValueKind: XmlValueKind.XmlElement, isArray: true, elementName: "",
                elementNamespace: null, order: 0, isAnyAttribute: false,
                getObject: o => ((EventSubscriptionSubscriptionPolicy)o).Any,
                setObject: (o, v) => ((EventSubscriptionSubscriptionPolicy)o).Any = (System.Xml.XmlElement[])v,
                getValue: null, setValue: null,
                createValue: () => new System.Xml.XmlElement[0],
                createItem: null,
                createArray: n => new System.Xml.XmlElement[n]
            )
        };
    }
}
