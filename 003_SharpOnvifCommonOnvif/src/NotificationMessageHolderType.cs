/*
 * Models a WS-Notification message holder with four child elements: three typed contracts and one
 * raw XML payload. It plugs into the XmlContract base through override hooks. WriteXmlContent
 * emits the children in a fixed sequence, and ReadXmlElement receives one child at a time and
 * stores it when both the local name and the namespace match. A static XmlMember table describes
 * the same four members with getters, setters and factories, so generic code can read and write
 * the fields through XmlMembers and create blank objects through CreateXmlInstance. The table is
 * built on first request and shared by every instance.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class NotificationMessageHolderType : XmlContract
    {
        
        private EndpointReferenceType subscriptionReferenceField;
        
        private TopicExpressionType topicField;
        
        private EndpointReferenceType producerReferenceField;
        
        /// <summary>
        /// Holds the payload element itself, not the Message wrapper. WriteXmlContent adds the
        /// wrapper on write, and ReadWrappedElement is its counterpart on read.
        /// </summary>
        private System.Xml.XmlElement messageField;

        /// <summary>
        /// Shared by all instances of this type; it stays null until the first GetXmlMembers call
        /// fills it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// The Order values 0 to 3 match the write sequence in WriteXmlContent and the order
        /// arguments in BuildXmlMembers, so changing one means changing all three.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EndpointReferenceType SubscriptionReference
        {
            get
            {
                return this.subscriptionReferenceField;
            }
            set
            {
                this.subscriptionReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TopicExpressionType Topic
        {
            get
            {
                return this.topicField;
            }
            set
            {
                this.topicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EndpointReferenceType ProducerReference
        {
            get
            {
                return this.producerReferenceField;
            }
            set
            {
                this.producerReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.Xml.XmlElement Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "NotificationMessageHolderType";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        /// <summary>
        /// Each call passes the element's namespace and name, then the namespace and name of its
        /// schema type. The two reference elements sit in the b-2 namespace but are typed from the
        /// WS-Addressing namespace, so their last two arguments differ from the first two.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "SubscriptionReference", this.subscriptionReferenceField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "Topic", this.topicField, "http://docs.oasis-open.org/wsn/b-2", "TopicExpressionType");
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "ProducerReference", this.producerReferenceField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            // When Message is unset, no element is written at all, not even an empty wrapper.
            if ((this.messageField != null))
            {
                // The field holds only the payload, so the Message wrapper is opened here, the
                // payload is written inside it, and the wrapper is closed. Dropping either the
                // Start call or the End call would leave the output unbalanced.
                writer.WriteStartElement("http://docs.oasis-open.org/wsn/b-2", "Message");
                writer.WriteAnyElement(this.messageField);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Called once per child element. It returns true when it consumed the element and false to
        /// leave an unknown element to the caller. Element order isn't checked, and a repeated
        /// element overwrites the value read earlier.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "SubscriptionReference") 
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                this.subscriptionReferenceField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                return true;
            }
            if (((reader.LocalName == "Topic") 
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                this.topicField = reader.ReadElementObject<TopicExpressionType>(() => new TopicExpressionType());
                return true;
            }
            if (((reader.LocalName == "ProducerReference") 
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                this.producerReferenceField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                return true;
            }
            if (((reader.LocalName == "Message") 
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                // Counterpart of the Start/Any/End sequence in WriteXmlContent; the field receives
                // the XmlElement this call returns.
                this.messageField = reader.ReadWrappedElement();
                return true;
            }
            return false;
        }

        /// <summary>
        /// If several threads ask at once, BuildXmlMembers may run more than once.
        /// EnsureInitialized still publishes a single array, and every caller gets that same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Forwards to the static table, so the instance view and the static view share one array.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Lets code that holds only an XmlContract create an empty object of this concrete type,
        /// for example before filling it while reading.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new NotificationMessageHolderType();
        }

        /// <summary>
        /// One entry per element, in Order sequence. The three contract entries carry factories
        /// that build empty objects. The Message entry uses XmlValueKind.XmlElement and has neither
        /// a default factory nor a construct factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(
                    name: "SubscriptionReference", kind: XmlMemberKind.Element, elementType: typeof(EndpointReferenceType), memberType: typeof(EndpointReferenceType), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "SubscriptionReference", xmlNamespace: "http://docs.oasis-open.org/wsn/b-2", order: 0, isValueType: true, getter: (o) => ((NotificationMessageHolderType)o).SubscriptionReference, setter: (o, v) => ((NotificationMessageHolderType)o).SubscriptionReference = (EndpointReferenceType)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new EndpointReferenceType(), constructFactory: () => new EndpointReferenceType(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "Topic", kind: XmlMemberKind.Element, elementType: typeof(TopicExpressionType), memberType: typeof(TopicExpressionType), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "Topic", xmlNamespace: "http://docs.oasis-open.org/wsn/b-2", order: 1, isValueType: true, getter: (o) => ((NotificationMessageHolderType)o).Topic, setter: (o, v) => ((NotificationMessageHolderType)o).Topic = (TopicExpressionType)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new TopicExpressionType(), constructFactory: () => new TopicExpressionType(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "ProducerReference", kind: XmlMemberKind.Element, elementType: typeof(EndpointReferenceType), memberType: typeof(EndpointReferenceType), valueKind: XmlValueKind.Contract, isArray: false, xmlName: "ProducerReference", xmlNamespace: "http://docs.oasis-open.org/wsn/b-2", order: 2, isValueType: true, getter: (o) => ((NotificationMessageHolderType)o).ProducerReference, setter: (o, v) => ((NotificationMessageHolderType)o).ProducerReference = (EndpointReferenceType)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: () => new EndpointReferenceType(), constructFactory: () => new EndpointReferenceType(), arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                ), 
                new XmlMember(
                    name: "Message", kind: XmlMemberKind.Element, elementType: typeof(System.Xml.XmlElement), memberType: typeof(System.Xml.XmlElement), valueKind: XmlValueKind.XmlElement, isArray: false, xmlName: "Message", xmlNamespace: "http://docs.oasis-open.org/wsn/b-2", order: 3, isValueType: false, getter: (o) => ((NotificationMessageHolderType)o).Message, setter: (o, v) => ((NotificationMessageHolderType)o).Message = (System.Xml.XmlElement)v, specifiedGetter: null, specifiedSetter: null, defaultFactory: null, constructFactory: null, arrayFactory: null, attachmentGetter: null, attachmentSetter: null
                )
            };
        }
    }
}
