namespace SolriRex.Onvif.ActionEngine {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/actionengine/wsdl", ConfigurationName="Quick.Onvif.ActionEngine.ActionEnginePort")]
    public interface ActionEnginePort {
        
        // CODEGEN: Generating message contract since the wrapper name (GetSupportedActionsRequest) of
        // message GetSupportedActionsRequest does not match the default value (GetSupportedActions)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/GetSupportedActions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="SupportedActions")]
        System.Threading.Tasks.Task<SolriRex.Onvif.ActionEngine.SupportedActions> GetSupportedActionsAsync();
        
        // CODEGEN: Generating message contract since the wrapper name (GetActionsRequest) of
        // message GetActionsRequest does not match the default value (GetActions)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/GetActions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetActionsResponse> GetActionsAsync(GetActionsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CreateActionsRequest) of
        // message CreateActionsRequest does not match the default value (CreateActions)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/CreateActions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<CreateActionsResponse> CreateActionsAsync(CreateActionsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteActionsRequest) of
        // message DeleteActionsRequest does not match the default value (DeleteActions)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/DeleteActions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<DeleteActionsResponse> DeleteActionsAsync(DeleteActionsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ModifyActionsRequest) of
        // message ModifyActionsRequest does not match the default value (ModifyActions)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/ModifyActions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<ModifyActionsResponse> ModifyActionsAsync(ModifyActionsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetServiceCapabilitiesRequest) of
        // message GetServiceCapabilitiesRequest does not match the default value (GetServiceCapabilities)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/GetServiceCapabilities", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        System.Threading.Tasks.Task<SolriRex.Onvif.ActionEngine.ActionEngineCapabilities> GetServiceCapabilitiesAsync();
        
        // CODEGEN: Generating message contract since the wrapper name (GetActionTriggersRequest) of
        // message GetActionTriggersRequest does not match the default value (GetActionTriggers)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/GetActionTriggers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetActionTriggersResponse> GetActionTriggersAsync(GetActionTriggersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CreateActionTriggersRequest) of
        // message CreateActionTriggersRequest does not match the default value (CreateActionTriggers)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/CreateActionTriggers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<CreateActionTriggersResponse> CreateActionTriggersAsync(CreateActionTriggersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteActionTriggersRequest) of
        // message DeleteActionTriggersRequest does not match the default value (DeleteActionTriggers)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/DeleteActionTriggers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<DeleteActionTriggersResponse> DeleteActionTriggersAsync(DeleteActionTriggersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ModifyActionTriggersRequest) of
        // message ModifyActionTriggersRequest does not match the default value (ModifyActionTriggers)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/actionengine/wsdl/ModifyActionTriggers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<ModifyActionTriggersResponse> ModifyActionTriggersAsync(ModifyActionTriggersRequest request);
    }
}
