// Stand-in, not part of the program: the YouTube Data API v3 resources (Google.Apis.YouTube.v3.Data) with the
// fields ValneRa reads and writes, named as the API's JSON names them.
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.YouTube.v3.Data
{
    public abstract class YouTubeResource : IDirectResponseSchema
    {
        [JsonProperty("etag")] public virtual string ETag { get; set; }
        [JsonProperty("kind")] public virtual string Kind { get; set; }
    }

    public class LiveBroadcast : YouTubeResource
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("snippet")] public virtual LiveBroadcastSnippet Snippet { get; set; }
        [JsonProperty("status")] public virtual LiveBroadcastStatus Status { get; set; }
        [JsonProperty("contentDetails")] public virtual LiveBroadcastContentDetails ContentDetails { get; set; }
    }

    public class LiveBroadcastSnippet
    {
        [JsonProperty("title")] public virtual string Title { get; set; }
        [JsonProperty("channelId")] public virtual string ChannelId { get; set; }
        [JsonProperty("scheduledStartTime")] public virtual string ScheduledStartTimeRaw { get; set; }
        [JsonProperty("scheduledEndTime")] public virtual string ScheduledEndTimeRaw { get; set; }

        [JsonIgnore]
        public virtual DateTimeOffset? ScheduledStartTimeDateTimeOffset
        {
            get => Rfc3339.Parse(ScheduledStartTimeRaw);
            set => ScheduledStartTimeRaw = Rfc3339.Format(value);
        }

        [JsonIgnore]
        public virtual DateTimeOffset? ScheduledEndTimeDateTimeOffset
        {
            get => Rfc3339.Parse(ScheduledEndTimeRaw);
            set => ScheduledEndTimeRaw = Rfc3339.Format(value);
        }
    }

    public class LiveBroadcastStatus
    {
        [JsonProperty("lifeCycleStatus")] public virtual string LifeCycleStatus { get; set; }
        [JsonProperty("privacyStatus")] public virtual string PrivacyStatus { get; set; }
        [JsonProperty("recordingStatus")] public virtual string RecordingStatus { get; set; }
        [JsonProperty("selfDeclaredMadeForKids")] public virtual bool? SelfDeclaredMadeForKids { get; set; }
    }

    public class LiveBroadcastContentDetails
    {
        [JsonProperty("boundStreamId")] public virtual string BoundStreamId { get; set; }
        [JsonProperty("latencyPreference")] public virtual string LatencyPreference { get; set; }
        [JsonProperty("enableAutoStart")] public virtual bool? EnableAutoStart { get; set; }
        [JsonProperty("enableAutoStop")] public virtual bool? EnableAutoStop { get; set; }
    }

    public class LiveBroadcastListResponse : YouTubeResource
    {
        [JsonProperty("items")] public virtual IList<LiveBroadcast> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
    }

    public class LiveStream : YouTubeResource
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("snippet")] public virtual LiveStreamSnippet Snippet { get; set; }
        [JsonProperty("cdn")] public virtual CdnSettings Cdn { get; set; }
        [JsonProperty("status")] public virtual LiveStreamStatus Status { get; set; }
    }

    public class LiveStreamSnippet
    {
        [JsonProperty("title")] public virtual string Title { get; set; }
        [JsonProperty("channelId")] public virtual string ChannelId { get; set; }
    }

    public class CdnSettings
    {
        [JsonProperty("ingestionType")] public virtual string IngestionType { get; set; }
        [JsonProperty("resolution")] public virtual string Resolution { get; set; }
        [JsonProperty("frameRate")] public virtual string FrameRate { get; set; }
        [JsonProperty("ingestionInfo")] public virtual IngestionInfo IngestionInfo { get; set; }
    }

    public class IngestionInfo
    {
        [JsonProperty("streamName")] public virtual string StreamName { get; set; }
        [JsonProperty("ingestionAddress")] public virtual string IngestionAddress { get; set; }
    }

    public class LiveStreamStatus
    {
        [JsonProperty("streamStatus")] public virtual string StreamStatus { get; set; }
    }

    public class LiveStreamListResponse : YouTubeResource
    {
        [JsonProperty("items")] public virtual IList<LiveStream> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
    }

    public class Channel : YouTubeResource
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("snippet")] public virtual ChannelSnippet Snippet { get; set; }
    }

    public class ChannelSnippet
    {
        [JsonProperty("title")] public virtual string Title { get; set; }
    }

    public class ChannelListResponse : YouTubeResource
    {
        [JsonProperty("items")] public virtual IList<Channel> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
    }

    /// <summary>RFC 3339 date-times as the API writes them, e.g. 2025-01-31T12:00:00.000Z.</summary>
    internal static class Rfc3339
    {
        public static DateTimeOffset? Parse(string raw) =>
            DateTimeOffset.TryParse(raw, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AssumeUniversal, out var value) ? value : null;

        public static string Format(DateTimeOffset? value) =>
            value?.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture);
    }
}
