namespace SolriRex.Onvif.Security {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/advancedsecurity/wsdl", ConfigurationName="Quick.Onvif.Security.Dot1X")]
    public interface Dot1X {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/AddDot1XConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<AddDot1XConfigurationResponse> AddDot1XConfigurationAsync(AddDot1XConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/GetAllDot1XConfigurations", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetAllDot1XConfigurationsResponse> GetAllDot1XConfigurationsAsync(GetAllDot1XConfigurationsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/GetDot1XConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetDot1XConfigurationResponse> GetDot1XConfigurationAsync(GetDot1XConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/DeleteDot1XConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<DeleteDot1XConfigurationResponse> DeleteDot1XConfigurationAsync(DeleteDot1XConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/SetNetworkInterfaceDot1XConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SetNetworkInterfaceDot1XConfigurationResponse> SetNetworkInterfaceDot1XConfigurationAsync(SetNetworkInterfaceDot1XConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/GetNetworkInterfaceDot1XConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetNetworkInterfaceDot1XConfigurationResponse> GetNetworkInterfaceDot1XConfigurationAsync(GetNetworkInterfaceDot1XConfigurationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/advancedsecurity/wsdl/DeleteNetworkInterfaceDot1XConfigurati" +
            "on", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="RebootNeeded")]
        System.Threading.Tasks.Task<bool> DeleteNetworkInterfaceDot1XConfigurationAsync(string token);
    }
}
