// Request and response message contracts of the Recording port operations that take or return a wrapper message.
namespace SharpOnvifClient.Recording {
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordings", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetRecordingsRequest {
        public GetRecordingsRequest() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetRecordingsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecordingItem")]
        public GetRecordingsResponseItem[] RecordingItem;
        public GetRecordingsResponse() {
        }
        public GetRecordingsResponse(GetRecordingsResponseItem[] RecordingItem) {
            this.RecordingItem = RecordingItem;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJob", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class CreateRecordingJobRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public RecordingJobConfiguration JobConfiguration;
        public CreateRecordingJobRequest() {
        }
        public CreateRecordingJobRequest(RecordingJobConfiguration JobConfiguration) {
            this.JobConfiguration = JobConfiguration;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJobResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class CreateRecordingJobResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string JobToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public RecordingJobConfiguration JobConfiguration;
        public CreateRecordingJobResponse() {
        }
        public CreateRecordingJobResponse(string JobToken, RecordingJobConfiguration JobConfiguration) {
            this.JobToken = JobToken;
            this.JobConfiguration = JobConfiguration;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingJobs", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetRecordingJobsRequest {
        public GetRecordingJobsRequest() {
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingJobsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetRecordingJobsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("JobItem")]
        public GetRecordingJobsResponseItem[] JobItem;
        public GetRecordingJobsResponse() {
        }
        public GetRecordingJobsResponse(GetRecordingJobsResponseItem[] JobItem) {
            this.JobItem = JobItem;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRecordingJobConfiguration", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class SetRecordingJobConfigurationRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string JobToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public RecordingJobConfiguration JobConfiguration;
        public SetRecordingJobConfigurationRequest() {
        }
        public SetRecordingJobConfigurationRequest(string JobToken, RecordingJobConfiguration JobConfiguration) {
            this.JobToken = JobToken;
            this.JobConfiguration = JobConfiguration;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRecordingJobConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class SetRecordingJobConfigurationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public RecordingJobConfiguration JobConfiguration;
        public SetRecordingJobConfigurationResponse() {
        }
        public SetRecordingJobConfigurationResponse(RecordingJobConfiguration JobConfiguration) {
            this.JobConfiguration = JobConfiguration;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class ExportRecordedDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public System.DateTime StartPoint;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public System.DateTime EndPoint;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=2)]
        public SearchScope SearchScope;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=3)]
        public string FileFormat;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=4)]
        public StorageReferencePath StorageDestination;
        public ExportRecordedDataRequest() {
        }
        public ExportRecordedDataRequest(System.DateTime StartPoint, System.DateTime EndPoint, SearchScope SearchScope, string FileFormat, StorageReferencePath StorageDestination) {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.SearchScope = SearchScope;
            this.FileFormat = FileFormat;
            this.StorageDestination = StorageDestination;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="ExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class ExportRecordedDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("FileNames")]
        public string[] FileNames;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=2)]
        public System.Xml.XmlElement Extension;
        public ExportRecordedDataResponse() {
        }
        public ExportRecordedDataResponse(string OperationToken, string[] FileNames, System.Xml.XmlElement Extension) {
            this.OperationToken = OperationToken;
            this.FileNames = FileNames;
            this.Extension = Extension;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="StopExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class StopExportRecordedDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;
        public StopExportRecordedDataRequest() {
        }
        public StopExportRecordedDataRequest(string OperationToken) {
            this.OperationToken = OperationToken;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="StopExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class StopExportRecordedDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public float Progress;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public ArrayOfFileProgress FileProgressStatus;
        public StopExportRecordedDataResponse() {
        }
        public StopExportRecordedDataResponse(float Progress, ArrayOfFileProgress FileProgressStatus) {
            this.Progress = Progress;
            this.FileProgressStatus = FileProgressStatus;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExportRecordedDataState", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetExportRecordedDataStateRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;
        public GetExportRecordedDataStateRequest() {
        }
        public GetExportRecordedDataStateRequest(string OperationToken) {
            this.OperationToken = OperationToken;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExportRecordedDataStateResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public partial class GetExportRecordedDataStateResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public float Progress;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public ArrayOfFileProgress FileProgressStatus;
        public GetExportRecordedDataStateResponse() {
        }
        public GetExportRecordedDataStateResponse(float Progress, ArrayOfFileProgress FileProgressStatus) {
            this.Progress = Progress;
            this.FileProgressStatus = FileProgressStatus;
        }
    }

}
