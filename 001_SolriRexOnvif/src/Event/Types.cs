namespace SolriRex.Onvif.Event
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    // Messages, data and fault types of the event service (tev) and of WS-BaseNotification.

    internal static class Ns
    {
        public const string Tev = "http://www.onvif.org/ver10/events/wsdl";
        public const string Wsnt = "http://docs.oasis-open.org/wsn/b-2";
        public const string Wstop = "http://docs.oasis-open.org/wsn/t-1";
        public const string Wsa = "http://www.w3.org/2005/08/addressing";
        public const string Wsrf = "http://docs.oasis-open.org/wsrf/bf-2";
        public const string Wsrfr = "http://docs.oasis-open.org/wsrf/r-2";
    }

    [XmlType(Namespace = Ns.Tev)]
    public class Capabilities
    {
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public bool WSSubscriptionPolicySupport;
        [XmlIgnore] public bool WSSubscriptionPolicySupportSpecified;
        [XmlAttribute] public bool WSPullPointSupport;
        [XmlIgnore] public bool WSPullPointSupportSpecified;
        [XmlAttribute] public bool WSPausableSubscriptionManagerInterfaceSupport;
        [XmlIgnore] public bool WSPausableSubscriptionManagerInterfaceSupportSpecified;
        [XmlAttribute] public int MaxNotificationProducers;
        [XmlIgnore] public bool MaxNotificationProducersSpecified;
        [XmlAttribute] public int MaxPullPoints;
        [XmlIgnore] public bool MaxPullPointsSpecified;
        [XmlAttribute] public bool PersistentNotificationStorage;
        [XmlIgnore] public bool PersistentNotificationStorageSpecified;
        [XmlAttribute] public string EventBrokerProtocols;
        [XmlAttribute] public int MaxEventBrokers;
        [XmlIgnore] public bool MaxEventBrokersSpecified;
        [XmlAttribute] public bool MetadataOverMQTT;
        [XmlIgnore] public bool MetadataOverMQTTSpecified;
    }

    [XmlType(Namespace = Ns.Wsa)]
    public class EndpointReferenceType
    {
        public string Address;
        [XmlAnyElement("ReferenceParameters", Namespace = Ns.Wsa)] public XmlElement ReferenceParameters;
        [XmlAnyElement("Metadata", Namespace = Ns.Wsa)] public XmlElement Metadata;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [MessageContract(WrapperName = "CreatePullPointSubscription", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class CreatePullPointSubscriptionRequest
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)][XmlAnyElement("Filter", Namespace = Ns.Tev)] public XmlElement Filter;
        [MessageBodyMember(Namespace = Ns.Tev, Order = 1)] public string InitialTerminationTime;
        [MessageBodyMember(Namespace = Ns.Tev, Order = 2)][XmlAnyElement("SubscriptionPolicy", Namespace = Ns.Tev)] public XmlElement SubscriptionPolicy;
    }

    [MessageContract(WrapperName = "CreatePullPointSubscriptionResponse", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class CreatePullPointSubscriptionResponse
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)] public EndpointReferenceType SubscriptionReference;
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 1)] public DateTime CurrentTime;
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 2)] public DateTime TerminationTime;
    }

    [MessageContract(WrapperName = "GetEventProperties", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class GetEventPropertiesRequest { }

    [MessageContract(WrapperName = "GetEventPropertiesResponse", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class GetEventPropertiesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)][XmlElement("TopicNamespaceLocation")] public string[] TopicNamespaceLocation;
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 1)] public bool FixedTopicSet;
        [MessageBodyMember(Namespace = Ns.Wstop, Order = 2)][XmlAnyElement("TopicSet", Namespace = Ns.Wstop)] public XmlElement TopicSet;
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 3)][XmlElement("TopicExpressionDialect")] public string[] TopicExpressionDialect;
        [MessageBodyMember(Namespace = Ns.Tev, Order = 4)][XmlElement("MessageContentFilterDialect")] public string[] MessageContentFilterDialect;
        [MessageBodyMember(Namespace = Ns.Tev, Order = 5)][XmlElement("ProducerPropertiesFilterDialect")] public string[] ProducerPropertiesFilterDialect;
        [MessageBodyMember(Namespace = Ns.Tev, Order = 6)][XmlElement("MessageContentSchemaLocation")] public string[] MessageContentSchemaLocation;
    }

    /// <summary>An MQTT or WebSocket broker the device sends its events to.</summary>
    [XmlType(Namespace = Ns.Tev)]
    public class EventBrokerConfig
    {
        public string Address;
        public string TopicPrefix;
        public string UserName;
        public string Password;
        public string CertificateID;
        [XmlAnyElement("PublishFilter", Namespace = Ns.Tev)] public XmlElement PublishFilter;
        public int QoS;
        [XmlIgnore] public bool QoSSpecified;
        public string Status;
        public string CertPathValidationPolicyID;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [MessageContract(WrapperName = "DeleteEventBroker", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class DeleteEventBrokerRequest
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)] public string Address;
    }

    [MessageContract(WrapperName = "DeleteEventBrokerResponse", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class DeleteEventBrokerResponse { }

    [MessageContract(WrapperName = "GetEventBrokers", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class GetEventBrokersRequest
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)] public string Address;
    }

    [MessageContract(WrapperName = "GetEventBrokersResponse", WrapperNamespace = Ns.Tev, IsWrapped = true)]
    public class GetEventBrokersResponse
    {
        [MessageBodyMember(Namespace = Ns.Tev, Order = 0)][XmlElement("EventBroker")] public EventBrokerConfig[] EventBroker;
    }

    /// <summary>wsnt:CreatePullPoint (open content).</summary>
    [XmlType("CreatePullPoint", Namespace = Ns.Wsnt)]
    public class CreatePullPoint1
    {
        [XmlAnyElement] public XmlElement[] Any;
    }

    [MessageContract(IsWrapped = false)]
    public class CreatePullPointRequest
    {
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 0)] public CreatePullPoint1 CreatePullPoint;
    }

    [XmlType(Namespace = Ns.Wsnt)]
    public class CreatePullPointResponse
    {
        [XmlElement(Namespace = Ns.Wsnt)] public EndpointReferenceType PullPoint;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [MessageContract(IsWrapped = false)]
    public class CreatePullPointResponse1
    {
        [MessageBodyMember(Namespace = Ns.Wsnt, Order = 0)] public CreatePullPointResponse CreatePullPointResponse;
    }

    /// <summary>wsrf-bf:BaseFaultType, the detail of every WS-Notification fault.</summary>
    [XmlType(Namespace = Ns.Wsrf)]
    public class BaseFaultType
    {
        [XmlAnyElement] public XmlElement[] Any;
        public DateTime Timestamp;
        public EndpointReferenceType Originator;
        [XmlAnyElement("ErrorCode", Namespace = Ns.Wsrf)] public XmlElement ErrorCode;
        [XmlAnyElement("Description", Namespace = Ns.Wsrf)] public XmlElement[] Description;
        [XmlAnyElement("FaultCause", Namespace = Ns.Wsrf)] public XmlElement FaultCause;
    }

    [XmlType(Namespace = Ns.Wsrfr)] public class ResourceUnknownFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class InvalidFilterFaultType : BaseFaultType { [XmlElement("UnknownFilter")] public XmlQualifiedName[] UnknownFilter; }
    [XmlType(Namespace = Ns.Wsnt)] public class TopicExpressionDialectUnknownFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class InvalidTopicExpressionFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class TopicNotSupportedFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class InvalidProducerPropertiesExpressionFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class InvalidMessageContentExpressionFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class UnacceptableInitialTerminationTimeFaultType : BaseFaultType { public DateTime MinimumTime; public DateTime MaximumTime; [XmlIgnore] public bool MaximumTimeSpecified; }
    [XmlType(Namespace = Ns.Wsnt)] public class UnrecognizedPolicyRequestFaultType : BaseFaultType { [XmlElement("UnrecognizedPolicy")] public XmlQualifiedName[] UnrecognizedPolicy; }
    [XmlType(Namespace = Ns.Wsnt)] public class UnsupportedPolicyRequestFaultType : BaseFaultType { [XmlElement("UnsupportedPolicy")] public XmlQualifiedName[] UnsupportedPolicy; }
    [XmlType(Namespace = Ns.Wsnt)] public class NotifyMessageNotSupportedFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class SubscribeCreationFailedFaultType : BaseFaultType { }
    [XmlType(Namespace = Ns.Wsnt)] public class UnableToCreatePullPointFaultType : BaseFaultType { }
}
