using System.Text.Json.Serialization;

namespace ValneRa.Services
{
    /// <summary>
    /// Body of /restream/start and /restream/latest: which camera pushes which stream key to
    /// which platform.
    /// </summary>
    public class RestreamSetting
    {
        public RestreamSetting(string streamKey, string cameraManufacturer, string cameraModel, string cameraSerialNumber,
            string mode, string platform, string sourceType, string rtspUrl)
        {
            StreamKey = streamKey;
            CameraManufacturer = cameraManufacturer;
            CameraModel = cameraModel;
            CameraSerialNumber = cameraSerialNumber;
            Mode = mode;
            Platform = platform;
            SourceType = sourceType;
            RtspUrl = rtspUrl;
        }

        [JsonPropertyName("stream_key")] public string StreamKey { get; set; }
        [JsonPropertyName("camera_manufacturer")] public string CameraManufacturer { get; set; }
        [JsonPropertyName("camera_model")] public string CameraModel { get; set; }
        [JsonPropertyName("camera_serial_number")] public string CameraSerialNumber { get; set; }
        [JsonPropertyName("mode")] public string Mode { get; set; }
        [JsonPropertyName("platform")] public string Platform { get; set; }
        [JsonPropertyName("source_type")] public string SourceType { get; set; }
        [JsonPropertyName("rtsp_url")] public string RtspUrl { get; set; }
    }

    public class UserLimitResponseDto
    {
        [JsonPropertyName("user_type")] public string UserType { get; set; } = string.Empty;
        [JsonPropertyName("max_streams")] public int MaxStreams { get; set; }
    }

    /// <summary>
    /// One slave camera's picture-in-picture settings; sent snake_case like SlaveCameraDto reads
    /// them back (pip_enabled, delay_seconds, pip_x, ...). Position and size are stream pixels.
    /// </summary>
    public class PipStreamSaveDto
    {
        public int CameraId { get; set; }
        public bool PipEnabled { get; set; }
        public double DelaySeconds { get; set; }
        public bool AudioEnabled { get; set; }
        public double PipX { get; set; }
        public double PipY { get; set; }
        public double PipWidth { get; set; }
        public double PipHeight { get; set; }
    }

    public class PipSaveResponse
    {
        public string Status { get; set; } = string.Empty;
        public int RestreamId { get; set; }
    }
}
