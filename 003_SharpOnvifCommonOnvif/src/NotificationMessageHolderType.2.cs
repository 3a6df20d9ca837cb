/*
 * Represents one WS-Notification message holder: subscription and producer endpoint references, a
 * topic expression, and the message payload kept as a raw XmlElement. Writing emits the four
 * children in schema order, wrapping the payload in its own Message element only when a payload is
 * present. Reading matches each child by local name first, then by namespace. There are no
 * wildcard arrays, so unknown children are returned as not taken instead of being stored.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public  class NotificationMessageHolderType : XmlContract {
    
    private EndpointReferenceType subscriptionReferenceField;
    
    private TopicExpressionType topicField;
    
    private EndpointReferenceType producerReferenceField;
    
    /// <summary>
    /// Holds the payload element itself. The Message wrapper is written around it on output, and
    /// the element is read back through ReadWrappedElement.
    /// </summary>
    private System.Xml.XmlElement messageField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public EndpointReferenceType SubscriptionReference {
        get {
            return subscriptionReferenceField;
        }
        set {
            subscriptionReferenceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public TopicExpressionType Topic {
        get {
            return topicField;
        }
        set {
            topicField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public EndpointReferenceType ProducerReference {
        get {
            return producerReferenceField;
        }
        set {
            producerReferenceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public System.Xml.XmlElement Message {
        get {
            return messageField;
        }
        set {
            messageField = value;
        }
    }

    protected override string XmlTypeName => @"NotificationMessageHolderType";

    protected override string XmlTypeNamespace => @"http://docs.oasis-open.org/wsn/b-2";
    protected override void WriteXmlContent(IXmlWriter writer) {
            // The element is in the b-2 namespace, but its type name is passed with the
            // WS-Addressing namespace, so element and type namespaces differ here.
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "SubscriptionReference",subscriptionReferenceField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "Topic",topicField, "http://docs.oasis-open.org/wsn/b-2", "TopicExpressionType");
            writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "ProducerReference",producerReferenceField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            // A null payload writes no Message element at all, rather than an empty one.
            if ((messageField != null)) {
                writer.WriteStartElement("http://docs.oasis-open.org/wsn/b-2", "Message");
                writer.WriteAnyElement(messageField);
                writer.WriteEndElement();
            }
        }
    protected override bool ReadXmlElement(IXmlReader reader) {
            // Switching on local name first means a known name in the wrong namespace breaks out
            // of the switch. It then returns false, the same as an unknown name.
            switch (reader.LocalName) {
            case "SubscriptionReference":
                if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")) {
                    subscriptionReferenceField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                    return true;
                }
                break;
            case "Topic":
                if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")) {
                    topicField = reader.ReadElementObject<TopicExpressionType>(() => new TopicExpressionType());
                    return true;
                }
                break;
            case "ProducerReference":
                if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")) {
                    producerReferenceField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                    return true;
                }
                break;
            case "Message":
                if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")) {
                    messageField = reader.ReadWrappedElement();
                    return true;
                }
                break;
            }
            // Nothing is kept for unmatched children, since this type has no Any array.
            return false;
        }
}
