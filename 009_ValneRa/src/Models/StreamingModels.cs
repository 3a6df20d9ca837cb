/*
 * Defines YouTube streaming result codes and a creation result that pairs a code with an optional
 * stream key and broadcast id.
 */
namespace ValneRa.Models
{
    public enum YouTubeStreamingResult
    {
        Success,
        AuthorizationFailed,
        NoChannelSelected,
        LiveNotEnabled,
        QuotaExceeded,
        ApiError,
        UnknownError
    }

    public class YouTubeStreamCreationResult
    {
        public YouTubeStreamingResult Result { get; set; }
        public string? StreamKey { get; set; }
        public string? BroadcastId { get; set; }
    }
}
