using CommunityToolkit.Mvvm.ComponentModel;
using SolriRex.Onvif;

namespace ValneRa.Models
{
    /// <summary>
    /// A discovered camera: discovery fills Name, DeviceUri and Address; logging in through
    /// OnvifService fills the device information, the ONVIF client and the RTSP URL. Changes are
    /// reported so MainViewModel can react when the selected camera becomes ready.
    /// </summary>
    public class CameraInfo : ObservableObject
    {
        private string _name;
        private Uri _deviceUri;
        private string _address;
        private string _manufacturer;
        private string _model;
        private string _serialNumber;
        private string _firmwareVersion;
        private string _hardwareId;
        private string _rtspUrl;
        private OnvifClient _client;
        private bool _loggedIn;

        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public Uri DeviceUri { get => _deviceUri; set => SetProperty(ref _deviceUri, value); }
        public string Address { get => _address; set => SetProperty(ref _address, value); }
        public string Manufacturer { get => _manufacturer; set => SetProperty(ref _manufacturer, value); }
        public string Model { get => _model; set => SetProperty(ref _model, value); }
        public string SerialNumber { get => _serialNumber; set => SetProperty(ref _serialNumber, value); }
        public string FirmwareVersion { get => _firmwareVersion; set => SetProperty(ref _firmwareVersion, value); }
        public string HardwareId { get => _hardwareId; set => SetProperty(ref _hardwareId, value); }
        public string RtspUrl { get => _rtspUrl; set => SetProperty(ref _rtspUrl, value); }
        public OnvifClient client { get => _client; set => SetProperty(ref _client, value); }
        public bool loggedIn { get => _loggedIn; set => SetProperty(ref _loggedIn, value); }
    }
}
