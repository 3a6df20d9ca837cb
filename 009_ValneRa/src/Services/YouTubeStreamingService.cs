/*
 * Wraps the YouTube Data API for live streaming: it authorizes a user with OAuth, lists their
 * channels, creates or reuses a live stream and a broadcast bound to it, then reports on or ends
 * that broadcast. AuthorizeAsync must run first because it builds the shared _youtube client, and
 * every public method that calls the API first runs EnsureService, which throws while that client
 * is null; both logout methods set it back to null. UseChannelAsync sets _activeChannelId, which
 * CreateLiveStreamAsync and CheckLiveStatusAsync require before any request. Most methods catch
 * GoogleApiException and turn it into a YouTubeStreamingResult through MapChannelError, so callers
 * read outcomes from return values.
 */
using System.IO;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.YouTube.v3;
using Google.Apis.YouTube.v3.Data;
using Google.Apis.Util.Store;
using ValneRa.Models;

namespace ValneRa.Services;

public class YouTubeStreamingService : IYouTubeStreamingService
{
    private const string AppName = "ValneRa";

    /// <summary>
    /// Folder under the roaming application-data directory where the OAuth token store lives;
    /// AuthorizeAsync passes it to FileDataStore as a full path, and LogoutAsync deletes it.
    /// </summary>
    private readonly string _credentialPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "ValneRa", "YouTubeAuth");

    private Google.Apis.YouTube.v3.YouTubeService? _youtube;
    private UserCredential? _credential;
    /// <summary>
    /// Set only by UseChannelAsync and checked only for null; the requests below select the
    /// signed-in account's resources with Mine = true rather than with this id.
    /// </summary>
    private string? _activeChannelId;
    private static readonly string[] Scopes =
    [
        YouTubeService.Scope.Youtube,
        YouTubeService.Scope.YoutubeForceSsl
    ];

    public async Task<bool> HasValidTokenAsync()
    {
        // Returns true whenever the credential folder exists, without opening or checking any
        // token stored inside it.
        if (!Directory.Exists(_credentialPath)) return false;
        return true;
    }

    public UserCredential? GetCredential()
    {
        return _credential;
    }

    public async Task<YouTubeStreamingResult> AuthorizeAsync()
    {
        try
        {
            // The folder is created before FileDataStore is asked to read or write the token
            // there.
            if (!Directory.Exists(_credentialPath))
                Directory.CreateDirectory(_credentialPath);

            // Client secrets are read from YouTubeAuth.json relative to the current working
            // directory; if the file is missing, the exception lands in the general catch and
            // yields AuthorizationFailed.
            using (var stream = new FileStream("YouTubeAuth.json", FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The broker looks up a saved token under the key "user" in the data store and
                // only starts the browser consent flow when none is usable, saving the result back
                // to the same folder.
                _credential = await GoogleWebAuthorizationBroker.AuthorizeAsync(
                    GoogleClientSecrets.FromStream(stream).Secrets,
                    Scopes,
                    "user",
                    CancellationToken.None,
                    new FileDataStore(_credentialPath, true));
            }

            // The client is replaced only after a credential was obtained, so a failed
            // authorization leaves any earlier _youtube as it was.
            _youtube = CreateService(_credential);
            return YouTubeStreamingResult.Success;
        }
        catch (Google.GoogleApiException gex)
        {
            return MapChannelError(gex.Error?.Errors?.FirstOrDefault());
        }
        catch (Exception)
        {
            return YouTubeStreamingResult.AuthorizationFailed;
        }
    }

    public Task LogoutAsync()
    {
        // Removing the folder recursively drops the saved token, so the next AuthorizeAsync has to
        // run the consent flow again.
        if (Directory.Exists(_credentialPath))
            Directory.Delete(_credentialPath, true);
        _youtube = null;
        return Task.CompletedTask;
    }

    public Task SoftLogoutAsync()
    {
        _youtube = null;
        // Keep credentials on disk so re-login is seamless
        return Task.CompletedTask;
    }

    public async Task<YouTubeStreamingResult> StopBroadcastAsync(string broadcastId)
    {
        try
        {
            EnsureService();

            // The id check comes after EnsureService, so an unauthorized call throws
            // InvalidOperationException (not caught here) before an empty id can return
            // UnknownError.
            if (string.IsNullOrWhiteSpace(broadcastId))
                return YouTubeStreamingResult.UnknownError;

            // Moves the broadcast to the complete state; only the "status" part of the broadcast
            // is requested back.
            await _youtube!.LiveBroadcasts.Transition(
                Google.Apis.YouTube.v3.LiveBroadcastsResource.TransitionRequest.BroadcastStatusEnum.Complete,
                broadcastId,
                "status").ExecuteAsync();

            return YouTubeStreamingResult.Success;
        }
        catch (Google.GoogleApiException gex)
        {
            return MapChannelError(gex.Error?.Errors?.FirstOrDefault());
        }
    }

    /// <summary>
    /// Gets or creates a stream, then prefers a broadcast already bound to it that is live, then
    /// any created or ready one, and only inserts and binds a new broadcast when none is bound.
    /// Every success carries the stream key from the stream's CDN ingestion info.
    /// </summary>
    public async Task<(YouTubeStreamCreationResult Result, LiveStream? liveStream, LiveBroadcast? broadcast)> CreateLiveStreamAsync(
        CameraInfo device,
        YouTubeLatencyMode latency,
        string? streamId,
        string liveStreamTitle)
    {
        try
        {
            EnsureService();
            // Without a chosen channel nothing is sent to the API.
            if (_activeChannelId == null)
                return (new YouTubeStreamCreationResult { Result = YouTubeStreamingResult.NoChannelSelected }, null, null);

            // A null streamId, or one not among the account's first 50 streams, causes a new
            // stream to be inserted with the given title.
            var (ensureStreamResult, stream) = await GetOrCreateStreamAsync(streamId, liveStreamTitle);
            if (ensureStreamResult != YouTubeStreamingResult.Success)
                return (new YouTubeStreamCreationResult { Result = ensureStreamResult }, null, null);

            // On Success GetOrCreateStreamAsync always returns a stream, which the null-forgiving
            // operator relies on.
            var (reuseResult, matchedBroadcast) = await FindMatchedBroadcastsAsync(stream!.Id);
            if (reuseResult != YouTubeStreamingResult.Success)
                return (new YouTubeStreamCreationResult { Result = reuseResult }, stream, null);
            // A live broadcast wins regardless of its position: for matches [ready A, live B] the
            // loop skips A and returns B.
            foreach (var item in matchedBroadcast)
            {
                if (item.Status?.LifeCycleStatus == "live")
                    return (new YouTubeStreamCreationResult
                    {
                        Result = YouTubeStreamingResult.Success,
                        StreamKey = stream.Cdn.IngestionInfo.StreamName,
                        BroadcastId = item.Id
                    }, stream, item);
                continue;
            }

            // With no live match, the first created or ready broadcast in API order is reused
            // instead of inserting another.
            if (matchedBroadcast.Count > 0)
            {
                var firstBroadcast = matchedBroadcast.FirstOrDefault();
                string? broadcastId = firstBroadcast?.Id;
                return (new YouTubeStreamCreationResult
                {
                    Result = YouTubeStreamingResult.Success,
                    StreamKey = stream.Cdn.IngestionInfo.StreamName,
                    BroadcastId = broadcastId
                }, stream, firstBroadcast);
            }

            // The new broadcast is scheduled to start one minute from now and end a year later
            // (UTC), while the title uses the local clock to the minute; auto-start is on and
            // auto-stop off.
            var newBroadcast = new LiveBroadcast
            {
                Snippet = new LiveBroadcastSnippet
                {
                    Title = $"ValneRa Live ({DateTime.Now:yyyy-MM-dd HH:mm})",
                    ScheduledStartTimeDateTimeOffset = DateTimeOffset.UtcNow.AddMinutes(1),
                    ScheduledEndTimeDateTimeOffset = DateTimeOffset.UtcNow.AddYears(1)
                },
                Status = new LiveBroadcastStatus
                {
                    PrivacyStatus = "public",
                    SelfDeclaredMadeForKids = false
                },
                ContentDetails = new LiveBroadcastContentDetails
                {
                    LatencyPreference = MapLatency(latency),
                    EnableAutoStart = true,
                    EnableAutoStop = false
                }
            };
            var insertedBroadcast = await _youtube!.LiveBroadcasts.Insert(newBroadcast, "snippet,status,contentDetails").ExecuteAsync();

            // The freshly inserted broadcast is not yet bound to the stream, so binding must
            // succeed before a stream key is handed back.
            var bindResult = await BindIfNeededAsync(insertedBroadcast.Id, stream.Id);
            if (bindResult != YouTubeStreamingResult.Success)
                return (new YouTubeStreamCreationResult { Result = bindResult }, stream, null);

            return (new YouTubeStreamCreationResult
            {
                Result = YouTubeStreamingResult.Success,
                StreamKey = stream.Cdn.IngestionInfo.StreamName,
                BroadcastId = insertedBroadcast.Id
            }, stream, insertedBroadcast);
        }
        catch (Google.GoogleApiException gex)
        {
            return (new YouTubeStreamCreationResult { Result = MapChannelError(gex.Error?.Errors?.FirstOrDefault()) }, null, null);
        }
    }

    /// <summary>
    /// Translates the latency enum into the API's string values; any value outside the three named
    /// ones falls back to "normal".
    /// </summary>
    private static string MapLatency(YouTubeLatencyMode mode) => mode switch
    {
        YouTubeLatencyMode.Normal => "normal",
        YouTubeLatencyMode.Low => "low",
        YouTubeLatencyMode.UltraLow => "ultraLow",
        _ => "normal"
    };

    /// <summary>
    /// Only the reason of the first error is examined; a null error or an unlisted reason such as
    /// "notFound" becomes ApiError.
    /// </summary>
    private static YouTubeStreamingResult MapChannelError(Google.Apis.Requests.SingleError? error)
    {
        return error?.Reason switch
        {
            "quotaExceeded" => YouTubeStreamingResult.QuotaExceeded,
            "liveStreamingNotEnabled" => YouTubeStreamingResult.LiveNotEnabled,
            "forbidden" => YouTubeStreamingResult.AuthorizationFailed,
            _ => YouTubeStreamingResult.ApiError
        };
    }

    /// <summary>
    /// Accepts any string, including empty; later checks only test for null.
    /// </summary>
    public Task UseChannelAsync(string channelId)
    {
        _activeChannelId = channelId;
        return Task.CompletedTask;
    }

    public async Task<IReadOnlyList<YouTubeChannelInfo>> GetChannelsAsync()
    {
        try
        {
            EnsureService();
            var request = _youtube!.Channels.List("snippet");
            // Mine = true asks for the channels owned by the authorized account.
            request.Mine = true;
            var response = await request.ExecuteAsync();
            return response.Items.Select(c => new YouTubeChannelInfo
            {
                Result = YouTubeStreamingResult.Success,
                Id = c.Id,
                Title = c.Snippet.Title
            }).ToList();
        }
        catch (Google.GoogleApiException gex)
        {
            // A failure is reported as a one-entry list whose Result holds the mapped error and
            // whose Id and Title are unset, so callers must check each entry's Result rather than
            // the list count.
            return new List<YouTubeChannelInfo> { new YouTubeChannelInfo { Result = MapChannelError(gex.Error?.Errors?.FirstOrDefault()) } };
        }
    }

    /// <summary>
    /// Read-only counterpart of CreateLiveStreamAsync: it never inserts or binds. A null or unknown
    /// platformStreamId returns Success with status None and no stream.
    /// </summary>
    public async Task<(YouTubeStreamCreationResult, YouTubeLiveStatus, LiveStream?, LiveBroadcast?)> CheckLiveStatusAsync(
        CameraInfo device, string platformStreamId)
    {
        try
        {
            EnsureService();
            if (_activeChannelId == null)
                return (new YouTubeStreamCreationResult { Result = YouTubeStreamingResult.NoChannelSelected }, YouTubeLiveStatus.None, null, null);

            var (ensureStreamResult, foundStream) = await FindExistingStreamAsync(platformStreamId);

            if (ensureStreamResult != YouTubeStreamingResult.Success)
                return (new YouTubeStreamCreationResult { Result = ensureStreamResult }, YouTubeLiveStatus.None, null, null);

            if (foundStream == null)
                return (new YouTubeStreamCreationResult { Result = YouTubeStreamingResult.Success }, YouTubeLiveStatus.None, null, null);

            var (reuseResult, matched) = await FindMatchedBroadcastsAsync(foundStream.Id);
            if (reuseResult != YouTubeStreamingResult.Success)
                return (new YouTubeStreamCreationResult { Result = reuseResult }, YouTubeLiveStatus.None, foundStream, null);

            // Only a broadcast in the "live" state counts; created or ready matches fall through
            // to None while the found stream is still returned.
            foreach (var broadcast in matched)
            {
                if (broadcast.Status?.LifeCycleStatus == "live")
                    return (new YouTubeStreamCreationResult
                    {
                        Result = YouTubeStreamingResult.Success,
                        StreamKey = foundStream.Cdn.IngestionInfo.StreamName,
                        BroadcastId = broadcast.Id
                    }, YouTubeLiveStatus.Live, foundStream, broadcast);
            }

            return (new YouTubeStreamCreationResult
            {
                Result = YouTubeStreamingResult.Success
            }, YouTubeLiveStatus.None, foundStream, null);
        }
        catch (Google.GoogleApiException gex)
        {
            return (new YouTubeStreamCreationResult { Result = MapChannelError(gex.Error?.Errors?.FirstOrDefault()) }, YouTubeLiveStatus.None, null, null);
        }
    }

    /// <summary>
    /// Looks up one broadcast by id and maps its lifecycle state; an empty result, such as for a
    /// deleted id, is reported as Success with None.
    /// </summary>
    public async Task<(YouTubeStreamingResult result, YouTubeLiveStatus status)> GetLiveStatusAsync(string broadcastId)
    {
        try
        {
            EnsureService();
            var request = _youtube!.LiveBroadcasts.List("status");
            request.Id = broadcastId;
            var response = await request.ExecuteAsync();
            if (response.Items == null || response.Items.Count == 0)
                return (YouTubeStreamingResult.Success, YouTubeLiveStatus.None);

            var status = response.Items[0].Status.LifeCycleStatus;
            // States other than live, ready and complete, for example "created" or "testing", map
            // to None.
            return (YouTubeStreamingResult.Success, status switch
            {
                "live" => YouTubeLiveStatus.Live,
                "ready" => YouTubeLiveStatus.Ready,
                "complete" => YouTubeLiveStatus.Completed,
                _ => YouTubeLiveStatus.None
            });
        }
        catch (Google.GoogleApiException gex)
        {
            return (MapChannelError(gex.Error?.Errors?.FirstOrDefault()), YouTubeLiveStatus.None);
        }
    }

    /// <summary>
    /// Pages through all of the account's streams 50 at a time and returns the first whose
    /// ingestion stream name equals the key exactly (ordinal, case-sensitive). There is no catch
    /// here, so a GoogleApiException reaches the caller.
    /// </summary>
    public async Task<LiveStream?> FindStreamByStreamKeyAsync(string streamKey)
    {
        EnsureService();
        string? pageToken = null;
        do
        {
            var request = _youtube!.LiveStreams.List("id,snippet,cdn,status");
            request.Mine = true;
            request.MaxResults = 50;
            request.PageToken = pageToken;

            var response = await request.ExecuteAsync();

            var match = response.Items.FirstOrDefault(s =>
                string.Equals(s.Cdn?.IngestionInfo?.StreamName, streamKey, StringComparison.Ordinal));

            if (match != null)
                return match;

            // The loop ends when the response carries no next-page token, after which null is
            // returned.
            pageToken = response.NextPageToken;
        } while (!string.IsNullOrEmpty(pageToken));

        return null;
    }

    /// <summary>
    /// Collects, in API order, the broadcasts in the created, ready or live state whose bound
    /// stream id equals streamId. Only the single page of up to 10 broadcasts returned by the
    /// request is examined; an empty streamId returns UnknownError without a request.
    /// </summary>
    private async Task<(YouTubeStreamingResult, IReadOnlyList<LiveBroadcast>)> FindMatchedBroadcastsAsync(string streamId)
    {
        if (string.IsNullOrEmpty(streamId))
            return (YouTubeStreamingResult.UnknownError, Array.Empty<LiveBroadcast>());

        try
        {
            EnsureService();
            var request = _youtube!.LiveBroadcasts.List("id,status,contentDetails");
            request.Mine = true;
            request.MaxResults = 10;

            var response = await request.ExecuteAsync();

            var matches = new List<LiveBroadcast>();
            foreach (var item in response.Items)
            {
                var status = item.Status?.LifeCycleStatus;
                if (status != "created" && status != "ready" && status != "live")
                    continue;
                if (item.ContentDetails?.BoundStreamId == streamId)
                    matches.Add(item);
            }

            return (YouTubeStreamingResult.Success, matches);
        }
        catch (Google.GoogleApiException gex)
        {
            return (MapChannelError(gex.Error?.Errors?.FirstOrDefault()), Array.Empty<LiveBroadcast>());
        }
    }

    private async Task<(YouTubeStreamingResult, LiveBroadcast?)> FindReusableBroadcastAsync(string streamId)
    {
        if (string.IsNullOrEmpty(streamId))
            return (YouTubeStreamingResult.UnknownError, null);

        try
        {
            EnsureService();
            var request = _youtube!.LiveBroadcasts.List("id,status,contentDetails");
            request.Mine = true;
            request.MaxResults = 10;

            var response = await request.ExecuteAsync();

            foreach (var item in response.Items)
            {
                var status = item.Status?.LifeCycleStatus;
                if (status != "created" && status != "ready")
                    continue;
                if (item.ContentDetails?.BoundStreamId == streamId)
                    return (YouTubeStreamingResult.Success, item);
            }
            return (YouTubeStreamingResult.Success, null);
        }
        catch (Google.GoogleApiException gex)
        {
            return (MapChannelError(gex.Error?.Errors?.FirstOrDefault()), null);
        }
    }

    /// <summary>
    /// A null id returns Success with no stream and makes no request, which GetOrCreateStreamAsync
    /// treats as the signal to create one. Otherwise only the first page of up to 50 streams is
    /// searched by id.
    /// </summary>
    private async Task<(YouTubeStreamingResult, LiveStream?)> FindExistingStreamAsync(string? streamId)
    {
        if (streamId == null)
            return (YouTubeStreamingResult.Success, null);

        try
        {
            EnsureService();
            var request = _youtube!.LiveStreams.List("id,snippet,cdn,status");
            request.Mine = true;
            request.MaxResults = 50;

            var response = await request.ExecuteAsync();

            return (YouTubeStreamingResult.Success, response.Items.FirstOrDefault(s => s.Id == streamId));
        }
        catch (Google.GoogleApiException gex)
        {
            return (MapChannelError(gex.Error?.Errors?.FirstOrDefault()), null);
        }
    }

    private static bool IsStreamReusable(LiveStream stream)
    {
        return stream.Status?.StreamStatus != "active";
    }

    /// <summary>
    /// Reuses the stream found by id or inserts a new RTMP stream with variable resolution and
    /// frame rate; a lookup error is passed on without creating anything.
    /// </summary>
    private async Task<(YouTubeStreamingResult, LiveStream?)> GetOrCreateStreamAsync(string? streamId, string liveStreamTitle)
    {
        var (findResult, foundStream) = await FindExistingStreamAsync(streamId);

        if (findResult != YouTubeStreamingResult.Success)
            return (findResult, foundStream);

        if (foundStream != null)
            return (YouTubeStreamingResult.Success, foundStream);

        try
        {
            var newStream = new LiveStream
            {
                Snippet = new LiveStreamSnippet { Title = liveStreamTitle },
                Cdn = new CdnSettings
                {
                    IngestionType = "rtmp",
                    Resolution = "variable",
                    FrameRate = "variable"
                }
            };
            // The "cdn" part is requested back so the created stream carries the ingestion info
            // from which the stream key is read.
            var createdStream = await _youtube!.LiveStreams.Insert(newStream, "snippet,cdn").ExecuteAsync();
            return (YouTubeStreamingResult.Success, createdStream);
        }
        catch (Google.GoogleApiException gex)
        {
            return (MapChannelError(gex.Error?.Errors?.FirstOrDefault()), null);
        }
    }

    /// <summary>
    /// Reads the broadcast's current binding first and calls Bind only when it differs: a broadcast
    /// already bound to stream S with streamId S returns Success without a second request. It does
    /// not call EnsureService and relies on its caller to have done so.
    /// </summary>
    private async Task<YouTubeStreamingResult> BindIfNeededAsync(string? broadcastId, string? streamId)
    {
        if (string.IsNullOrEmpty(streamId))
            return YouTubeStreamingResult.UnknownError;

        try
        {
            // Check current binding
            var currentRequest = _youtube!.LiveBroadcasts.List("contentDetails");
            currentRequest.Id = broadcastId;
            var current = await currentRequest.ExecuteAsync();
            if (current.Items.FirstOrDefault()?.ContentDetails?.BoundStreamId == streamId)
                return YouTubeStreamingResult.Success;

            var bindRequest = _youtube.LiveBroadcasts.Bind(broadcastId, "id,contentDetails");
            bindRequest.StreamId = streamId;
            await bindRequest.ExecuteAsync();
            return YouTubeStreamingResult.Success;
        }
        catch (Google.GoogleApiException gex)
        {
            return MapChannelError(gex.Error?.Errors?.FirstOrDefault());
        }
    }

    /// <summary>
    /// The InvalidOperationException thrown here is not caught by the GoogleApiException handlers,
    /// so it reaches the caller of the public method.
    /// </summary>
    private void EnsureService()
    {
        if (_youtube == null)
            throw new InvalidOperationException("Not authorized.");
    }

    /// <summary>
    /// The credential is set as the HTTP client initializer so each request made through the
    /// service carries the OAuth token.
    /// </summary>
    private static YouTubeService CreateService(UserCredential credential)
    {
        return new YouTubeService(new BaseClientService.Initializer
        {
            HttpClientInitializer = credential,
            ApplicationName = AppName
        });
    }
}
