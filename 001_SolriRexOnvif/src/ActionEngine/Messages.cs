namespace SolriRex.Onvif.ActionEngine
{
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    // Messages and data types of the action engine service (tae).

    internal static class Ns
    {
        public const string Tae = "http://www.onvif.org/ver10/actionengine/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetActions", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class GetActionsRequest
    {
    }

    [MessageContract(WrapperName = "GetActionsResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class GetActionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Action")] public OnvifAction[] Action;
    }

    [MessageContract(WrapperName = "CreateActions", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class CreateActionsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Action")] public ActionConfiguration[] Action;
    }

    [MessageContract(WrapperName = "CreateActionsResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class CreateActionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Action")] public OnvifAction[] Action;
    }

    [MessageContract(WrapperName = "DeleteActions", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class DeleteActionsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Token")] public string[] Token;
    }

    [MessageContract(WrapperName = "DeleteActionsResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class DeleteActionsResponse
    {
    }

    [MessageContract(WrapperName = "ModifyActions", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class ModifyActionsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Action")] public OnvifAction[] Action;
    }

    [MessageContract(WrapperName = "ModifyActionsResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class ModifyActionsResponse
    {
    }

    [MessageContract(WrapperName = "GetActionTriggers", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class GetActionTriggersRequest
    {
    }

    [MessageContract(WrapperName = "GetActionTriggersResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class GetActionTriggersResponse
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("ActionTrigger")] public ActionTrigger[] ActionTrigger;
    }

    [MessageContract(WrapperName = "CreateActionTriggers", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class CreateActionTriggersRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("ActionTrigger")] public ActionTriggerConfiguration[] ActionTrigger;
    }

    [MessageContract(WrapperName = "CreateActionTriggersResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class CreateActionTriggersResponse
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("ActionTrigger")] public ActionTrigger[] ActionTrigger;
    }

    [MessageContract(WrapperName = "DeleteActionTriggers", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class DeleteActionTriggersRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("Token")] public string[] Token;
    }

    [MessageContract(WrapperName = "DeleteActionTriggersResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class DeleteActionTriggersResponse
    {
    }

    [MessageContract(WrapperName = "ModifyActionTriggers", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class ModifyActionTriggersRequest
    {
        [MessageBodyMember(Namespace = Ns.Tae, Order = 0)][XmlElement("ActionTrigger")] public ActionTrigger[] ActionTrigger;
    }

    [MessageContract(WrapperName = "ModifyActionTriggersResponse", WrapperNamespace = Ns.Tae, IsWrapped = true)]
    public class ModifyActionTriggersResponse
    {
    }

    [XmlType(Namespace = Ns.Tae)]
    public class SupportedActions
    {
        [XmlElement("ActionContentSchemaLocation")] public string[] ActionContentSchemaLocation;
        [XmlElement("ActionDescription")] public ActionConfigDescription[] ActionDescription;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>An action type the device offers and the parameters it takes.</summary>
    [XmlType(Namespace = Ns.Tae)]
    public class ActionConfigDescription
    {
        [XmlAnyElement("ParameterDescription", Namespace = Ns.Tae)] public XmlElement ParameterDescription;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string Name;
    }

    [XmlType(Namespace = Ns.Tae)]
    public class ActionEngineCapabilities
    {
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public int MaximumTriggers;
        [XmlIgnore] public bool MaximumTriggersSpecified;
        [XmlAttribute] public int MaximumActions;
        [XmlIgnore] public bool MaximumActionsSpecified;
    }

    /// <summary>tae:Action: a configured action and its token.</summary>
    [XmlType("Action", Namespace = Ns.Tae)]
    public class OnvifAction
    {
        public string Token;
        public ActionConfiguration Configuration;
    }

    [XmlType(Namespace = Ns.Tae)]
    public class ActionConfiguration
    {
        public string Description;
        public Config Parameters;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>tt:Config: a named, typed parameter list (tt:ItemList kept as XML).</summary>
    [XmlType(Namespace = Ns.Tt)]
    public class Config
    {
        [XmlAnyElement("Parameters", Namespace = Ns.Tt)] public XmlElement Parameters;
        [XmlAttribute] public string Name;
        [XmlAttribute] public XmlQualifiedName Type;
    }

    [XmlType(Namespace = Ns.Tae)]
    public class ActionTrigger
    {
        public string Token;
        public ActionTriggerConfiguration Configuration;
    }

    /// <summary>Which events (topic and content expressions) start which actions.</summary>
    [XmlType(Namespace = Ns.Tae)]
    public class ActionTriggerConfiguration
    {
        [XmlAnyElement("TopicExpression", Namespace = Ns.Tae)] public XmlElement TopicExpression;
        [XmlAnyElement("ContentExpression", Namespace = Ns.Tae)] public XmlElement ContentExpression;
        [XmlElement("ActionToken")] public string[] ActionToken;
        [XmlAnyElement] public XmlElement[] Any;
    }
}
