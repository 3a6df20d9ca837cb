/*
 * Lists data storages and runs the add, edit and delete flows for them. Adding works only for
 * Google Drive. The editor dialog picks the type, the API supplies an OAuth2 authorization link
 * with a state value, the manual dialog collects the code and state the user copies back, and the
 * exchange call registers the storage. Editing fetches a fresh copy by id before showing the
 * editor, and deleting asks for confirmation first.
 */
using LordeVo.Client.Components.ManualOAuthDialog;
using LordeVo.Client.Components.StorageEditorDialog;
using LordeVo.Client.Services;
using LordeVo.Shared;
using LordeVo.Shared.DataStorages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System.Text.Json;

namespace LordeVo.Client.Pages.Storages;

public partial class StoragesPage : ComponentBase
{
    [Inject] private ILogger<StoragesPage>? _logger { get; set; }
    [Inject] private PlayerApiClient? _playerApiClient { get; set; }
    [Inject] private IDialogService? _dialogService { get; set; }
    [Inject] private ISnackbar? _snackbar { get; set; }

    /// <summary>
    /// Never null, because a null or failed API result becomes an empty list.
    /// </summary>
    private List<DataStorage> _dataStorages = [];
    private bool _isBusy = false;

    protected override async Task OnInitializedAsync()
    {
        await LoadDataStoragesAsync();
    }

    private async Task LoadDataStoragesAsync()
    {
        _isBusy = true;
        try
        {
            var list = await _playerApiClient!.GetDataStoragesAsync();
            _dataStorages = list ?? [];
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Failed to load data storages");
            _snackbar!.Add(commonLanguage.LoadFailedMessage, Severity.Error);
            _dataStorages = [];
        }
        finally
        {
            _isBusy = false;
        }
    }

    private async Task ShowAddDialogAsync()
    {
        var dialog = _dialogService!.Show<StorageEditorDialog>(StoragesPageLanguage.AddStorage);
        var result = await dialog.Result;

        if (result is not null && !result.Canceled && result.Data is DataStorage newStorage)
        {
            switch (newStorage.Type)
            {
                case DataStorageType.GoogleDrive:
                    {
                        // Errors from this call and from the exchange below are not caught here.
                        var createResult = await _playerApiClient!.OAuth2GetAuthLinkAsync();
                        // Escape and backdrop clicks are turned off so they cannot dismiss the
                        // dialog while the user pastes the code.
                        var manualDialog = _dialogService!.Show<ManualOAuthDialog>(
                            StoragesPageLanguage.AddStorage,
                            new DialogOptions
                            {
                                FullWidth = true,
                                CloseOnEscapeKey = false,
                                BackdropClick = false
                            });
                        // URI is the link the user opens, and State is the value issued together
                        // with that link.
                        manualDialog!.SetParameters(new DialogParameters
                        {
                            { "URI", createResult!.EncodingUri},
                            { "State", createResult!.State }
                        });
                        var manualResult = await manualDialog.Result;

                        if (manualResult is not null && !manualResult.Canceled && manualResult.Data != null)
                        {
                            // The dialog's result is an anonymous object with Code and State; the
                            // dynamic cast defers overload resolution of the exchange call to
                            // runtime, on that object.
                            await _playerApiClient.OAuth2ExchangeAsync((dynamic)manualResult.Data);
                            _snackbar!.Add(commonLanguage.SaveSuccessMessage, Severity.Info);
                            // The list is reloaded only after a successful exchange; a cancel
                            // leaves it as it is.
                            await LoadDataStoragesAsync();
                        }
                    }
                    break;
                default:
                    // Any type other than Google Drive stops here with a warning.
                    _snackbar!.Add($"Wrong storage type: {newStorage.Type}. Please add a storage from an existing forwarder.", Severity.Warning);
                    break;
            }
        }
    }

    private async Task EditDataStorageAsync(DataStorage dataStorage)
    {
        // Get Storage details
        var dataStorageDetails = await _playerApiClient!.GetDataStorageAsync(dataStorage.Id);
        // A missing storage reports a load failure and skips the reload.
        if (dataStorageDetails is null)
        {
            _snackbar!.Add(commonLanguage.LoadFailedMessage, Severity.Error);
            return;
        }

        // Show Editor dialog
        var dialog = _dialogService!.Show<StorageEditorDialog>(StoragesPageLanguage.EditStorage);
        dialog.SetParameters(new DialogParameters
        {
            { "DataStorage", dataStorageDetails }
        });

        var result = await dialog.Result;
        if (result is not null && !result.Canceled && result.Data is DataStorage updatedStorage)
        {
            // Only a confirmed dialog that returns a DataStorage is saved; a cancel still reloads
            // below.
            await _playerApiClient.UpdateDataStorageAsync(updatedStorage);
        }

        // Refresh page
        await LoadDataStoragesAsync();
    }

    private async Task DeleteDataStorageAsync(DataStorage dataStorage)
    {
        // Show Confirmation dialog
        var dialog = _dialogService!.Show<ConfirmDialog>(string.Format(commonLanguage.ConfirmTitleFormat, StoragesPageLanguage.DeleteStorage));
        // The message uses the storage name, or its Identifier when the name is null.
        dialog.SetParameters(new DialogParameters
        {
            { "Message", String.Format(commonLanguage.ConfirmFormat, dataStorage.Name ?? dataStorage.Identifier) }
        });
        var result = await dialog.Result;

        if (result is not null && !result.Canceled)
        {
            _isBusy = true;
            try
            {
                await _playerApiClient!.DeleteDataStorageAsync(dataStorage.Id);
                _snackbar!.Add(commonLanguage.DeleteSuccessMessage, Severity.Info);
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Failed to delete storage {Id}", dataStorage.Id);
                _snackbar!.Add(commonLanguage.DeleteFailedMessage, Severity.Error);
            }
            finally
            {
                // Reloads whether the delete succeeded or failed, and the reload clears _isBusy
                // itself.
                await LoadDataStoragesAsync();
                _isBusy = false;
            }
        }
    }
}
