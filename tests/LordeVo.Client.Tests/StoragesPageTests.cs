using System.Text.Json;
using Bunit;
using LordeVo.Client.Pages;
using Microsoft.AspNetCore.Components.Forms;

namespace LordeVo.Client.Tests;

public sealed class StoragesPageTests : PageTestBase
{
    [Fact]
    public void AddingAStorageThroughTheEditorDialog_PostsTheHandlersFields_UntouchedSwitchesAtTheHandlersDefault()
    {
        var cut = RenderPage<Storages>();
        Click(cut, "button", "Add Storage");
        Click(cut, ".mud-dialog button", "Configure manually");
        cut.WaitForAssertion(() => Assert.Contains("Storage type", cut.Markup));
        var save = () => ByText(cut, ".mud-dialog button", "Save");
        Assert.True(save().HasAttribute("disabled"));

        Type(cut, () => FieldByLabel(cut, "Storage name"), "Second");
        Assert.True(save().HasAttribute("disabled"));
        Type(cut, () => FieldByLabel(cut, "Folder"), "/srv/recordings");
        cut.WaitForAssertion(() => Assert.False(save().HasAttribute("disabled")));
        Click(cut, save);

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("POST", "api/storages")));
        var body = JsonDocument.Parse(Server.RequestsTo("POST", "api/storages").Single().Body!).RootElement;
        Assert.Equal("Second", body.GetProperty("storageName").GetString());
        Assert.Equal("filesystem", body.GetProperty("handlerTypeId").GetString());
        Assert.True(body.GetProperty("isEnabled").GetBoolean());
        Assert.Equal("/srv/recordings", body.GetProperty("settings").GetProperty("path").GetString());
        Assert.Equal("true", body.GetProperty("settings").GetProperty("passive").GetString());
    }

    [Fact]
    public void AStorageIsMovedUpAndThenRemovedAfterConfirming()
    {
        var cut = RenderPage<Storages>();
        Click(cut, "button.mud-icon-button", "");
        Click(cut, ".mud-menu-item", "Move Up");
        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("POST", $"api/storages/{FakePlayerServer.StorageId}/move-up")));

        Click(cut, "button.mud-icon-button", "");
        Click(cut, ".mud-menu-item", "Remove");
        cut.WaitForAssertion(() => Assert.Contains("Remove storage \"Archive\"?", cut.Markup));
        Assert.Empty(Server.RequestsTo("DELETE", $"api/storages/{FakePlayerServer.StorageId}"));
        Click(cut, ".mud-dialog button", "Remove");

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("DELETE", $"api/storages/{FakePlayerServer.StorageId}")));
    }

    [Fact]
    public void EditingAStorageAfterTheSessionExpired_ShowsTheSignInPanel()
    {
        var cut = RenderPage<Storages>();
        Server.On("GET", $"api/storages/{FakePlayerServer.StorageId}", (_, _) => System.Net.HttpStatusCode.Unauthorized);
        Click(cut, "button.mud-icon-button", "");
        Click(cut, ".mud-menu-item", "Edit");

        cut.WaitForAssertion(() => Assert.NotNull(cut.Find("input[type=password]")));
    }

    [Fact]
    public void ImportingAConfigFile_SendsItsBytesAndPassword()
    {
        var file = new byte[] { 1, 2, 3, 250 };
        var cut = RenderPage<Storages>();
        Click(cut, "button", "Import Config");
        cut.WaitForAssertion(() => cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file, "site.config")));
        Type(cut, () => FieldByLabel(cut, "Password"), "secret");
        Click(cut, ".mud-dialog button", "Import");

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("POST", "api/import/config")));
        var body = JsonDocument.Parse(Server.RequestsTo("POST", "api/import/config").Single().Body!).RootElement;
        Assert.Equal("site.config", body.GetProperty("fileName").GetString());
        Assert.Equal(Convert.ToBase64String(file), body.GetProperty("base64Payload").GetString());
        Assert.Equal("secret", body.GetProperty("password").GetString());
    }
}
