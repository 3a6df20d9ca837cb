namespace SolriRex.Onvif.Event
{
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", ConfigurationName="Quick.Onvif.Event.EventPortType")]
    public interface EventPortType
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesRequest", ReplyAction="http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesResponse" +
            "")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        System.Threading.Tasks.Task<SolriRex.Onvif.Event.Capabilities> GetServiceCapabilitiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionReq" +
            "uest", ReplyAction="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.ResourceUnknownFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.InvalidFilterFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="InvalidFilterFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.TopicExpressionDialectUnknownFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="TopicExpressionDialectUnknownFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.InvalidTopicExpressionFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="InvalidTopicExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.TopicNotSupportedFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="TopicNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.InvalidProducerPropertiesExpressionFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="InvalidProducerPropertiesExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.InvalidMessageContentExpressionFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="InvalidMessageContentExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.UnacceptableInitialTerminationTimeFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="UnacceptableInitialTerminationTimeFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.UnrecognizedPolicyRequestFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="UnrecognizedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.UnsupportedPolicyRequestFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="UnsupportedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.NotifyMessageNotSupportedFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="NotifyMessageNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SolriRex.Onvif.Event.SubscribeCreationFailedFaultType), Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRe" +
            "quest", Name="SubscribeCreationFailedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SolriRex.Onvif.Event.CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(SolriRex.Onvif.Event.CreatePullPointSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesReque" +
            "st", ReplyAction="http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRespons" +
            "e")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SolriRex.Onvif.Event.GetEventPropertiesResponse> GetEventPropertiesAsync(SolriRex.Onvif.Event.GetEventPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/AddEventBrokerRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task AddEventBrokerAsync(SolriRex.Onvif.Event.EventBrokerConfig EventBroker);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/DeleteEventBrokerRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SolriRex.Onvif.Event.DeleteEventBrokerResponse> DeleteEventBrokerAsync(SolriRex.Onvif.Event.DeleteEventBrokerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventBrokersRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SolriRex.Onvif.Event.GetEventBrokersResponse> GetEventBrokersAsync(SolriRex.Onvif.Event.GetEventBrokersRequest request);
    }
}
