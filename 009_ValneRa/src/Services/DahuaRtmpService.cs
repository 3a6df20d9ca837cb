/*
 * Reads and writes RTMP push settings on a Dahua camera through its configManager CGI, using HTTP
 * authentication with the caller's credentials. Each public method builds its own HttpClient and
 * base URL. It then probes which of three config nodes the device answers to, and reads or writes
 * only that node. The compatibility paths read the main stream's video compression, width and
 * height, and accept only H.264 at up to 1920 by 1080. The apply paths write the node, then turn
 * off smart and AI encoding and set CBR while ignoring rejections, and can reboot the camera.
 * Calls share no state beyond the static node list.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using ValneRa.Models;
using ValneRa.ViewModels;

namespace ValneRa.Services;

public class DahuaRtmpService : IDahuaRtmpService
{
    /// <summary>
    /// Probed in this order, and the first node whose getConfig response contains "table." is the
    /// one used everywhere else, so putting a name earlier gives it priority on devices that answer
    /// to more than one.
    /// </summary>
    private static readonly string[] RtmpNodes =
    {
        "RTMP_NVR",
        "VideoPush",
        "RTMP"
    };

    // ============================================================
    // PUBLIC API
    // ============================================================



    public async Task<bool> IsRtmpSupportedAsync(
        string cameraIp,
        string username,
        string password)
    {
        using var client = CreateDigestClient(username, password);
        var baseUrl = BuildBaseUrl(cameraIp);
        // Probing swallows every exception, so an unreachable host or wrong credentials give false
        // here instead of throwing.
        return await DetectRtmpNodeAsync(client, baseUrl) != null;
    }

    /// <summary>
    /// Makes no changes to the camera. A missing node gives Failed, but a missing encoding field
    /// throws InvalidOperationException, and HTTP errors or timeouts in the encoding read
    /// propagate.
    /// </summary>
    public async Task<RtmpApplyResult> CheckCompatibleCamera(
        string cameraIp,
        string username,
        string password
    )
    {
        using var client = CreateDigestClient(username, password);
        var baseUrl = BuildBaseUrl(cameraIp);

        // 1. Check if RTMP is supported
        var rtmpNode = await DetectRtmpNodeAsync(client, baseUrl);
        if (rtmpNode == null)
            return RtmpApplyResult.Failed;

        // 2. Check Encoding
        var (
            currentVideo,
            mainWidth,
            mainHeight
        ) = await GetCurrentEncodingsWithoutAudioAsync(client, baseUrl);

        // Exact, case-sensitive comparison: "H.265", or "h.264" in another casing, returns
        // VideoNotH264.
        if (currentVideo != "H.264")
            return RtmpApplyResult.VideoNotH264;

        // 3. Resolution Checks
        if (int.TryParse(mainWidth, out var w))
        {
            if (w > 1920)
                return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }
        else
        {
            return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }

        if (int.TryParse(mainHeight, out var h))
        {
            if (h > 1080)
                return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }
        else
        {
            return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }
        return RtmpApplyResult.Success;
    }

    /// <summary>
    /// Unlike the IfCompatible variant, this does no resolution check and forces H.264 with AAC
    /// before writing the node. The encoding change therefore happens even if the later RTMP write
    /// fails.
    /// </summary>
    public async Task ApplyRtmpPushSettingsAsync(
     string cameraIp,
     string username,
     string password,
     string rtmpUrl,
     bool enable,
     bool rebootIfNeeded = false)
    {
        using var client = CreateDigestClient(username, password);
        var baseUrl = BuildBaseUrl(cameraIp);

        // 1. Check if RTMP is supported
        var rtmpNode = await DetectRtmpNodeAsync(client, baseUrl);
        if (rtmpNode == null)
            throw new NotSupportedException("This feature is not supported on this device.");

        // 2. Ensure H.264 + AAC
        await EnforceH264AndAacIfNeededAsync(client, baseUrl);

        // 3. Apply RTMP configuration (Nodes)
        await SetRtmpAsync(client, baseUrl, rtmpNode, rtmpUrl, enable);

        // 4. Disable smart / AI encoding that overrides codecs
        await ConfigureRtmpEncodingAsync(client, baseUrl, true);


        if (rebootIfNeeded)
            await RebootAsync(client, baseUrl);
    }

    /// <summary>
    /// An unsupported device throws NotSupportedException here, whereas CheckCompatibleCamera
    /// returns Failed. A non-H.264 camera is reported through the result and its codec is left
    /// untouched.
    /// </summary>
    public async Task<RtmpApplyResult> ApplyRtmpPushSettingsIfCompatibleAsync(
        string cameraIp,
        string username,
        string password,
        string rtmpUrl,
        bool enable,
        bool rebootIfNeeded = false)
    {
        using var client = CreateDigestClient(username, password);
        var baseUrl = BuildBaseUrl(cameraIp);

        // 1. Check if RTMP is supported
        var rtmpNode = await DetectRtmpNodeAsync(client, baseUrl);
        if (rtmpNode == null)
            throw new NotSupportedException("This feature is not supported on this device.");

        // 2. Check Encoding
        var (
            currentVideo,
            mainWidth,
            mainHeight
        ) = await GetCurrentEncodingsWithoutAudioAsync(client, baseUrl);

        if (currentVideo != "H.264")
            return RtmpApplyResult.VideoNotH264;

        // 3. Resolution Checks
        if (int.TryParse(mainWidth, out var w))
        {
            if (w > 1920)
                return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }
        else
        {
            return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }

        if (int.TryParse(mainHeight, out var h))
        {
            if (h > 1080)
                return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }
        else
        {
            return RtmpApplyResult.ImageSettingsNotSupportedByValneRa;
        }

        // 4. Apply RTMP configuration (Nodes)
        await SetRtmpAsync(client, baseUrl, rtmpNode, rtmpUrl, enable);

        // 5. Disable smart / AI encoding that overrides codecs
        await ConfigureRtmpEncodingAsync(client, baseUrl, true);


        if (rebootIfNeeded)
            await RebootAsync(client, baseUrl);

        return RtmpApplyResult.Success;
    }



    /// <summary>
    /// Fills the view model from the camera. When no node is detected it returns without touching
    /// vm, so the fields keep their old values and TakeSnapshot is not called.
    /// </summary>
    public async Task GetRtmpPushSettingsAsync(
        string cameraIp,
        string username,
        string password,
        RtmpPushSettingsViewModel vm)
    {
        using var client = CreateDigestClient(username, password);
        var baseUrl = BuildBaseUrl(cameraIp);

        var rtmpNode = await DetectRtmpNodeAsync(client, baseUrl);
        if (rtmpNode == null)
            return;


        var (enabled, url) = await GetRtmpAsync(client, baseUrl, rtmpNode);

        vm.IsEnabled = enabled;
        vm.RtmpUrl = url;

        // Called only after both fields are assigned, so the snapshot captures the values read
        // from the camera.
        vm.TakeSnapshot();
    }

    // ============================================================
    // DIGEST HTTP CLIENT (Dahua protected CGI)
    // ============================================================

    private static HttpClient CreateDigestClient(string username, string password)
    {
        // PreAuthenticate lets later requests through this handler send credentials without
        // waiting for a fresh challenge. The client owns the handler and disposes it when the
        // caller's using block ends.
        var handler = new HttpClientHandler
        {
            Credentials = new NetworkCredential(username, password),
            PreAuthenticate = true,
            UseCookies = true
        };

        // Each request is cancelled after 5 seconds with TaskCanceledException. Probing catches
        // this, but other callers, including SetConfigAsync, do not.
        return new HttpClient(handler)
        {
            Timeout = TimeSpan.FromSeconds(5)
        };
    }

    private static async Task<string> HttpGetAsync(
        HttpClient client,
        string baseUrl,
        string relativeUrl)
    {
        // Plain concatenation, so relativeUrl must start with "/" and the base URL must not end
        // with one.
        var resp = await client.GetAsync(baseUrl + relativeUrl);
        // A non-2xx status, such as a 401 for bad credentials, throws HttpRequestException before
        // the body is read.
        resp.EnsureSuccessStatusCode();
        return await resp.Content.ReadAsStringAsync();
    }

    // ============================================================
    // RTMP NODE DETECTION
    // ============================================================

    private static async Task<string?> DetectRtmpNodeAsync(
        HttpClient client,
        string baseUrl)
    {
        foreach (var node in RtmpNodes)
        {
            try
            {
                var resp = await HttpGetAsync(
                    client,
                    baseUrl,
                    $"/cgi-bin/configManager.cgi?action=getConfig&name={node}");

                // Dahua getConfig replies are lines like "table.Node.Key=value", so any reply
                // containing "table." counts as support. An error body or an exception falls
                // through to the next node, and null comes back after all three fail.
                if (resp.Contains($"table.", StringComparison.OrdinalIgnoreCase))
                    return node;
            }
            catch
            {
                // try next node
            }
        }

        return null;
    }

    // ============================================================
    // RTMP GET / SET (NODE-AWARE)
    // ============================================================

    private static async Task SetRtmpAsync(
        HttpClient client,
        string baseUrl,
        string rtmpNode,
        string rtmpUrl,
        bool enable)
    {
        // Encoded so that characters such as ':' '/' '?' and '&' in the stream URL cannot split
        // the setConfig query. Spaces become '+'.
        var encodedUrl = WebUtility.UrlEncode(rtmpUrl);
        // Enable and disable differ only in the node's top-level Enable flag. For RTMP_NVR,
        // Main[0] stays enabled on channel 0, and every node has its URL rewritten either way.
        var url = rtmpNode switch
        {
            "RTMP_NVR" => enable
                ? $"/cgi-bin/configManager.cgi?action=setConfig&RTMP_NVR.Enable=true&RTMP_NVR.Main[0].Enable=true&RTMP_NVR.Main[0].ChannelID=0&RTMP_NVR.Main[0].Url={encodedUrl}"
                : $"/cgi-bin/configManager.cgi?action=setConfig&RTMP_NVR.Enable=false&RTMP_NVR.Main[0].Enable=true&RTMP_NVR.Main[0].ChannelID=0&RTMP_NVR.Main[0].Url={encodedUrl}",

            "VideoPush" => enable
                ? $"/cgi-bin/configManager.cgi?action=setConfig&VideoPush[0].Enable=true&VideoPush[0].Stream=0&VideoPush[0].Url={encodedUrl}"
                : $"/cgi-bin/configManager.cgi?action=setConfig&VideoPush[0].Enable=false&VideoPush[0].Stream=0&VideoPush[0].Url={encodedUrl}",

            "RTMP" => enable
                ? $"/cgi-bin/configManager.cgi?action=setConfig&RTMP.Enable=true&RTMP.Url={encodedUrl}"
                : $"/cgi-bin/configManager.cgi?action=setConfig&RTMP.Enable=false&RTMP.Url={encodedUrl}",

            _ => throw new NotSupportedException()
        };

        // Only the HTTP status is checked here, and the response body is ignored.
        await HttpGetAsync(client, baseUrl, url);
    }

    private static async Task<(bool enabled, string? url)> GetRtmpAsync(
        HttpClient client,
        string baseUrl,
        string rtmpNode)
    {
        var resp = await HttpGetAsync(
            client,
            baseUrl,
            $"/cgi-bin/configManager.cgi?action=getConfig&name={rtmpNode}");

        // VideoPush keys carry an array index while the other two nodes do not. For example,
        // RTMP_NVR gives the pattern prefix "table\.RTMP_NVR" and VideoPush gives
        // "table\.VideoPush\[0\]".
        var nodeKey = rtmpNode == "VideoPush" ? "table\\.VideoPush\\[0\\]" : $"table\\.{Regex.Escape(rtmpNode)}";
        var nodeEnabled = ExtractBool(resp, $"{nodeKey}\\.Enable=(true|false)");
        // The short-circuit makes this true for VideoPush and RTMP, so only RTMP_NVR also needs
        // Main[0].Enable=true to count as enabled.
        var mainEnabled = rtmpNode != "RTMP_NVR" || ExtractBool(resp, $"table\\.{Regex.Escape(rtmpNode)}\\.Main\\[0\\]\\.Enable=(true|false)");
        var urlRaw = ExtractValue(resp, rtmpNode == "RTMP_NVR"
            ? $"table\\.{Regex.Escape(rtmpNode)}\\.Main\\[0\\]\\.Url=(.+)"
            : $"{nodeKey}\\.Url=(.+)");

        var enabled = nodeEnabled && mainEnabled;

        // A missing or blank URL key comes back as null instead of an empty string.
        return (
            enabled,
            string.IsNullOrWhiteSpace(urlRaw) ? null : urlRaw
        );
    }

    // ============================================================
    // ENCODING INSPECTION
    // ============================================================

    private static bool ExtractBool(string text, string pattern)
    {
        // Case-insensitive, and a missing key gives false, so an absent Enable line reads as
        // disabled.
        var match = Regex.Match(
            text,
            pattern,
            RegexOptions.IgnoreCase);

        return match.Success &&
               match.Groups[1].Value.Equals("true", StringComparison.OrdinalIgnoreCase);
    }

    private static string ExtractValue(string text, string pattern)
    {
        // Only the first match is used, and a miss returns an empty string, which callers treat as
        // "not found".
        var m = Regex.Match(text, pattern, RegexOptions.IgnoreCase);
        if (!m.Success) return string.Empty;
        return m.Groups[1].Value.Trim();
    }

    /// <summary>
    /// Requires all four main-stream fields and throws on the first one missing. Its only caller is
    /// the H.264/AAC enforcement step.
    /// </summary>
    private static async Task<(string video, string audio, string width, string height)>
        GetCurrentEncodingsAsync(HttpClient client, string baseUrl)
    {
        var resp = await HttpGetAsync(
            client,
            baseUrl,
            "/cgi-bin/configManager.cgi?action=getConfig&name=Encode");

        var video = ExtractValue(resp,
            @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Compression=(.+)");

        var audio = ExtractValue(resp,
            @"table\.Encode\[0\]\.MainFormat\[0\]\.Audio\.Compression=(.+)");

        var width = ExtractValue(resp,
             @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Width=(.+)");

        var height = ExtractValue(resp,
           @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Height=(.+)");

        if (string.IsNullOrWhiteSpace(video))
            throw new InvalidOperationException("Failed to detect main video encoding.");

        if (string.IsNullOrWhiteSpace(audio))
            throw new InvalidOperationException("Failed to detect main audio encoding.");

        if (string.IsNullOrWhiteSpace(width))
            throw new InvalidOperationException("Failed to detect main image width.");

        if (string.IsNullOrWhiteSpace(height))
            throw new InvalidOperationException("Failed to detect main image height.");

        return (video, audio, width, height);
    }


    /// <summary>
    /// Same read without the audio field, so cameras whose Encode config has no audio compression
    /// line can still pass the compatibility checks.
    /// </summary>
    private static async Task<(string video, string width, string height)>
        GetCurrentEncodingsWithoutAudioAsync(HttpClient client, string baseUrl)
    {
        var resp = await HttpGetAsync(
            client,
            baseUrl,
            "/cgi-bin/configManager.cgi?action=getConfig&name=Encode");

        var video = ExtractValue(resp,
            @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Compression=(.+)");

        var width = ExtractValue(resp,
             @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Width=(.+)");

        var height = ExtractValue(resp,
           @"table\.Encode\[0\]\.MainFormat\[0\]\.Video\.Height=(.+)");

        if (string.IsNullOrWhiteSpace(video))
            throw new InvalidOperationException("Failed to detect main video encoding.");

        if (string.IsNullOrWhiteSpace(width))
            throw new InvalidOperationException("Failed to detect main image width.");

        if (string.IsNullOrWhiteSpace(height))
            throw new InvalidOperationException("Failed to detect main image height.");

        return (video, width, height);
    }


    /// <summary>
    /// The loop bound of 1 means only MainFormat[0] is changed. Each of the four writes is sent as
    /// a separate request, in this order.
    /// </summary>
    private async Task ConfigureRtmpEncodingAsync(
        HttpClient client,
        string baseUrl,
        bool ignoreFailure = false)
    {
        await SetConfigAsync(client, baseUrl, "SmartEncode[0].Enable", "false", ignoreFailure);
        await SetConfigAsync(client, baseUrl, "AICoding[0].Enable", "false", ignoreFailure);
        for (int i = 0; i < 1; i++)
        {
            await SetConfigAsync(
                client,
                baseUrl,
                $"Encode[0].MainFormat[{i}].Video.encodeType",
                "0",
                ignoreFailure);

            await SetConfigAsync(
                client,
                baseUrl,
                $"Encode[0].MainFormat[{i}].Video.BitRateControl",
                "CBR",
                ignoreFailure);
        }
    }


    /// <summary>
    /// Only a trimmed body of "OK" (in any casing) counts as accepted. The value is escaped but the
    /// key is sent as given, including its brackets.
    /// </summary>
    private async Task<bool> SetConfigAsync(
        HttpClient client,
        string baseUrl,
        string key,
        string value,
        bool ignoreFailure = false)
    {
        var url = $"/cgi-bin/configManager.cgi?action=setConfig&{key}={Uri.EscapeDataString(value)}";

        try
        {
            var resp = await HttpGetAsync(client, baseUrl, url);

            if (!resp.Trim().Equals("OK", StringComparison.OrdinalIgnoreCase))
            {
                if (ignoreFailure)
                    return false;

                throw new InvalidOperationException(
                    $"Dahua rejected configuration:\n" +
                    $"{key}={value}\n\n" +
                    $"Response: {resp}");
            }

            return true;
        }
        catch (HttpRequestException)
        {
            if (ignoreFailure)
                return false;

            throw;
        }
    }


    /// <summary>
    /// Writes video compression, audio compression and the audio enable flag together in one
    /// request, and only when the current pair is not exactly H.264 and AAC.
    /// </summary>
    private static async Task EnforceH264AndAacIfNeededAsync(
        HttpClient client,
        string baseUrl)
    {
        var (video, audio, _, _) = await GetCurrentEncodingsAsync(client, baseUrl);

        // Exact string comparison: a camera already on H.264 but reporting "G.711A" audio still
        // gets the full write.
        if (video == "H.264" && audio == "AAC")
            return;

        var setUrl =
            $"/cgi-bin/configManager.cgi?action=setConfig" +
            $"&Encode[0].MainFormat[0].Video.Compression=H.264" +
            $"&Encode[0].MainFormat[0].Audio.Compression=AAC" +
            $"&Encode[0].MainFormat[0].AudioEnable=true";

        // The reply is not checked for "OK", so a rejected change passes unnoticed unless the HTTP
        // status is an error.
        await HttpGetAsync(client, baseUrl, setUrl);
    }


    // ============================================================
    // REBOOT
    // ============================================================

    private static async Task RebootAsync(
        HttpClient client,
        string baseUrl)
    {
        // The camera restarts after this call. It is the last request made with this client, so
        // the restart does not interrupt any later request in the same call.
        await HttpGetAsync(
            client,
            baseUrl,
            "/cgi-bin/magicBox.cgi?action=reboot");
    }

    // ============================================================
    // UTILITIES
    // ============================================================

    private static string BuildBaseUrl(string cameraIp)
    {
        if (!cameraIp.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            return "http://" + cameraIp;

        return cameraIp;
    }
}
