using System.Text.Json;
using Bunit;
using LordeVo.Client.Pages;

namespace LordeVo.Client.Tests;

public sealed class SettingsPageTests : PageTestBase
{
    [Fact]
    public void TurningOnDebugMode_SavesItWithExtendedLogging()
    {
        var cut = RenderPage<Settings>();
        Act(cut, () => cut.FindAll("label").First(label => label.TextContent.Trim() == "Debug mode").QuerySelector("input")!.Change(true));

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("PUT", "api/player/settings")));
        var body = JsonDocument.Parse(Server.RequestsTo("PUT", "api/player/settings").Single().Body!).RootElement;
        Assert.True(body.GetProperty("debugMode").GetBoolean());
        Assert.True(body.GetProperty("extendedLogging").GetBoolean());
    }

    [Fact]
    public void EncryptingTheConfiguration_SendsThePasswordEnteredTwice()
    {
        JSInterop.Setup<string?>("prompt", _ => true).SetResult("new-secret");
        var cut = RenderPage<Settings>();
        Click(cut, "button", "Encrypt Config");

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("POST", "api/player/settings/configuration/encrypt")));
        Assert.Contains("\"password\":\"new-secret\"", Server.RequestsTo("POST", "api/player/settings/configuration/encrypt").Single().Body);
    }

    [Fact]
    public void EncryptingTheConfiguration_WithAMismatchedConfirmation_SendsNothing()
    {
        JSInterop.Setup<string?>("prompt", call => ((string)call.Arguments[0]!).Contains("again")).SetResult("other");
        JSInterop.Setup<string?>("prompt", call => !((string)call.Arguments[0]!).Contains("again")).SetResult("new-secret");
        var cut = RenderPage<Settings>();
        Click(cut, "button", "Encrypt Config");

        cut.WaitForAssertion(() => Assert.Equal(2, JSInterop.Invocations["prompt"].Count));
        Assert.Empty(Server.RequestsTo("POST", "api/player/settings/configuration/encrypt"));
    }
}
