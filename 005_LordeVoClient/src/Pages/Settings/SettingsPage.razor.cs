/*
 * Lets the user view, save, export and import player settings through the API. LoadSettingsAsync
 * fills _playerSettings at start and again after each save, export and import call, so the page
 * shows what the server returned. A failed load leaves _playerSettings null. Each action sets
 * _isBusy while it runs, and the nested reload also toggles it.
 */
using LordeVo.Client.Components.ImportConfigDialog;
using LordeVo.Client.Services;
using LordeVo.Shared;
using LordeVo.Shared.PlayerSettings;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System.Globalization;
using System.Text.Json;

namespace LordeVo.Client.Pages.Settings;

public partial class SettingsPage : ComponentBase
{
    [Inject] private ILogger<SettingsPage>? _logger { get; set; }
    [Inject] private PlayerApiClient? _playerApiClient { get; set; }
    [Inject] private IDialogService? _dialogService { get; set; }
    [Inject] private ISnackbar? _snackbar { get; set; }

    private PlayerSettings? _playerSettings;
    private bool _isBusy = false;

    protected override async Task OnInitializedAsync()
    {
        await LoadSettingsAsync();
    }

    private async Task LoadSettingsAsync()
    {
        _isBusy = true;
        try
        {
            var settings = await _playerApiClient!.GetPlayerSettingsAsync();
            _playerSettings = settings;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Failed to load settings");
            // SaveSettingsAsync treats a null value as not yet loaded.
            _playerSettings = null;
        }
        finally
        {
            _isBusy = false;
        }
    }

    private async Task SaveSettingsAsync()
    {
        // With no loaded settings, saving only shows a warning; nothing is sent and no reload
        // happens.
        if (_playerSettings == null)
        {
            _snackbar!.Add(commonLanguage.DataLoading, Severity.Warning);
            return;
        }

        _isBusy = true;
        try
        {
            await _playerApiClient!.UpdatePlayerSettingsAsync(_playerSettings!);
            _snackbar!.Add(commonLanguage.SaveSuccessMessage, Severity.Info);

            // The chosen language becomes the default culture only after the update returns. A
            // null or unrecognised code throws into the catch below, which reports a save failure.
            CultureInfo cultureInfo = new CultureInfo(_playerSettings!.CurrentLanguage!);
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Failed to save settings");
            _snackbar!.Add(commonLanguage.SaveFailedMessage, Severity.Error);
        }
        finally
        {
            // Reloads even after a failure, so unsaved edits are replaced by the server's copy.
            // The reload sets _isBusy to false itself before the next line runs.
            await LoadSettingsAsync();
            _isBusy = false;
        }
    }

    private async Task ExportConfigAsync()
    {
        _isBusy = true;
        try
        {
            var exportedConfig = await _playerApiClient!.ExportConfigAsync();
            var jsonPayload = JsonSerializer.Serialize(exportedConfig);
            // The UTC timestamp in yyyyMMddHHmmss form keeps each export file name distinct, for
            // example LordeVoConfig_20250101093000.json.
            var fileName = $"LordeVoConfig_{DateTime.UtcNow:yyyyMMddHHmmss}.json";

            await _playerApiClient.DownloadFileAsync(jsonPayload, fileName);
            _snackbar?.Add("Config exported", Severity.Info);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "ExportConfigAsync failed");
            _snackbar?.Add("Export failed", Severity.Error);
        }
        finally
        {
            await LoadSettingsAsync();
            _isBusy = false;
        }
    }

    private async Task ImportConfigAsync()
    {
        var dialog = _dialogService!.Show<ImportConfigDialog>(StoragesPageLanguage.AddStorage);
        var result = await dialog.Result;

        // Only an Ok result carrying a string is sent; a cancel does nothing and skips the reload.
        if (result is not null && !result.Canceled && result.Data is string configPayloadJson)
        {
            _isBusy = true;
            try
            {
                // The text is passed to the API without parsing; a failure shows the save error
                // and still reloads.
                await _playerApiClient!.SaveConfigAsync(configPayloadJson);

                _snackbar?.Add("Config saved", Severity.Info);
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "SaveConfigAsync failed");
                _snackbar!.Add(commonLanguage.SaveFailedMessage, Severity.Error);
            }
            finally
            {
                await LoadSettingsAsync();
                _isBusy = false;
            }

        }

    }
}
