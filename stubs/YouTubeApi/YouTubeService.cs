// Stand-in, not part of the program: the part of Google.Apis.YouTube.v3 (not served on NuGet here) that
// ValneRa calls. The requests run on Google.Apis' ClientServiceRequest, so they are real YouTube Data API v3
// HTTP calls authorised by the Google.Apis.Auth credential given as HttpClientInitializer.
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;
using Google.Apis.YouTube.v3.Data;

namespace Google.Apis.YouTube.v3
{
    public class YouTubeService : BaseClientService
    {
        public YouTubeService(Initializer initializer) : base(initializer)
        {
            LiveBroadcasts = new LiveBroadcastsResource(this);
            LiveStreams = new LiveStreamsResource(this);
            Channels = new ChannelsResource(this);
        }

        public override string Name => "youtube";
        public override string BaseUri => BaseUriOverride ?? "https://youtube.googleapis.com/";
        public override string BasePath => "";
        public override IList<string> Features => new string[0];

        public virtual LiveBroadcastsResource LiveBroadcasts { get; }
        public virtual LiveStreamsResource LiveStreams { get; }
        public virtual ChannelsResource Channels { get; }

        public class Scope
        {
            public static string Youtube = "https://www.googleapis.com/auth/youtube";
            public static string YoutubeForceSsl = "https://www.googleapis.com/auth/youtube.force-ssl";
        }
    }

    /// <summary>Common base: every YouTube request carries the "part" query parameter.</summary>
    public abstract class YouTubeBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        protected YouTubeBaseServiceRequest(IClientService service, string part) : base(service) { Part = part; }

        [RequestParameter("part", RequestParameterType.Query)]
        public virtual string Part { get; private set; }

        protected void AddQuery(string name, bool required = false) =>
            RequestParameters.Add(name, new Parameter { Name = name, IsRequired = required, ParameterType = "query" });

        protected override void InitParameters()
        {
            base.InitParameters();
            AddQuery("part", true);
        }
    }

    public class LiveBroadcastsResource
    {
        private readonly IClientService service;
        public LiveBroadcastsResource(IClientService service) { this.service = service; }

        public virtual ListRequest List(string part) => new ListRequest(service, part);
        public virtual InsertRequest Insert(LiveBroadcast body, string part) => new InsertRequest(service, body, part);
        public virtual BindRequest Bind(string id, string part) => new BindRequest(service, id, part);
        public virtual TransitionRequest Transition(TransitionRequest.BroadcastStatusEnum broadcastStatus, string id, string part)
            => new TransitionRequest(service, broadcastStatus, id, part);

        public class ListRequest : YouTubeBaseServiceRequest<LiveBroadcastListResponse>
        {
            public ListRequest(IClientService service, string part) : base(service, part) { InitParameters(); }

            [RequestParameter("id", RequestParameterType.Query)] public virtual string Id { get; set; }
            [RequestParameter("mine", RequestParameterType.Query)] public virtual bool? Mine { get; set; }
            [RequestParameter("maxResults", RequestParameterType.Query)] public virtual long? MaxResults { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }

            public override string MethodName => "list";
            public override string HttpMethod => "GET";
            public override string RestPath => "youtube/v3/liveBroadcasts";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddQuery("id"); AddQuery("mine"); AddQuery("maxResults"); AddQuery("pageToken");
            }
        }

        public class InsertRequest : YouTubeBaseServiceRequest<LiveBroadcast>
        {
            private readonly LiveBroadcast body;
            public InsertRequest(IClientService service, LiveBroadcast body, string part) : base(service, part) { this.body = body; InitParameters(); }

            protected override object GetBody() => body;
            public override string MethodName => "insert";
            public override string HttpMethod => "POST";
            public override string RestPath => "youtube/v3/liveBroadcasts";
        }

        public class BindRequest : YouTubeBaseServiceRequest<LiveBroadcast>
        {
            public BindRequest(IClientService service, string id, string part) : base(service, part) { Id = id; InitParameters(); }

            [RequestParameter("id", RequestParameterType.Query)] public virtual string Id { get; private set; }
            [RequestParameter("streamId", RequestParameterType.Query)] public virtual string StreamId { get; set; }

            public override string MethodName => "bind";
            public override string HttpMethod => "POST";
            public override string RestPath => "youtube/v3/liveBroadcasts/bind";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddQuery("id", true); AddQuery("streamId");
            }
        }

        public class TransitionRequest : YouTubeBaseServiceRequest<LiveBroadcast>
        {
            public TransitionRequest(IClientService service, BroadcastStatusEnum broadcastStatus, string id, string part) : base(service, part)
            {
                BroadcastStatus = broadcastStatus;
                Id = id;
                InitParameters();
            }

            [RequestParameter("broadcastStatus", RequestParameterType.Query)] public virtual BroadcastStatusEnum BroadcastStatus { get; private set; }
            [RequestParameter("id", RequestParameterType.Query)] public virtual string Id { get; private set; }

            public enum BroadcastStatusEnum
            {
                [StringValue("statusUnspecified")] StatusUnspecified = 0,
                [StringValue("testing")] Testing = 1,
                [StringValue("live")] Live = 2,
                [StringValue("complete")] Complete = 3,
            }

            public override string MethodName => "transition";
            public override string HttpMethod => "POST";
            public override string RestPath => "youtube/v3/liveBroadcasts/transition";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddQuery("broadcastStatus", true); AddQuery("id", true);
            }
        }
    }

    public class LiveStreamsResource
    {
        private readonly IClientService service;
        public LiveStreamsResource(IClientService service) { this.service = service; }

        public virtual ListRequest List(string part) => new ListRequest(service, part);
        public virtual InsertRequest Insert(LiveStream body, string part) => new InsertRequest(service, body, part);

        public class ListRequest : YouTubeBaseServiceRequest<LiveStreamListResponse>
        {
            public ListRequest(IClientService service, string part) : base(service, part) { InitParameters(); }

            [RequestParameter("mine", RequestParameterType.Query)] public virtual bool? Mine { get; set; }
            [RequestParameter("maxResults", RequestParameterType.Query)] public virtual long? MaxResults { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }

            public override string MethodName => "list";
            public override string HttpMethod => "GET";
            public override string RestPath => "youtube/v3/liveStreams";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddQuery("mine"); AddQuery("maxResults"); AddQuery("pageToken");
            }
        }

        public class InsertRequest : YouTubeBaseServiceRequest<LiveStream>
        {
            private readonly LiveStream body;
            public InsertRequest(IClientService service, LiveStream body, string part) : base(service, part) { this.body = body; InitParameters(); }

            protected override object GetBody() => body;
            public override string MethodName => "insert";
            public override string HttpMethod => "POST";
            public override string RestPath => "youtube/v3/liveStreams";
        }
    }

    public class ChannelsResource
    {
        private readonly IClientService service;
        public ChannelsResource(IClientService service) { this.service = service; }

        public virtual ListRequest List(string part) => new ListRequest(service, part);

        public class ListRequest : YouTubeBaseServiceRequest<ChannelListResponse>
        {
            public ListRequest(IClientService service, string part) : base(service, part) { InitParameters(); }

            [RequestParameter("mine", RequestParameterType.Query)] public virtual bool? Mine { get; set; }

            public override string MethodName => "list";
            public override string HttpMethod => "GET";
            public override string RestPath => "youtube/v3/channels";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddQuery("mine");
            }
        }
    }
}
