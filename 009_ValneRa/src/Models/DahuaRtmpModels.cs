/*
 * Declares shared enums for camera RTMP setup results, overlay kinds, weather templates, and
 * YouTube latency and live state.
 */
namespace ValneRa.Models
{
    public enum RtmpApplyResult
    {
        /// <summary>
        /// These values report why an RTMP push configuration was or was not applied.
        /// </summary>
        NoCamera,
        Success,
        VideoNotH264,
        AudioNotAac,
        ImageSettingsNotSupportedByValneRa,
        Failed
    }

    public enum ActiveOverlayType
    {
        None,
        StaticImage,
        Weather,
        Pip
    }

    /// <summary>
    /// The member names match the strings that TemplateToImageMultiConverter maps to template asset
    /// images.
    /// </summary>
    public enum WeatherTemplate
    {
        Black,
        Grey,
        White,
        Transparent
    }

    public enum YouTubeLatencyMode
    {
        Normal,
        Low,
        UltraLow
    }

    public enum YouTubeLiveStatus
    {
        None,       // nicht existent
        Ready,      // angelegt, streamt noch nicht
        Live,       // streamt gerade
        Completed   // Sendung beendet
    }
}
