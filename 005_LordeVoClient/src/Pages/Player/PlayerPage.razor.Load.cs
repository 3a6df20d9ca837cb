using LordeVo.Client.Services;
using LordeVo.Shared.PlayerSettings;
using LordeVo.Shared.RTSPForwarders;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;
using System.Text.Json;

namespace LordeVo.Client.Pages.Player;

public partial class PlayerPage
{
    // === Load ===================================================================================

    private async Task LoadPlayerSettingsAsync()
    {
        _playerSettings = await _playerApiClient!.GetPlayerSettingsAsync();
        // Resets the visibility list to one slot per forwarder (at least one) from the settings,
        // defaulting to hidden when settings are missing.
        _canPlayVideo = [.. Enumerable.Repeat(_playerSettings?.IsShowPlayer ?? false, Math.Max(1, _rtspForwarders?.Count() ?? 0))];
        _beforePlayButtonText = _playerSettings?.BeforeNextPlayButtonText ?? "Play";
    }

    private async Task LoadRtspForwardersAsync()
    {
        _rtspForwarders = await _playerApiClient!.GetRTSPForwardersAsync();
        // New forwarders get a slot at the settings' default; existing slots keep their state.
        while (_canPlayVideo.Count < (_rtspForwarders?.Count ?? 0))
            _canPlayVideo.Add(_playerSettings?.IsShowPlayer ?? false);
    }

    private async Task LoadFilesAsync()
    {
        return;
    }

    private async Task ShowFileListDialogAsync()
    {
    }

    /// <summary>
    /// Wraps a callback so script can call Success; with no callback it completes without doing
    /// anything.
    /// </summary>
    private class MudBlazorJsInvokable
    {
        public Func<Task>? CallBack { get; set; }

        public MudBlazorJsInvokable(Func<Task> callBack)
        {
            CallBack = callBack;

        }

        [JSInvokable]
        public Task Success()
        {
            if (CallBack != null)
                return CallBack();

            return Task.CompletedTask;
        }
    }
}
