/*
 * Drives the player page. On start it loads the player settings and then the RTSP forwarder list,
 * and it keeps one show/hide flag per forwarder slot in _canPlayVideo. From here the user can open
 * a viewing item in a dialog sized by its column count, start or stop playback in a slot, and edit
 * or delete camera forwarders. Playback state lives in two places: video files carry a temporary
 * stream URL, and _canPlayVideo decides which slot renders a player.
 */
using LordeVo.Client.Components.StorageEditorDialog;
using LordeVo.Client.Services;
using LordeVo.Shared;
using LordeVo.Shared.DataStorages;
using LordeVo.Shared.PlayerSettings;
using LordeVo.Shared.RTSPForwarders;
using LordeVo.Shared.RTSPForwarders.ViewingItems;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System.Text.Json;

namespace LordeVo.Client.Pages.Player;

public partial class PlayerPage : ComponentBase
{
    [Inject] private ILogger<PlayerPage>? _logger { get; set; }
    [Inject] private PlayerApiClient? _playerApiClient { get; set; }
    [Inject] private IDialogService? _dialogService { get; set; }

    /// <summary>
    /// One visibility flag per player slot, indexed by forwarder index; LoadPlayerSettingsAsync
    /// resets it to one entry per forwarder (at least one).
    /// </summary>
    private List<bool> _canPlayVideo = [];
    private PlayerSettings? _playerSettings;
    private List<RTSPForwarder>? _rtspForwarders = [];
    /// <summary>
    /// Starts true so the page shows as busy until OnInitializedAsync has finished both loads.
    /// </summary>
    private bool _isBusy = true;
    private string _beforePlayButtonText = "Play";

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Settings load first. With _rtspForwarders still the empty initial list, this sizes
            // _canPlayVideo to one slot, and the forwarder load then appends a slot for each extra
            // forwarder; with 3 forwarders the list ends up with 3 flags.
            await LoadPlayerSettingsAsync();
            await LoadRtspForwardersAsync();
        }
        catch (Exception ex)
        {
            // Load failures are only logged, and the finally still clears the busy state.
            _logger!.LogError(ex, "Exception");
        }
        finally
        {
            _isBusy = false;
        }
    }


    /// <summary>
    /// Stops every player through one API call, whatever forwarderIndex is. The index is read only
    /// when isHideVideoPlayer is true, so callers that pass false can use -1.
    /// </summary>
    private async Task StopPlayerAsync(int forwarderIndex, bool isHideVideoPlayer = true)
    {
        await _playerApiClient!.StopPlayerAllAsync();

        for (int i = 0; i < _rtspForwarders!.Count; i++)
        {
            // Keeps only the video files that carry a temporary stream URL; entries without one
            // are dropped from each forwarder's list.
            _rtspForwarders[i].VideoFileList = _rtspForwarders[i].VideoFileList.Where(x => !string.IsNullOrEmpty(x.TemporaryVideoPlayerStreamUrl)).ToList();
        }
        if (isHideVideoPlayer)
        {
            _canPlayVideo[forwarderIndex] = false;
            // The re-render plus a short delay gives the renderer a turn to draw the hidden state
            // before the caller continues.
            StateHasChanged();
            await Task.Delay(5);
        }
    }

    private async Task MakeStorageAndVisibleVideoPlayerAsync(int forwarderIndex, VideoFile videoFile)
    {
        // Because the slot is hidden first, the player is rendered hidden and then shown again
        // with the new URL.
        await StopPlayerAsync(forwarderIndex);

        await _playerApiClient!.MakeStorageAsync(videoFile.DataStorageId);
        // For example, a BackendLiveVideoUrl of /cam1 gives /api/players/live/cam1.
        videoFile.TemporaryVideoPlayerStreamUrl = $"/api/players/live{videoFile.BackendLiveVideoUrl}";

        _canPlayVideo[forwarderIndex] = true;
        StateHasChanged();
        await Task.Delay(5);
    }

    private async Task ShowPlayViewingItemDialogAsync(ViewingItem? viewingItem)
    {
        // A null item or one with no items does nothing, and the busy flag is left untouched.
        if (viewingItem is not null && viewingItem.Items.Any())
        {
            _isBusy = true;
            try
            {
                // Reloads so the dialog gets current settings and forwarders, and so _canPlayVideo
                // is resized to the current forwarder count.
                await LoadPlayerSettingsAsync();
                await LoadRtspForwardersAsync();

                List<DialogOptions> options = [
                    new DialogOptions{ CloseButton=true,MaxWidth=MaxWidth.Large, NoHeader=true } ,
                    new DialogOptions{ CloseButton=true,MaxWidth=MaxWidth.Medium, NoHeader=true } ,
                    new DialogOptions{ CloseButton=true,MaxWidth=MaxWidth.Medium, NoHeader=true } ,
                    new DialogOptions{ CloseButton=true,MaxWidth=MaxWidth.Medium, NoHeader=true } ,
                    new DialogOptions{ CloseButton=true,MaxWidth=MaxWidth.Medium, NoHeader=true } ,
                    ];

                // Picks the dialog options by column count, capped at the last entry. A count of 0
                // uses the Large entry, 2 uses index 2, and any count of 5 or more uses index 4;
                // every entry except the first is Medium.
                int dialogIndex = viewingItem.ColumnCount < options.Count ? viewingItem.ColumnCount : (options.Count - 1);

                // The dialog gets this object so that JavaScript can call Success. The callback
                // clears the busy overlay that was set above and re-renders while the dialog is
                // still open.
                var mudBlazorJsInvokable = new MudBlazorJsInvokable(async () => { _isBusy = false; StateHasChanged(); await Task.Yield(); });

                var dialog = await _dialogService!.ShowAsync<ViewingItemPlayerDialog>(string.Empty, new DialogParameters
                {
                    { "Height", viewingItem.Height },
                    { "Spacing", viewingItem.Spacing },
                    { "ColumnCount", viewingItem.ColumnCount },
                    { "IsFittedToWindow", viewingItem.IsFittedToWindow },
                    { "ForwarderCount",_rtspForwarders!.Count },
                    { "VideoFiles", viewingItem.Items },
                    { "RtspForwarders", _rtspForwarders },
                    { "PlayerSettings", _playerSettings },
                    { "MudBlazorJsInvokable", mudBlazorJsInvokable },
                }, options[dialogIndex]);

                // Waits until the dialog closes; the result value is not inspected.
                var result = await dialog.Result;

                // Stops all playback after the dialog closes without changing _canPlayVideo, which
                // is why -1 is accepted as the index.
                await StopPlayerAsync(-1, false);
            }
            finally
            {
                // Busy is cleared even if a load or the dialog throws; exceptions are not caught
                // here and reach the caller.
                _isBusy = false;
            }
        }
    }

    private async Task ShowAddRtspForwarderDialogAsync()
    {
        var dialog = await _dialogService!.ShowAsync<StorageEditorDialog>("RTSP");
        var result = await dialog.Result;
        if (result is not null && !result.Canceled && result.Data is RTSPForwarder newForwarder)
        {
            await _playerApiClient!.CreateRTSPForwarderAsync(newForwarder);
        }

        // Reloads forwarders whether or not the dialog was confirmed.
        await LoadRtspForwardersAsync();
    }

    private async Task ShowRtspForwarderEditorAsync(RTSPForwarder? forwarder)
    {
        // A null forwarder returns before the reload at the end.
        if (forwarder is null) return;
        // Only camera forwarders open the editor; other types go straight to the reload.
        if (RTSPForwarderType.IsCamera(forwarder.Type))
        {
            var dialog = await _dialogService!.ShowAsync<CameraEditorDialog>(CameraEditorDialogLanguage.Title);
            // The parameters are applied to the dialog after ShowAsync has returned its reference.
            dialog.SetParameters(new DialogParameters
            {
                { "Forwarder", forwarder }
            });
            var result = await dialog.Result;

            if (result is not null && !result.Canceled && result.Data is RTSPForwarder updatedForwarder)
            {
                await _playerApiClient!.UpdateRTSPForwarderAsync(updatedForwarder);
            }
            else if (result is not null && result.Canceled == true && result.Data is string data && data == CameraEditorDialogLanguage.DeleteMessage)
            {
                // A delete request arrives as a canceled result whose Data equals the delete
                // message, and it then needs a second confirmation. The message names the
                // forwarder, falling back to Identifier when Name is null.
                var confirmDialog = _dialogService!.Show<ConfirmDialog>(string.Format(commonLanguage.ConfirmTitleFormat, CameraEditorDialogLanguage.Title));
                confirmDialog.SetParameters(new DialogParameters
                {
                    { "Message", String.Format(commonLanguage.ConfirmFormat, forwarder.Name ?? forwarder.Identifier) }
                });
                var confirmResult = await confirmDialog.Result;

                if (confirmResult is not null && !confirmResult.Canceled)
                {
                    // Busy is set only around the delete call itself.
                    _isBusy = true;
                    try
                    {
                        await _playerApiClient!.DeleteRtspForwarderAsync(forwarder.Id);
                    }
                    finally
                    {
                        _isBusy = false;
                    }
                }
            }
        }
        // Reloads after an update, a delete or a cancel alike.
        await LoadRtspForwardersAsync();
    }

    private async Task ShowWelcomeDialogAsync()
    {
        await _dialogService!.ShowAsync<WelcomeDialog>("Welcome");
    }

    private async Task ShowSearchTextDialogAsync(string? searchText)
    {

    }
}
