using Bunit;
using LordeVo.Client.Pages;

namespace LordeVo.Client.Tests;

public sealed class PlayerPageTests : PageTestBase
{
    private const string RecordingRows = "tbody tr";

    [Fact]
    public void SignIn_WithThePassword_PostsItAndListsTheRecordings()
    {
        Server.IsAuthenticated = false;
        var bridge = JSInterop.Setup<bool>("authSessionBridge.login", "secret").SetResult(true);
        var cut = RenderPage<Player>();

        Type(cut, () => cut.Find("input[type=password]"), "secret");
        Click(cut, "button", "Authorize Device");

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(RecordingRows).Count));
        Assert.Contains("\"password\":\"secret\"", Server.RequestsTo("POST", "api/auth/login").Single().Body);
        Assert.Single(bridge.Invocations);
    }

    [Fact]
    public void SignIn_WithAWrongPassword_StaysOnTheSignInPanelWithAnError()
    {
        Server.IsAuthenticated = false;
        var cut = RenderPage<Player>();

        Type(cut, () => cut.Find("input[type=password]"), "wrong");
        Click(cut, "button", "Authorize Device");

        cut.WaitForAssertion(() => Assert.Contains("Authorization Failed", cut.Find(".mud-alert").TextContent));
        Assert.Empty(cut.FindAll(RecordingRows));
        Assert.Empty(Server.RequestsTo("GET", "api/recordings"));
    }

    [Fact]
    public void Recordings_AreListedForTheSelectedDate_AndAWrongSearchListsNone()
    {
        var cut = RenderPage<Player>();
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(RecordingRows).Count));
        Assert.Contains($"date={DateTime.Today:yyyy-MM-dd}", Server.RequestsTo("GET", "api/recordings").First().Query);

        Type(cut, () => cut.FindAll("input").Last(input => input.GetAttribute("type") == "text"), "no such file");
        Click(cut, "button", "Apply");

        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(RecordingRows)));
        Assert.Contains("search=no%20such%20file", Server.RequestsTo("GET", "api/recordings").Last().Query);
    }

    [Fact]
    public void PlayingARecording_HandsItsStreamUrlToTheVideoElement()
    {
        var cut = RenderPage<Player>();
        Click(cut, () => cut.FindAll(RecordingRows)[0]);

        cut.WaitForAssertion(() => Assert.Contains(Video.Invocations["syncVideoPlayer"],
            call => (string?)call.Arguments[1] == "api/recordings/rec-1/stream?t=abc" && (string?)call.Arguments[2] == "video/mp4"));
        Assert.NotNull(cut.Find("video#evvaza-webplayer-video"));
    }

    [Fact]
    public void ExportingARange_DownloadsTheRecordingsRangeFromTheServer()
    {
        var cut = RenderPage<Player>();
        Click(cut, () => cut.FindAll(RecordingRows)[0]);
        Click(cut, "button", "Export");
        Click(cut, ".mud-menu-item", "Export range");
        cut.WaitForAssertion(() => Assert.Contains("Choose the start and end", cut.Markup));
        Click(cut, ".mud-dialog button", "Export");

        cut.WaitForAssertion(() => Assert.Single(Video.Invocations["startDownload"]));
        var url = (string)Video.Invocations["startDownload"].Single().Arguments[0]!;
        var start = DateTime.SpecifyKind(DateTime.Today.AddHours(8), DateTimeKind.Unspecified);
        Assert.Equal(
            $"http://localhost/api/recordings/export-range?deviceId={FakePlayerServer.DeviceId}&configurationId={FakePlayerServer.ConfigurationId}" +
            $"&start={Uri.EscapeDataString(start.ToString("O"))}&end={Uri.EscapeDataString(start.AddSeconds(90).ToString("O"))}",
            url);
    }

    [Fact]
    public void ALockedConfiguration_IsUnlockedWithItsPassword_ThenTheRecordingsShow()
    {
        Server.IsLocked = true;
        var cut = RenderPage<Player>();
        cut.WaitForAssertion(() => Assert.Contains("Configuration Locked", cut.Markup));
        Assert.Empty(Server.RequestsTo("GET", "api/recordings"));

        Type(cut, () => cut.Find("input[type=password]"), "secret");
        Click(cut, "button", "Resume");

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(RecordingRows).Count));
        Assert.Contains("\"password\":\"secret\"", Server.RequestsTo("POST", "api/player/settings/configuration/unlock").Single().Body);
    }
}
