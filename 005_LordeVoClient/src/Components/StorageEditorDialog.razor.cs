using LordeVo.Client.Properties;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace LordeVo.Client.Components;

/// <summary>
/// Creates or edits a storage through the fields its handler describes. Closes with a
/// StorageMutateRequest as the result data, or cancelled.
/// </summary>
public partial class StorageEditorDialog : ComponentBase
{
    private readonly Dictionary<string, string?> _values = new(StringComparer.OrdinalIgnoreCase);
    private string? _handlerId;
    private string? _storageName;
    private string? _deviceName;
    private bool _isEnabled = true;

    [CascadingParameter]
    public IMudDialogInstance? MudDialog { get; set; }

    [Parameter]
    public string Title { get; set; } = string.Empty;

    [Parameter]
    public IReadOnlyList<StorageHandlerDescriptorDto> Handlers { get; set; } = [];

    /// <summary>
    /// The storage being edited; null when creating.
    /// </summary>
    [Parameter]
    public StorageDetailDto? Storage { get; set; }

    /// <summary>
    /// Only a new storage may choose its handler; an edited one keeps its own.
    /// </summary>
    [Parameter]
    public bool IsCreate { get; set; }

    [Inject]
    private IStringLocalizer<Resources> Loc { get; set; } = null!;

    private StorageHandlerDescriptorDto? SelectedHandler =>
        Handlers.FirstOrDefault(handler => string.Equals(handler.Id, _handlerId, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// A handler and a name are needed, and every required field other than a switch must hold
    /// text.
    /// </summary>
    private bool CanSave => SelectedHandler is { } handler
                            && !string.IsNullOrWhiteSpace(_storageName)
                            && handler.Fields.All(item => !item.IsRequired
                                                          || item.InputType == StorageFieldInputType.Checkbox
                                                          || !string.IsNullOrWhiteSpace(GetValue(item)));

    protected override void OnInitialized()
    {
        if (Storage is not null)
        {
            _handlerId = Storage.HandlerTypeId;
            _storageName = Storage.Name;
            _deviceName = Storage.DeviceName;
            _isEnabled = Storage.IsEnabled;
            foreach (var setting in Storage.Settings)
            {
                _values[setting.Key] = setting.Value;
            }
        }
        else
        {
            _handlerId = Handlers.FirstOrDefault()?.Id;
        }
    }

    private void OnHandlerChanged(string handlerId)
    {
        // Values typed for another handler's fields are dropped, so they are never sent.
        _handlerId = handlerId;
        _values.Clear();
    }

    private string? GetValue(StorageHandlerFieldDto field) => _values.GetValueOrDefault(field.Key);

    private bool IsChecked(StorageHandlerFieldDto field) => bool.TryParse(GetValue(field) ?? field.Placeholder, out var value) && value;

    private static InputType InputTypeOf(StorageHandlerFieldDto field) => field.InputType switch
    {
        StorageFieldInputType.Password => InputType.Password,
        StorageFieldInputType.Number => InputType.Number,
        StorageFieldInputType.Url => InputType.Url,
        _ => field.IsSecret ? InputType.Password : InputType.Text
    };

    private void Cancel() => MudDialog?.Cancel();

    private void Submit()
    {
        if (!CanSave)
        {
            return;
        }

        var request = new StorageMutateRequest
        {
            StorageName = _storageName!.Trim(),
            DeviceName = string.IsNullOrWhiteSpace(_deviceName) ? null : _deviceName.Trim(),
            IsEnabled = _isEnabled,
            HandlerTypeId = SelectedHandler!.Id
        };

        // Only the selected handler's own fields are sent; an untouched switch is sent as it shows,
        // the handler's own default.
        foreach (var field in SelectedHandler.Fields)
        {
            request.Settings[field.Key] = field.InputType == StorageFieldInputType.Checkbox
                ? (IsChecked(field) ? "true" : "false")
                : GetValue(field);
        }

        MudDialog?.Close(DialogResult.Ok(request));
    }
}
