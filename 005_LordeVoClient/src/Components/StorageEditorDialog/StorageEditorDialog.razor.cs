/*
 * Edits a DataStorage held in _storageToEdit, with Google Drive preselected as the type. Submit
 * returns that same object as the dialog's Ok data.
 */
using LordeVo.Client.Services;
using LordeVo.Shared.DataStorages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;

namespace LordeVo.Client.Components.StorageEditorDialog;

public partial class StorageEditorDialog : ComponentBase
{
    [Inject] private ILogger<StorageEditorDialog> _logger { get; set; } = default!;
    [Inject] private PlayerApiClient _playerApiClient { get; set; } = default!;
    private DataStorage _storageToEdit = new();
    private DataStorageType _selectedType = DataStorageType.GoogleDrive;

    /// <summary>
    /// The caller checks that the result data is a DataStorage before using it.
    /// </summary>
    private void Submit() => MudDialog.Close(DialogResult.Ok(_storageToEdit));
}
