using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.YouTube.v3;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Apis.YouTube.v3.Data;
using System.Security.Cryptography;
using Velopack.Locators;
using ValneRa.Models;

namespace ValneRa.Services
{
    public interface IYouTubeStreamingService
    {
        Task<bool> HasValidTokenAsync();

        /// <summary>
        /// Authorize using the built-in local webserver
        /// </summary>
        /// <returns></returns>
        Task<YouTubeStreamingResult> AuthorizeAsync();

        // Cleanly logs out: hard revokes the refresh token at Google's endpoint.
        // Requires a fresh sign-in on next use.
        Task LogoutAsync();

        // Soft logout: drops the in-memory credential and wipes only the access token
        // from storage. The refresh token is preserved, so the next AuthorizeAsync()
        // silently refreshes without a browser round-trip.
        Task SoftLogoutAsync();

        /// <summary>
        ///  creates YouTube live video stream (regardless of streaming mode) and bound broadcast to it
        /// </summary>
        /// <param name="device"></param>
        /// <param name="latency"></param>
        /// <returns></returns>
        Task<(YouTubeStreamCreationResult Result, LiveStream liveStream, LiveBroadcast broadcast)> CreateLiveStreamAsync(CameraInfo device, YouTubeLatencyMode latency, string streamId, string liveStreamTitle);

        /// <summary>
        /// Broadcast fertig beenden (muss vor dem Löschen des Streams erfolgen, falls gerade live)
        /// </summary>
        /// <param name="broadcastId"></param>
        /// <returns></returns>
        Task<YouTubeStreamingResult> StopBroadcastAsync(string broadcastId);

        /// <summary>
        /// returns whether current stream is live or not
        /// </summary>
        /// <param name="broadcastId"></param>
        /// <returns></returns>
        Task<(YouTubeStreamingResult result, YouTubeLiveStatus status)> GetLiveStatusAsync(string broadcastId);

        /// <summary>
        /// finds live stream by stream key
        /// </summary>
        /// <param name="streamKey"></param>
        /// <returns></returns>
        Task<LiveStream> FindStreamByStreamKeyAsync(string streamKey);

        /// <summary>
        /// Looks up the state of an existing stream for a camera from its platform stream id,
        /// returning the stream and broadcast along with the live status.
        /// </summary>
        Task<(YouTubeStreamCreationResult, YouTubeLiveStatus, LiveStream liveStream, LiveBroadcast liveBroadcast)
                    > CheckLiveStatusAsync(CameraInfo device, string platformStreamId);

        /// <summary>
        /// Channels available to the signed-in account; pass one of their ids to UseChannelAsync.
        /// </summary>
        Task<IReadOnlyList<YouTubeChannelInfo>> GetChannelsAsync();

        /// <summary>
        /// after setting this channel, API calls are made for that channel
        /// </summary>
        /// <param name="channelId"></param>
        /// <returns></returns>
        Task UseChannelAsync(string channelId);

        // only for debugging
        UserCredential GetCredential();
    }
}
